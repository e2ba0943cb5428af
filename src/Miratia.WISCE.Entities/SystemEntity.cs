using System;
using System.Collections.Generic;
using Miratia.WISCE.Core;

namespace Miratia.WISCE.Entities
{
    /// <summary>
    /// A system (an evaluation platform and the devices on it) ready for presentation. It wraps
    /// the core's WMSystem.
    /// </summary>
    public abstract class SystemEntity : Entity, IDisposable
    {
        internal DeviceEntity activeDevice;
        internal List<SystemPluginEntity> availableSystemPlugins = new List<SystemPluginEntity>();

        protected SystemEntity(WMSystem system)
            : base(null)
        {
            WMSystem = system;
            Name = system.Name;
        }

        /// <summary>
        /// The core's system object this entity wraps
        /// </summary>
        public WMSystem WMSystem { get; private set; }

        /// <summary>
        /// The kind of system (its baud rates and low-level time-outs), the settings chosen from
        /// them, and the file the system was last saved to
        /// </summary>
        public SystemTypeEntity Type { get; } = new SystemTypeEntity();
        public double Baud { get; set; } = 115200;
        public double LowLevelPortTimeout { get; set; } = 1000;
        public string LastFileName { get; set; }

        /// <summary>
        /// The signal the system plays (set when a signal file is loaded)
        /// </summary>
        public object ActiveSignal { get; set; }

        /// <summary>
        /// The device selected on this system, which becomes the core system's current device
        /// </summary>
        public DeviceEntity SelectedDevice
        {
            get { return activeDevice; }
            set
            {
                activeDevice = value;
                if (value != null && value.DataRegion is DataRegion)
                    WMSystem.CurrentDevice = (DataRegion)value.DataRegion;
                Changed();
            }
        }

        public void Dispose()
        {
            WMSystem.Dispose();
        }
    }

    /// <summary>
    /// A system loaded from a system file on this machine.
    /// </summary>
    public class LocalSystemEntity : SystemEntity
    {
        public LocalSystemEntity(WMSystem system) : base(system) { }
    }

    /// <summary>
    /// A system reached through a WISCE bridge (TCP/IP) or created standalone.
    /// </summary>
    public class RemoteSystemEntity : SystemEntity
    {
        public RemoteSystemEntity(WMSystem system) : base(system) { }
    }

    /// <summary>
    /// A system first seen through a system plugin's connection.
    /// </summary>
    public class BluetoothSystemEntity : SystemEntity
    {
        public BluetoothSystemEntity(WMSystem system) : base(system) { }
    }
}
