using System.Collections.Generic;

namespace Miratia.WISCE.Entities
{
    /// <summary>
    /// What a kind of system offers: the serial baud rates and low-level port time-outs (ms).
    /// </summary>
    public class SystemTypeEntity
    {
        public List<double> BaudRates { get; } = new List<double> { 9600, 19200, 38400, 57600, 115200, 230400, 460800, 921600 };
        public List<double> LowLevelTimeouts { get; } = new List<double> { 100, 250, 500, 1000, 2000, 5000 };
    }

    /// <summary>
    /// A device's state on its system, as the systems view shows it.
    /// </summary>
    public class DeviceSystemStatus
    {
        public StatusClassification Status { get; set; }
    }

    public enum StatusClassification
    {
        Normal,
        Restricted,
        BadInitialisation,
        ExitRestricted,
        ExitError
    }
}
