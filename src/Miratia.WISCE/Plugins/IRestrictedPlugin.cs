using Miratia.WISCE.IDeviceAccess;

namespace Miratia.WISCE.Plugins
{
    /// <summary>
    /// Defines restricted plug-ins, which are limited to specific devices and algorithms
    /// and allow signature checking
    /// </summary>
    public interface IRestrictedPlugin
    {
        uint[] SupportedDevices { get; }
        string[] SignatureFields { get; }
        SupportedAlgorithm[] SupportedAlgorithms { get; }
        bool IsSupported { get; }
        uint[] GetSupportedCCRAddresses();
    }
}
