using System.Collections.Generic;

namespace Miratia.WISCE.Plugins
{
    public interface ILicence
    {
        string[] LicenceKeys { get; }
        /// <summary>
        /// The licence capability (feature) the plug-in needs.
        /// </summary>
        string Capability { get; }
        bool ValidateLicenceValues(Dictionary<string, string> values);
    }
}
