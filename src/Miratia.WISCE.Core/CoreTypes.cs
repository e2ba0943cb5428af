using System;
using Miratia.WISCE.IDeviceAccess;
using Miratia.WISCE.Plugins;

namespace Miratia.WISCE.Core
{
    /// <summary>
    /// Standard audio sample rates (SampleRateInfo table keys).
    /// </summary>
    public enum StandardSampleRate
    {
    }

    public delegate void CreatePluginViewsHandler(object sender, LoadedPlugin[] plugins);

    public delegate void PluginsChangedHandler(object sender);

    /// <summary>
    /// A plugin registered with the DeviceBroker, with the handler added to its DeviceChanged event.
    /// </summary>
    public class DeviceClient
    {
        public IWISCEDeviceClient Plugin { get; set; }
        public DeviceChangeEventHandler ChangeHandler { get; set; }
    }

    /// <summary>
    /// A view of part of an algorithm's region (DSPAlgorithmRegion.ViewRegions).
    /// </summary>
    public class DSPAlgorithmViewRegion : DataRegion
    {
    }

    /// <summary>
    /// A register map region change, as recorded in the command history: published on TopicName
    /// when a region's change bracket ends.
    /// </summary>
    public struct RegionChange : Miratia.WISCE.Common.ICore.IRegionChange
    {
        public const string TopicName = "RegionChanged";

        public RegionChange(Miratia.WISCE.Common.ICore.RegionChangeOp operation, DataRegion region, RegionChangeList elements)
        {
            Operation = operation;
            Region = region;
            Elements = elements;
        }

        public Miratia.WISCE.Common.ICore.RegionChangeOp Operation { get; }
        public DataRegion Region { get; }
        public RegionChangeList Elements { get; }
        Miratia.WISCE.Common.ICore.IDataRegion Miratia.WISCE.Common.ICore.IRegionChange.Region { get { return Region; } }
        Miratia.WISCE.Common.ICore.IRegionChangeList Miratia.WISCE.Common.ICore.IRegionChange.Elements { get { return Elements; } }
    }

    /// <summary>
    /// A firmware load event, as recorded in the command history.
    /// </summary>
    public class FirmwareChange
    {
    }

    /// <summary>
    /// The monitor an ElementWatcher holds.
    /// </summary>
    public class WMMonitor
    {
    }
}

namespace Miratia.WISCE.Core.Types
{
    /// <summary>
    /// Connection state of a system (WMSystem.Status).
    /// </summary>
    public enum SystemStatus
    {
    }
}
