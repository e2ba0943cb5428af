using System;
using System.ComponentModel;

namespace Miratia.WISCE.Plugins
{
    /// <summary>
    /// A revision of the plug-in framework or of an algorithm: major.minor.patch
    /// </summary>
    [TypeConverter(typeof(WMRevisionConverter))]
    public class WMRevision : WMVersion
    {
        public WMRevision(byte major, byte minor, byte patchLevel)
            : base(major, minor, patchLevel)
        {
        }
    }

    /// <summary>
    /// An algorithm (core type and revision) that a restricted plug-in supports
    /// </summary>
    public class SupportedAlgorithm
    {
        public Miratia.WISCE.Common.DSPCoreType Type { get; set; }

        public WMRevision WMRevision { get; set; }
    }

    /// <summary>
    /// Run time configuration of a plug-in: a device ID and the plug-in ID it applies to
    /// </summary>
    public class ConfigurationFields
    {
        public ConfigurationFields(uint deviceID, string plugInID)
        {
            DeviceID = deviceID;
            PlugInID = plugInID;
        }

        public uint DeviceID { get; private set; }

        public string PlugInID { get; private set; }
    }
}
