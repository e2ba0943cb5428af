/*
 * What the pages of the measurement wizard share: the speaker being measured, the raw data and
 * the results of each stage with their outlier points, whether the measurement passed, the stage
 * reached, and the actions that start the setup and the measurement method. Measure measures the
 * speaker through the microphone.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using Miratia.WISCE.Common.Filters;
using Miratia.WISCE.Filters;

namespace Miratia.WISCE.UI.Views.MeasuredResponse
{
    public class MeasurementState
    {
        public ISpeakerEndpoint Speaker { get; set; }
        public IMicrophoneEndpoint Microphone { get; set; }
        public RawData Data { get; } = new RawData();
        public Metrics Metric { get; } = new Metrics();
        public Response FrequencyResponse { get; } = new Response();
        public bool Pass { get; set; }
        public int Stage { get; set; }
        public Action BeginSetup { get; set; }
        public Action BeginMethod { get; set; }
        public SignalPath Signal { get; } = new SignalPath();
        /// <summary>The wave file of the test signals, when one is loaded, and the wizard's settings.</summary>
        public Miratia.WISCE.UI.Common.Meas.WaveFileExt CalibrationWaveFile { get; set; }
        public MeasurementWizardSettings MeasurementWizard { get; } = new MeasurementWizardSettings();

        /// <summary>Raised by the measurement as new data arrives, a stage starts, or it ends.</summary>
        public event EventHandler Updated;
        public event EventHandler Completed;
        public event Action<int> StageReported;
        public event Action<Filter> FilterCompleted;

        public void ReportUpdate()
        {
            if (Updated != null) Updated(this, EventArgs.Empty);
        }

        public void ReportStage(int stage)
        {
            if (StageReported != null) StageReported(stage);
        }

        public void ReportCompleted(Filter filter)
        {
            if (Completed != null) Completed(this, EventArgs.Empty);
            if (FilterCompleted != null) FilterCompleted(filter);
        }

        /// <summary>Forgets the outlier points of every stage.</summary>
        public void ResetOutliers()
        {
            Metric.LeftOutLiers = Metric.RightOutLiers = new PointF[0];
            FrequencyResponse.LeftResonanceOutliers = FrequencyResponse.RightResonanceOutliers = new PointF[0];
            FrequencyResponse.LeftDistortionOutliers = FrequencyResponse.RightDistortionOutliers = new PointF[0];
        }

        /// <summary>
        /// For each test frequency the speaker plays a tone at its source level and the microphone
        /// records LevelAverages frames; the tone's level (dB full scale) and that of its second and
        /// third harmonics are read from each channel and averaged over LevelCycles cycles, a stage
        /// each. Levels over 3 dB from the channel's mean and harmonics above -40 dB are outliers;
        /// the measurement passes without any. The speaker's filter keeps the left response.
        /// </summary>
        public void Measure()
        {
            double fs = Signal.Filter.Fs;
            int frames = Math.Max(64, Speaker.LevelAverages), cycles = Math.Max(1, Speaker.LevelCycles);
            // whole cycles of each tone and its harmonics fit the capture, so each level reads exactly
            List<float> f = new List<float>();
            for (int k = 2; k < frames / 6; k = Math.Max(k + 1, k * 5 / 4))
                f.Add((float)(k * fs / frames));
            double[,] level = new double[2, f.Count], harmonics = new double[2, f.Count];
            Func<int, double[,], int, PointF[]> line = (c, sums, n) => f.Select((x, i) => new PointF(x, (float)(sums[c, i] / n))).ToArray();
            for (int cycle = 1; cycle <= cycles; cycle++)
            {
                for (int i = 0; i < f.Count; i++)
                {
                    Speaker.PlayTone(f[i]);
                    AudioBuffer buffer = new AudioBuffer(Microphone.Capture(2, frames, fs), 2);
                    for (int c = 0; c < 2; c++)
                    {
                        level[c, i] += DB(Amplitude(buffer, c, f[i], fs));
                        harmonics[c, i] += DB(Math.Sqrt(Math.Pow(Amplitude(buffer, c, 2 * f[i], fs), 2) + Math.Pow(Amplitude(buffer, c, 3 * f[i], fs), 2)));
                    }
                }
                Data.LeftRawData = line(0, level, cycle);
                Data.RightRawData = line(1, level, cycle);
                Stage = cycle;
                ReportStage(cycle);
                ReportUpdate();
            }
            Speaker.CancelOut();
            PointF[][] raw = { Data.LeftRawData, Data.RightRawData }, resonance = new PointF[2][], distortion = new PointF[2][];
            for (int c = 0; c < 2; c++)
            {
                float mean = raw[c].Average(p => p.Y);
                resonance[c] = raw[c].Select(p => new PointF(p.X, p.Y - mean)).ToArray();
                distortion[c] = line(c, harmonics, cycles).Select((p, i) => new PointF(p.X, p.Y - raw[c][i].Y)).ToArray();
            }
            Metric.LeftOutLiers = raw[0].Where((p, i) => Math.Abs(resonance[0][i].Y) > 3).ToArray();
            Metric.RightOutLiers = raw[1].Where((p, i) => Math.Abs(resonance[1][i].Y) > 3).ToArray();
            FrequencyResponse.LeftResonanceOut = resonance[0];
            FrequencyResponse.RightResonanceOut = resonance[1];
            FrequencyResponse.LeftResonanceOutliers = resonance[0].Where(p => Math.Abs(p.Y) > 3).ToArray();
            FrequencyResponse.RightResonanceOutliers = resonance[1].Where(p => Math.Abs(p.Y) > 3).ToArray();
            FrequencyResponse.LeftDistortion = distortion[0];
            FrequencyResponse.RightDistortion = distortion[1];
            FrequencyResponse.LeftDistortionOutliers = distortion[0].Where(p => p.Y > -40).ToArray();
            FrequencyResponse.RightDistortionOutliers = distortion[1].Where(p => p.Y > -40).ToArray();
            Pass = Metric.LeftOutLiers.Length + Metric.RightOutLiers.Length + FrequencyResponse.LeftDistortionOutliers.Length + FrequencyResponse.RightDistortionOutliers.Length == 0;
            Filter speaker = Speaker as Filter;
            if (speaker != null)
            {
                speaker.Response.Clear();
                speaker.Response.AddRange(raw[0].Select(p => new WMMeasurement { Frequency = p.X, Response = p.Y }));
            }
            ReportUpdate();
            ReportCompleted(speaker);
        }

        /// <summary>The amplitude (full scale 1) of one frequency in one channel of a buffer.</summary>
        public static double Amplitude(AudioBuffer buffer, int channel, double frequency, double sampleRate)
        {
            double re = 0, im = 0;
            int frames = buffer.Samples.Length / buffer.ChannelCount;
            for (int n = 0; n < frames; n++)
            {
                double x = buffer.Samples[n * buffer.ChannelCount + channel] / 32768.0, w = 2 * Math.PI * frequency * n / sampleRate;
                re += x * Math.Cos(w);
                im -= x * Math.Sin(w);
            }
            return 2 * Math.Sqrt(re * re + im * im) / frames;
        }

        public static double DB(double amplitude)
        {
            return 20 * Math.Log10(Math.Max(amplitude, 1e-7));
        }

        /// <summary>The test signal's path: the filter whose settings drive the output.</summary>
        public class SignalPath
        {
            public Filter Filter { get; set; } = new Filter();
        }

        /// <summary>The speaker calibration's DAC settings: its attenuation bits and step.</summary>
        public class MeasurementWizardSettings
        {
            public CalibrationControl SpeakerCalibrationControl { get; } = new CalibrationControl();

            public class CalibrationControl
            {
                public StrongBox<uint> AttenuationBits { get; } = new StrongBox<uint>(SpeakerCalibration.DEFAULT_ATTENUATION_BITS);
                public StrongBox<uint> AttenuationIncrement { get; } = new StrongBox<uint>(SpeakerCalibration.DEFAULT_ATTENUATION_INCREMENT);
            }
        }

        public class RawData
        {
            public PointF[] LeftRawData { get; set; } = new PointF[0];
            public PointF[] RightRawData { get; set; } = new PointF[0];
        }

        public class Metrics
        {
            public PointF[] LeftOutLiers { get; set; } = new PointF[0];
            public PointF[] RightOutLiers { get; set; } = new PointF[0];
        }

        public class Response
        {
            public PointF[] LeftResonanceOut { get; set; } = new PointF[0];
            public PointF[] RightResonanceOut { get; set; } = new PointF[0];
            public PointF[] LeftResonanceOutliers { get; set; } = new PointF[0];
            public PointF[] RightResonanceOutliers { get; set; } = new PointF[0];
            public PointF[] LeftDistortion { get; set; } = new PointF[0];
            public PointF[] RightDistortion { get; set; } = new PointF[0];
            public PointF[] LeftDistortionOutliers { get; set; } = new PointF[0];
            public PointF[] RightDistortionOutliers { get; set; } = new PointF[0];
        }
    }

    /// <summary>A block of captured audio: interleaved 16-bit samples of every channel.</summary>
    public class AudioBuffer
    {
        public AudioBuffer(short[] samples, int channelCount)
        {
            Samples = samples;
            ChannelCount = channelCount;
        }

        public short[] Samples { get; private set; }
        public int ChannelCount { get; private set; }
    }
}
