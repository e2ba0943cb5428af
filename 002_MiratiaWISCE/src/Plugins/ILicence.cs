using System.Collections.Generic;

namespace Miratia.WISCE.Plugins
{
    public interface ILicence
    {
        string[] LicenceKeys { get; }
        bool ValidateLicenceValues(Dictionary<string, string> values);
    }
}
