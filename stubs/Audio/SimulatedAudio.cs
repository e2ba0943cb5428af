// Stand-in for the audio endpoints of the sound device (the speaker the measured-response wizard plays its
// tones through and the microphone that records them; the real ones need a sound card and its mixer). The
// speaker plays a sine at SourceLevel dB full scale times its volume (0-100 %); the microphone records what the
// speaker plays times its own volume (0-100 %, 50 % is unity gain), clipped to 16 bits, every channel alike,
// silence when nothing plays. The speaker is a Filter, as the wizard compares a completed filter with its
// speaker. It is compiled into the library (it needs the library's endpoint interfaces), not into Stubs.csproj.
using System;
using Miratia.WISCE.Common.Filters;
using Miratia.WISCE.Filters;

namespace Miratia.WISCE.Stubs.Audio
{
    public class SimulatedSpeaker : Filter, ISpeakerEndpoint
    {
        private int volume = 100;

        public int SourceLevel { get; set; }
        public int LevelCycles { get; set; }
        public int LevelAverages { get; set; }

        /// <summary>The tone playing, 0 when silent.</summary>
        public double Frequency { get; private set; }

        /// <summary>The peak of what it plays, full scale 1.</summary>
        public double Peak { get { return Frequency > 0 ? Math.Pow(10, SourceLevel / 20.0) * volume / 100 : 0; } }

        public bool InitialiseMixer() { return true; }
        public int GetSpeakerVolume() { return volume; }
        public void UpdateSpeakerVolume(int newVolume) { volume = Math.Max(0, Math.Min(100, newVolume)); }
        public void PlayTone(double frequency) { Frequency = frequency; }
        public void CancelOut() { Frequency = 0; }
        public void ClearAttenuationAbl(int position, bool left) { volume = 100; }
    }

    public class SimulatedMicrophone : IMicrophoneEndpoint
    {
        private readonly SimulatedSpeaker speaker;
        private int volume = 50;
        private long position;

        public SimulatedMicrophone(SimulatedSpeaker speaker) { this.speaker = speaker; }

        public bool InitialiseMixer() { return true; }
        public int GetMicrophoneVolume() { return volume; }
        public void UpdateMicrophoneVolume(int newVolume) { volume = Math.Max(0, Math.Min(100, newVolume)); }

        public short[] Capture(int channelCount, int frames, double sampleRate)
        {
            double gain = speaker.Peak * volume / 50 * 32767;
            short[] samples = new short[channelCount * frames];
            for (int i = 0; i < frames; i++, position++)
            {
                double x = Math.Round(gain * Math.Sin(2 * Math.PI * speaker.Frequency * position / sampleRate));
                for (int c = 0; c < channelCount; c++)
                    samples[i * channelCount + c] = (short)Math.Max(-32768, Math.Min(32767, x));
            }
            return samples;
        }
    }
}
