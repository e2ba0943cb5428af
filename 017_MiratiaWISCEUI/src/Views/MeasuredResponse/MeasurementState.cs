/*
 * What the pages of the measurement wizard share: the speaker being measured, the raw data and
 * the results of each stage with their outlier points, whether the measurement passed, the stage
 * reached, and the actions that start the setup and the measurement method.
 */
using System;
using System.Drawing;
using Miratia.WISCE.Common.Filters;
using Miratia.WISCE.Filters;

namespace Miratia.WISCE.UI.Views.MeasuredResponse
{
    public class MeasurementState
    {
        public ISpeakerEndpoint Speaker { get; set; }
        public RawData Data { get; } = new RawData();
        public Metrics Metric { get; } = new Metrics();
        public Response FrequencyResponse { get; } = new Response();
        public bool Pass { get; set; }
        public int Stage { get; set; }
        public Action BeginSetup { get; set; }
        public Action BeginMethod { get; set; }
        public SignalPath Signal { get; } = new SignalPath();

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

        /// <summary>The test signal's path: the filter whose settings drive the output.</summary>
        public class SignalPath
        {
            public Filter Filter { get; set; } = new Filter();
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
