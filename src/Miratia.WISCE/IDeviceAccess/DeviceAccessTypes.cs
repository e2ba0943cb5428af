namespace Miratia.WISCE.IDeviceAccess
{
    /// <summary>
    /// The kind of port through which a device is reached
    /// </summary>
    public enum CommsPort : int
    {
        PortUnknown = 0,
        PortStandalone = 1,
        PortDriver = 2,
        PortUSB = 4,
    }

    public static class Constants
    {
        /// <summary>
        /// Value used when a register is not present on the device
        /// </summary>
        public const uint RegisterNotPresent = 0xFFFFFFFFu;
    }

    /// <summary>
    /// The kinds of change on a device to which a plug-in may subscribe
    /// </summary>
    public enum DeviceChange : uint
    {
        UpdateDeviceChange = 0x00010000u,
        UpdateReset = 0x00020000u,
        UpdateFirmwareChanged = 0x00040000u,
        UpdatePrefix = 0x00100000u,
        UpdateRegisters = 0x00200000u,
        UpdateFirmwareStarted = 0x00400000u,
        UpdateFirmwareFinished = 0x00800000u,
        UpdateNone = 0xFFFFFFFEu,
        UpdateAllRegisters = 0xFFFFFFFFu,
        UpdateHistory = 0x01000000u,
        UpdateOptions = 0x02000000u,
        UpdateDeviceFromRegistry = 0x04000000u,
    }

    public delegate void DeviceChangeEventHandler(object sender, DeviceChangeEventArgs e);

    /// <summary>
    /// The DSP core type of an algorithm
    /// </summary>
    public enum TargetCore : int
    {
        ADSP1 = 1,
        ADSP2 = 2,
        OXFORD_TINY2 = 12,
        UNKNOWN_CORE = -1,
    }
}

namespace Miratia.WISCE.IDeviceAccess
{
    /// <summary>
    /// Describes a change on a device, passed to plug-ins that subscribed to it
    /// </summary>
    public class DeviceChangeEventArgs : System.EventArgs
    {
        public DeviceChangeEventArgs(DeviceChange change)
        {
            Change = change;
        }

        public DeviceChange Change { get; private set; }
    }
}
