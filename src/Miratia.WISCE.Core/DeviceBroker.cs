using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ComponentModel;
using Licensing;
using Miratia.WISCE.Common;
using Miratia.WISCE.Core.Devices;
using Miratia.WISCE.DTOs;
using Miratia.WISCE.IDeviceAccess;
using Miratia.WISCE.Licence;
using LicenseManager = System.ComponentModel.LicenseManager;
using Miratia.WISCE.Plugins;
using ICore = Miratia.WISCE.Common.ICore;

namespace Miratia.WISCE.Core
{
    [LicenseProvider(typeof(CoreLicenseProvider))]
    public class DeviceBroker : IDisposable
    {
        #region Private fields

        /// <summary>
        /// Each registered client's handler is added to the DeviceChanged event, so one broadcast
        /// reaches every plugin.
        /// </summary>
        private DeviceChangeEventHandler deviceChangeHandlers;			// The device change handler list
        private DataRegion region;                        // The current region
        private Subscriber subscriber;						// A Subscriber for topic messages
        private List<DeviceClient> deviceClients;                // A list of plugins that access devices

        private DeviceChangeEventHandler deviceChangePassThrough;
                
        #endregion

        #region Constructor

        /// <summary>
        /// Runs once before first use of the type. It checks the assembly's public key token
        /// against a fixed hash, then validates the licence.
        /// </summary>
        static DeviceBroker()
        {
            IntegrityGuard.Initialize();
            if (IntegrityGuard.ComputeHash(Convert.ToBase64String(typeof(DeviceBroker).Assembly.GetName().GetPublicKeyToken()), "c9") != "oNg28AgdYWkfmARUSVI2HDl8MX5KJmFN/Hng8DuVNXA=")
            {
                // On a mismatch this never returns, so the type cannot be initialised.
                while (true)
                {
                    IntegrityGuard.Fail();
                }
            }
            LicenseManager.Validate(typeof(DeviceBroker));
        }

        /// <summary>
        /// Instantiates a new DeviceBroker which supplies IDeviceAccess to plugins
        /// </summary>
        /// <param name="region">Data region</param>
        public DeviceBroker(DataRegion region)
        {
            this.deviceClients = new List<DeviceClient>();
            // The subscriber is created before SetRegion, because SetRegion subscribes it to the
            // region's topics.
            this.subscriber = new Subscriber();
            this.subscriber.OnMessageReceived += new Subscriber.MessageReceivedHandler(this.OnTopicMessageReceived);
            this.SetRegion(region);
        }

        private void Initialize()
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Registers a plugin with the device broker, so reducing its need to poll for device changes
        /// </summary>
        /// <param name="plugin">The plugin</param>
        public void RegisterPlugin(IWISCEDeviceClient plugin)
        {
            WISCELicenceManager.CheckLicence(this);

            // Registering the same plugin twice adds two entries and two handlers, so that plugin
            // gets each change twice until it is unregistered twice.
            DeviceClient deviceClient = new DeviceClient();
            deviceClient.Plugin = plugin;
            deviceClient.ChangeHandler = new DeviceChangeEventHandler(plugin.OnDeviceChange);
            this.deviceClients.Add(deviceClient);

            // The handler is kept on the DeviceClient so that UnRegisterPlugin can remove the same
            // delegate instance.
            this.DeviceChanged += deviceClient.ChangeHandler;
        }

        /// <summary>
        /// Removes only the first entry for this plugin. An unknown plugin is ignored.
        /// </summary>
        public void UnRegisterPlugin(IWISCEDeviceClient plugin)
        {
            DeviceClient deviceClient = null;
            // Plugins are compared by reference.
            foreach (DeviceClient dc in this.deviceClients)
            {
                if (dc.Plugin == plugin)
                {
                    deviceClient = dc;
                    break;
                }
            }

            if (deviceClient != null)
            {
                this.DeviceChanged -= deviceClient.ChangeHandler;
                this.deviceClients.Remove(deviceClient);
            }
        }

        #endregion

        #region IDeviceAccess

        public CommsPort Port
        {
            get
            {
                WISCELicenceManager.CheckLicence(this);

                // The port is the transport of the region's system
                return (CommsPort)this.region.RegionSystem.TransportType;
            }
            set
            {
                WISCELicenceManager.CheckLicence(this);

                // Notify listeners of the port asked for; the system keeps its transport
                // Publishing is asynchronous, so listeners may run after this setter has returned.
                this.GetTopic(ICore.TopicNames.PortChanged);
                WISCECore.Data.Notifications.Publish(new TopicMessage(this, ICore.TopicNames.PortChanged, value));
            }
        }

        /// <summary>
        /// Gets the current device ID
        /// </summary>
        public uint DeviceID
        {
            get
            {
                WISCELicenceManager.CheckLicence(this);

                WMDevice device = this.region.Device;
                if (device != null)
                {
                    return device.ID;
                }
                // 0 stands for "no device". Callers cannot tell it apart from a device whose ID is
                // 0.
                return 0;
            }
        }

        /// <summary>
        /// Gets the current device name
        /// </summary>
        public string DeviceName
        {
            get
            {
                WISCELicenceManager.CheckLicence(this);

                WMDevice device = this.region.Device;
                if (device != null)
                {
                    return device.Name;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the current device filename
        /// </summary>
        public string DeviceFileName
        {
            get
            {
                WISCELicenceManager.CheckLicence(this);

                WMDevice device = this.region.Device;
                if (device != null)
                {
                    return device.FileName;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the DTO of the current WISCE device
        /// </summary>
        public WMDevice DeviceDTO
        {
            get
            {
                WISCELicenceManager.CheckLicence(this);

                return this.region.Device;
            }
        }

        /// <summary>
        /// Determines if the currently loaded WISCE device is supported by the Control Software
        /// </summary>
        public bool IsSupported
        {
            get
            {
                WISCELicenceManager.CheckLicence(this);

                return this.region.HasDefinition;
            }
        }

        /// <summary>
        /// Sets the current data region
        /// </summary>
        /// <param name="region"></param>
        public void SetRegion(DataRegion region)
        {
            WISCELicenceManager.CheckLicence(this);

            // The old region's subscriptions are dropped first, so the broker never hears topics
            // from two regions at once.
            if (this.region != null)
            {
                this.GetTopic(ICore.TopicNames.FieldTransfer).Unsubscribe(this.subscriber);
                // DeviceChanged is subscribed only while a device is set. The unsubscribe repeats
                // that test, but the flag may have changed since the subscribe.
                if (this.region.Device != null)
                {
                    this.GetTopic(ICore.TopicNames.DeviceChanged).Unsubscribe(this.subscriber);
                }
            }

            // A null region throws on the next line, after the field has already been replaced.
            this.region = region;
            this.GetTopic(ICore.TopicNames.FieldTransfer).Subscribe(this.subscriber);
            if (this.region.Device != null)
            {
                this.GetTopic(ICore.TopicNames.DeviceChanged).Subscribe(this.subscriber);
            }
        }

        /// <summary>
        /// Sets the current device
        /// </summary>
        /// <param name="deviceName">Device name</param>
        public void SetDevice(string deviceName)
        {
            WISCELicenceManager.CheckLicence(this);

            WMDevice device = WMDevice.CreateDevice(Path.Combine(WMDeviceLibrary.DeviceFolder, deviceName + ".xml"));
            // LoadDevice alone does not give a fully loaded device. The full Load must finish
            // before the region sees the device.
            device.Load(); // Need to load the device completely
            this.region.Device = device;
        }

        /// <summary>
        /// Sets the current device
        /// </summary>
        /// <param name="deviceID">Device ID</param>
        public void SetDevice(uint deviceID)
        {
            WISCELicenceManager.CheckLicence(this);

            WMDevice device = WMDevice.CreateDevice(WMDeviceLibrary.GetDeviceFile(deviceID));
            device.Load(); // Need to load the device completely
            this.region.Device = device;
        }

        /// <summary>
        /// Gets the call names of the device fields
        /// </summary>
        public string[] FieldNames
        {
            get
            {
                WISCELicenceManager.CheckLicence(this);

                // Gives an empty array, never null, when no device is set. Names follow the field
                // dictionary's order.
                if (this.region.Device != null)
                {
                    List<string> names = new List<string>();
                    foreach (DTOs.WMField deviceField in this.region.Device.Fields.Values)
                    {
                        names.Add(deviceField.Name);
                    }
                    return names.ToArray();
                }
                else
                {
                    return new string[] { };
                }
            }
        }

        /// <summary>
        /// Reads the device values for a device field
        /// </summary>
        /// <param name="sender">Sender of the request, is given if an async operation is in progress, take null if not required</param>
        /// <param name="fieldName">Call name of the device field</param>
        /// <param name="numberOfFields">Number of fields to read</param>
        /// <param name="readFromDevice">Indicates whether to default to the control cache, or read from the device directly</param>
        /// <returns>List of field values</returns>
        public List<uint> ReadFieldValues(object sender, string fieldName, int numberOfFields, bool readFromDevice)
        {
            WISCELicenceManager.CheckLicence(this);

            // This needs the register map loaded, not just a device set. Null means no device is
            // loaded, which differs from an empty list.
            if (this.region.Registers.Count > 0)
            {
                return this.region.GetFieldValues(fieldName, numberOfFields, readFromDevice).Select(value => (uint)value).ToList();
            } 
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Writes the device values for a device field
        /// </summary>
        /// <param name="sender">Sender of the request, is given if an async operation is in progress, take null if not required</param>
        /// <param name="fieldName">Call name of the device field</param>
        /// <param name="values">List of field values, if dimensioned greater than 1, then not for arrays</param>
        /// <param name="writeImmediately">
        /// Indicates that the values will be written without going through the control cache, 
        /// in which ccase ReadFieldValues will reflect the last values written, while a raise of HasDeviceValuesChanged will indicate whether they've been written successfully
        /// </param>
        public void WriteFieldValues(object sender, string fieldName, List<uint> values, bool writeImmediately)
        {
            WISCELicenceManager.CheckLicence(this);

            // With no device loaded, the write is dropped without any error.
            if (this.region.Registers.Count > 0)
            {
                this.region.SetFieldValues(fieldName, values.ConvertAll(value => (ulong)value).ToArray(), writeImmediately);
            }
        }

        /// <summary>
        /// Indicates if a field exists in the current device
        /// </summary>
        /// <param name="fieldName">Field call name</param>
        /// <returns></returns>
        public bool FieldExists(string fieldName)
        {
            WISCELicenceManager.CheckLicence(this);

            if (this.region.Registers.Count > 0)
            {
                DTOs.WMField field;
                string fieldAddress = this.region.Device.GetFieldAddress(fieldName, out field);
                // A field counts as present only when it resolves to a non-empty address.
                if (String.IsNullOrEmpty(fieldAddress))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }
        
        /// <summary>
        /// Gets the target core of the incoming current algorithm in use
        /// </summary>
        /// <returns></returns>
        public TargetCore GetDSPCoreTypeFromAlgorithm(int algorithmID)
        {
            WISCELicenceManager.CheckLicence(this);

            // Initial core gets the target core of algorithm
            DTOs.DSPCore core = this.FindCoreForAlgorithm(algorithmID);
            // An unknown algorithm ID throws instead of returning a default core.
            if (core != null)
            {
                return (TargetCore)core.CoreType;
            } 
            else
            {
                throw new WISCEException(ExceptionCategory.Device, "No such algorithm " + algorithmID.ToString(), null);
            }
        }

        /// <summary>
        /// Gets the device field prefix of the incoming current algorithm in use
        /// </summary>
        /// <returns></returns>
        public string GetDSPCorePrefixFromAlgorithm(int algorithmID)
        {
            WISCELicenceManager.CheckLicence(this);

            // Initial core gets the target core of algorithm
            DTOs.DSPCore core = this.FindCoreForAlgorithm(algorithmID);
            if (core != null)
            {
                return core.CorePrefix;
            }
            else
            {
                throw new WISCEException(ExceptionCategory.Device, "No such algorithm " + algorithmID.ToString(), null);
            }
        }

        /// <summary>
        /// Gets a custom setting of the current device
        /// </summary>
        /// <param name="settingClass"></param>
        /// <param name="settingName"></param>
        /// <returns></returns>
        public string GetCustomSetting(string settingClass, string settingName)
        {
            WISCELicenceManager.CheckLicence(this);

            if (this.region.Device != null)
            {
                return this.region.Device.GetCustomSetting(settingClass, settingName);
            }
            else
            {
                return null;
            }
        }

        public DataRegion Region
        {
            get
            {
                WISCELicenceManager.CheckLicence(this);

                return this.region;
            }
        }

        public event DeviceChangeEventHandler DeviceChanged;

        #endregion

        #region Protected

        protected void raise_DeviceChanged(object sender, DeviceChangeEventArgs e)
        {
            DeviceChangeEventHandler handler = this.DeviceChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// Sends any topic messages received to the client plugins
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="message"></param>
        private void OnTopicMessageReceived(object sender, ICore.ITopicMessage message)
        {
        }

        /// <summary>
        /// Passes through the event to any listeners
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnDeviceChanged(object sender, DeviceChangeEventArgs args)
        {
            this.raise_DeviceChanged(sender, args);
        }

        /// <summary>
        /// Returns the first core that lists the ID. If an ID appears in several cores, the earlier
        /// core wins. Null if no device or no cores.
        /// </summary>
        private DTOs.DSPCore FindCoreForAlgorithm(int algorithmID)
        {
            if (this.region.Device != null && this.region.Device.DSPCores != null)
            {
                foreach (DTOs.DSPCore core in this.region.Device.DSPCores)
                {
                    foreach (DTOs.DSPAlgorithm alg in core.Algorithms)
                    {
                        if (algorithmID == alg.ID)
                        {
                            return core;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The core's topic of the given name, added when the core has none yet
        /// </summary>
        private Topic GetTopic(string topicName)
        {
            NotificationManager notifications = (NotificationManager)WISCECore.Data.Notifications;
            if (Topic.LookupTopic(topicName, notifications) == null)
            {
                notifications.AddTopic(topicName);
            }
            return Topic.LookupTopic(topicName, notifications);
        }

        /// <summary>
        /// Publishes a host event (such as RESETALLPLUGINS) to the plugins' subscribers
        /// </summary>
        public void PublishEvent(string eventName, string data, bool waitForDelivery)
        {
            WISCELicenceManager.CheckLicence(this);

            this.GetTopic(eventName);
            ((NotificationManager)WISCECore.Data.Notifications).Publish(new TopicMessage(this, eventName, data), waitForDelivery);
        }

        #endregion

        #region IDisposable

        protected virtual void Dispose(bool disposing)
        {
            if (RuntimeState.IsEnabled)
            {
                // Free managed resources here
                if (this.subscriber != null)
                {
                    // A new delegate to the same method and target is equal to the one added, so
                    // this removes the subscription.
                    this.subscriber.OnMessageReceived -= new Subscriber.MessageReceivedHandler(this.OnTopicMessageReceived);
                    this.subscriber.Dispose();
                    // Cleared so that a repeated Dispose skips this block. Client handlers on
                    // DeviceChanged are not removed here.
                    this.subscriber = null;
                }
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
