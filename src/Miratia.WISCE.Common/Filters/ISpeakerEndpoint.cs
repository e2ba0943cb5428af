using Miratia.WISCE.Common;

namespace Miratia.WISCE.Common.Filters
{
    [Scope(Scope.ScopeExtent.CommonInterfaces)] public interface ISpeakerEndpoint
    {
        /// <summary>
        /// A simple method that opens the mixer object
        /// </summary>
        bool InitialiseMixer();

        /// <summary>
        /// Gets the current volume of the speaker
        /// </summary>
        int GetSpeakerVolume();

        /// <summary>
        /// Sets the volume of the speaker
        /// </summary>
        void UpdateSpeakerVolume(int newVolume);
        /// <summary>
        /// Level of the test signal, and how many cycles and averages a level measurement takes
        /// </summary>
        int SourceLevel { get; set; }
        int LevelCycles { get; set; }
        int LevelAverages { get; set; }
        /// <summary>
        /// Plays a tone of the frequency at SourceLevel until CancelOut
        /// </summary>
        void PlayTone(double frequency);
        /// <summary>
        /// Stops the running output
        /// </summary>
        void CancelOut();
        /// <summary>
        /// Clears the attenuation the speaker's level control set at the position (0: left)
        /// </summary>
        void ClearAttenuationAbl(int position, bool left);
    }
}
