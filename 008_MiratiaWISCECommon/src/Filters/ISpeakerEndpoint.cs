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
    }
}
