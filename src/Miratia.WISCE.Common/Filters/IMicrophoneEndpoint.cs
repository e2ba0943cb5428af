using Miratia.WISCE.Common;

namespace Miratia.WISCE.Common.Filters
{
    [Scope(Scope.ScopeExtent.CommonInterfaces)] public interface IMicrophoneEndpoint
    {
        /// <summary>
        /// A simple method that opens the mixer object
        /// </summary>
        bool InitialiseMixer();

        /// <summary>
        /// Gets the current volume of the microphone
        /// </summary>
        int GetMicrophoneVolume();

        /// <summary>
        /// Sets the volume of the microphone
        /// </summary>
        void UpdateMicrophoneVolume(int newVolume);

        /// <summary>
        /// Records frames of every channel at the sample rate: 16-bit samples, channels interleaved
        /// </summary>
        short[] Capture(int channelCount, int frames, double sampleRate);
    }
}
