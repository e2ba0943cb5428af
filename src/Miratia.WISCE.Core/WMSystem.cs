/*
 * Keeps the list of device regions found on one transport and tracks which of them is current.
 * Each constructor gets or builds the transport, connects it when it can, loads the device library
 * definitions and starts with empty device and plugin tables. Devices reach the list through the
 * AddDeviceAt overloads (reported ID, then device file, then region definition, then DataRegion),
 * called from DeviceAt lookups and DetectDevices scans. Each add records the address used on its
 * control interface, makes the first region added current and raises OnDeviceListUpdate when it
 * has handlers. Plugin factories are made per region on first request, and Dispose disposes every
 * region before closing the transport.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;

using Miratia.WISCE.Common;
using Miratia.WISCE.Common.Transports;
using Miratia.WISCE.Core.Devices;
using Miratia.WISCE.Core.TextFiles;
using Miratia.WISCE.Core.Types;
using Miratia.WISCE.DTOs;
using Miratia.WISCE.Plugins;

namespace Miratia.WISCE.Core
{
    public class WMSystem : Common.ICore.IWMSystem, IDisposable
    {
        #region Public Events
        
        /// <summary>
        /// Receives the region a list change concerns: the newly added region, or after a removal
        /// the new current device, which is null once the list is empty; every raise in this class
        /// passes false as the second argument.
        /// </summary>
        public delegate void DeviceListUpdate( DataRegion SelectedRegion, bool ForceGUIIUpdate );
        public event DeviceListUpdate OnDeviceListUpdate;

        #endregion Public Events

        #region Private Fields

        /// <summary>
        /// Regions in the order they were added; AddDeviceAt appends without checking, so callers
        /// that must avoid duplicates look up CheckDeviceAt first, as DeviceAt and DetectDevices
        /// do.
        /// </summary>
        private List<DataRegion> mDevicesList;
        /// <summary>
        /// Set to the first region added while it is null, and moved to the first remaining region
        /// (or null) when the current one is removed.
        /// </summary>
        private DataRegion mCurrentDevice;
        /// <summary>
        /// Last device address used on each control interface, written by AddDeviceAt and
        /// MoveDevice; a later device on the same interface overwrites the earlier entry.
        /// </summary>
        private Dictionary<CONTROL_INTERFACE, int> mControlInterfaceAddresses;
        private ITransport mTransport;
        private string mName;
        private string mSystemFile;
        /// <summary>
        /// One plugin factory per region, made only by GetPluginFactoryForRegion; until then
        /// GetPluginsForRegion returns null for that region.
        /// </summary>
        private Dictionary<DataRegion, PluginFactory> mDevicePluginsLibrary;
        private bool mTransportEnabled;
        /// <summary>
        /// True only while DetectDevices is running its scan and adds.
        /// </summary>
        private bool mDeviceDetectionInProgress;
        private Thread mDeviceDetectionThread;
        private static int mSystemCount = 0;
        private int mUID;

        #endregion Private Fields

        /// <summary>
        /// Constructor for WMSystem
        /// </summary>
        public WMSystem(ITransport transport)
        {
            // All three constructors set up the same state and differ only in how the transport is
            // obtained; here the caller supplies it, and it is connected at once when CanConnect
            // is true.
            mDevicesList = new List<DataRegion>();
            mCurrentDevice = null;

            mControlInterfaceAddresses = new Dictionary<CONTROL_INTERFACE, int>();
  
            mTransport = transport;
            if (mTransport.CanConnect) mTransport.Connect();

            mName = string.Empty;
            mSystemFile = string.Empty;

            // Obtain device library information
            WMDeviceLibrary.CreateDataRegionDefsFromMappingFile();

            // Create instances of all device-specific Plugins
            mDevicePluginsLibrary = new Dictionary<DataRegion, PluginFactory>();

            // Default state
            mDeviceDetectionInProgress = false;
            mDeviceDetectionThread = null;
        }

        
        /// <summary>
        /// Same setup as the other constructors, with the transport built by TransportFactory from
        /// WISCE bridge parameters.
        /// </summary>
        public WMSystem(WISCEBridgeParameters wisceBridgeParams)
        {
            mDevicesList = new List<DataRegion>();
            mCurrentDevice = null;

            mControlInterfaceAddresses = new Dictionary<CONTROL_INTERFACE, int>();
            
            mTransport = TransportFactory.ConstructWISCEBridgeTransport(wisceBridgeParams); // This may throw an exception, which we want
            if (mTransport.CanConnect) mTransport.Connect();

            mName = string.Empty;
            mSystemFile = string.Empty;

            // Obtain device library information
            WMDeviceLibrary.CreateDataRegionDefsFromMappingFile();

            // Create instances of all device-specific Plugins
            mDevicePluginsLibrary = new Dictionary<DataRegion, PluginFactory>();

            // Default state
            mDeviceDetectionInProgress = false;
            mDeviceDetectionThread = null;
        }
        
        /// <summary>
        /// The transport type, control interface and address string are packed into
        /// CommunicationParameters (fourth argument null) and handed to TransportFactory, whose
        /// exception stops construction before any other field is set.
        /// </summary>
        public WMSystem(WM_TRANSPORT_TYPE transportType, CONTROL_INTERFACE controlInterface, String deviceAddress)
        {
            mDevicesList = new List<DataRegion>();
            mCurrentDevice = null;

            mControlInterfaceAddresses = new Dictionary<CONTROL_INTERFACE, int>();

            CommunicationParameters parameters = CommunicationParameters.CreateParameters(transportType, controlInterface, deviceAddress, null);

            mTransport = TransportFactory.ConstructTransport(parameters); // This may throw an exception, which we want
            if (mTransport.CanConnect) mTransport.Connect();

            mName = string.Empty;
            mSystemFile = string.Empty;

            // Obtain device library information
            WMDeviceLibrary.CreateDataRegionDefsFromMappingFile();

            // Create instances of all device-specific Plugins
            mDevicePluginsLibrary = new Dictionary<DataRegion, PluginFactory>();

            // Default state
            mDeviceDetectionInProgress = false;
            mDeviceDetectionThread = null;
        }

        /// <summary>
        /// AvailableInterfaces
        /// </summary>
        public List<CONTROL_INTERFACE> AvailableInterfaces { get { return null; } }

        /// <summary>
        /// Devices
        /// </summary>
        public virtual List<DataRegion> Devices { get { return mDevicesList; } }

        /// <summary>
        /// CurrentControlInterface
        /// </summary>
        public virtual CONTROL_INTERFACE CurrentControlInterface
        {
            get { return default(CONTROL_INTERFACE); }
            set { }
        }

        /// <summary>
        /// CurrentDeviceAddress
        /// </summary>
        public int CurrentDeviceAddress
        {
            get { return 0; }
            set { }
        }

        /// <summary>
        /// CurrentDevice
        /// </summary>
        public virtual DataRegion CurrentDevice
        {
            set { mCurrentDevice = value; }
            get { return mCurrentDevice; }
        }

        /// <summary>
        /// Name
        /// </summary>
        public virtual string Name
        {
            get { return mName; }
            set { mName = value; }
        }

        /// <summary>
        /// SystemType
        /// </summary>
        public Common.ICore.SystemType SystemType { get; set; }

        /// <summary>
        /// SystemFile
        /// </summary>
        public virtual string SystemFile
        {
            get { return mSystemFile; }
            set { mSystemFile = value; }
        }

        /// <summary>
        /// IsConnected
        /// </summary>
        public bool IsConnected
        {
            // The setter has no effect.
            get { return mTransport.IsConnected; }
            set { }
        }

        /// <summary>
        /// DeviceDetectionInProgress
        /// </summary>
        public bool DeviceDetectionInProgress
        {
            get { return mDeviceDetectionInProgress; }
            set { mDeviceDetectionInProgress = value; }
        }

        /// <summary>
        /// DeviceDetectionThread
        /// </summary>
        public Thread DeviceDetectionThread { get { return null; } }

        /// <summary>
        /// Status
        /// </summary>
        public SystemStatus Status { get { return default(SystemStatus); } }

        /// <summary>
        /// CheckConnection
        /// </summary>
        public bool CheckConnection()
        {
            return true;
        }

        /// <summary>
        /// CheckDeviceAt
        /// </summary>
        public virtual DataRegion CheckDeviceAt(CONTROL_INTERFACE controlInterface, int deviceAddress)
        {
            // Matches on both control interface and address, skips regions that have no transport
            // device, and returns the first hit or null; it only searches the list and never
            // queries the transport.
            return mDevicesList.Find(region => region.TransportDevice != null &&
                region.TransportDevice.ControlInterface == controlInterface && region.TransportDevice.DeviceAddress == deviceAddress);
        }

        /// <summary>
        /// DeviceAt
        /// </summary>
        public virtual DataRegion DeviceAt(CONTROL_INTERFACE controlInterface, int deviceAddress)
        {
            // A region already in the list is returned as is; only on a miss is the transport
            // asked, and a device it reports is added through its reported ID, so a device whose
            // ID has no device file still yields null.
            DataRegion region = CheckDeviceAt(controlInterface, deviceAddress);
            // When the region is already known, device stays null so the add below is skipped and
            // the found region is returned.
            ITransportDevice device = (region == null) ? mTransport.DeviceAt(controlInterface, deviceAddress) : null;
            if (device != null)
                region = AddDeviceAt(controlInterface, deviceAddress, (int)device.ReportedID, (int)device.SubID);
            return region;
        }

        /// <summary>
        /// DeviceAt (with multiple address bytes)
        /// </summary>
        public DataRegion DeviceAt(CONTROL_INTERFACE controlInterface, int deviceAddress, int bitWidth)
        {
            return null;
        }

        /// <summary>
        /// MoveDevice - relocates an existing device in the devices list
        /// </summary>
        public WM_RESULT MoveDevice(DataRegion regionToMove, CONTROL_INTERFACE updatedControlInterface, int updatedDeviceAddress)
        {
            // A null region fails without touching the transport; a null from the transport's move
            // also gives WMR_FAILURE and leaves the region unchanged.
            ITransportDevice device = regionToMove == null ? null : mTransport.MoveDevice(regionToMove.TransportDevice, updatedControlInterface, updatedDeviceAddress);
            if (device == null)
                return WM_RESULT.WMR_FAILURE;
            // The region is rebound to the device object the transport returned and the new
            // address is recorded for the updated interface; the entry for the old interface is
            // left as it was.
            regionToMove.TransportDevice = device;
            mControlInterfaceAddresses[updatedControlInterface] = updatedDeviceAddress;
            return WM_RESULT.WMR_SUCCESS;
        }

        /// <summary>
        /// AddDeviceAt - adds a new device to our device list, with the specified device ID
        /// </summary>
        public DataRegion AddDeviceAt(CONTROL_INTERFACE controlInterface, int deviceAddress, int deviceID, int deviceRevision)
        {
            // With no device file for the ID this returns null without adding anything or calling
            // the transport.
            string fileName = WMDeviceLibrary.GetDeviceFile((uint)deviceID);
            return (fileName == null) ? null : AddDeviceAt(controlInterface, deviceAddress, fileName);
        }

        /// <summary>
        /// AddDeviceAt - adds a new device to the DevicesList from a file
        /// </summary>
        public DataRegion AddDeviceAt(CONTROL_INTERFACE controlInterface, int deviceAddress, string fileName)
        {
            // A new DataRegionDef is built from the file on each call, so two adds from the same
            // file get separate definitions.
            return AddDeviceAt(controlInterface, deviceAddress, new DataRegionDef(fileName));
        }

        /// <summary>
        /// AddDeviceAt - adds a device to the DevicesList from a region definition
        /// </summary>
        public DataRegion AddDeviceAt(CONTROL_INTERFACE controlInterface, int deviceAddress, DataRegionDef regionDef)
        {
            // The region wraps whatever the transport returns for this address, and the list grows
            // by one on every call.
            ITransportDevice device = mTransport.DeviceAt(controlInterface, deviceAddress);
            DataRegion region = new DataRegion(this, device, regionDef);
            mDevicesList.Add(region);
            mControlInterfaceAddresses[controlInterface] = deviceAddress;
            // The first region ever added, or the first added after the current device was
            // cleared, becomes current.
            if (mCurrentDevice == null)
                mCurrentDevice = region;
            // Handlers run synchronously on the calling thread before the new region is returned.
            if (OnDeviceListUpdate != null)
                OnDeviceListUpdate(region, false);
            return region;
        }

        /// <summary>
        /// GetAvailableAddresses
        /// </summary>
        public List<int> GetAvailableAddresses(CONTROL_INTERFACE controlInterface)
        {
            return null;
        }

        /// <summary>
        /// SetParameters
        /// </summary>
        public void SetParameters(CommunicationParameters parameters)
        {
            // Only the transport's Parameters are replaced; no connect or detection happens here.
            mTransport.Parameters = parameters;
        }

        /// <summary>
        /// Transport
        /// </summary>
        public ITransport Transport { get { return mTransport; } }

        /// <summary>
        /// The control interface of a system reached through a remote WISCE server
        /// </summary>
        public MVVM.Services.ControlInterface CtrlIF { get; set; }

        /// <summary>
        /// TransportType
        /// </summary>
        public virtual WM_TRANSPORT_TYPE TransportType { get { return mTransport.TransportType; } }

        /// <summary>
        /// Connects the transport and detects the devices on it
        /// </summary>
        public void Connect()
        {
            // Detection runs whether or not a connect was attempted, so a transport that cannot
            // connect is still scanned.
            if (mTransport.CanConnect) mTransport.Connect();
            DetectDevices();
        }

        /// <summary>
        /// Closes the transport
        /// </summary>
        public void Close()
        {
            // Only the transport is closed; the device list and current device are kept, unlike
            // Dispose.
            mTransport.Close();
        }

        /// <summary>
        /// Reads every register of every device and writes it to the log
        /// </summary>
        public void DumpAllRegisters()
        {
            // Devices and their registers are logged in list order; each register is read with
            // Read() and formatted by its own GetFormattedValue, with the address as four
            // uppercase hex digits, so 0x1A prints as 0x001A.
            foreach (DataRegion region in mDevicesList)
            {
                Logging.Log(String.Format("Register dump of {0}\n", region.Name));
                foreach (DataElement register in region.Registers)
                    Logging.Log(String.Format("  0x{0:X4} {1} = {2}\n", register.Address, register.Name, register.GetFormattedValue(register.Read())));
            }
        }

        /// <summary>
        /// LoadProfile
        /// </summary>
        public virtual void LoadProfile(String fileName)
        {
        }

        /// <summary>
        /// LoadFile
        /// </summary>
        public WM_RESULT LoadFile(String fileName, string dspCore)
        {
            // The file's operations go to the named DSP core of the current device, else to the
            // device; the result is the file's once it has been processed.
            DataRegion region = CurrentDevice;
            // Example: with dspCore "DSP2" and a current device that has a DataRegion core of that
            // name, the core is the target; if no core matches, the device itself is used.
            if (region != null && dspCore != null)
                region = region.DSPCores.OfType<DataRegion>().FirstOrDefault(core => core.Name == dspCore) ?? region;
            // With no current device nothing is loaded and WMR_DEVICE_NOT_PRESENT is returned.
            if (region == null)
                return WM_RESULT.WMR_DEVICE_NOT_PRESENT;
            RegisterFile file = new RegisterFile(region);
            // A failure to start is returned at once; otherwise the call blocks on CompletionEvent
            // with no timeout until processing signals it, then returns LoadResult.
            WM_RESULT result = file.StartFileProcessing(fileName);
            if (result != WM_RESULT.WMR_SUCCESS)
                return result;
            file.CompletionEvent.WaitOne();
            return file.LoadResult;
        }

        /// <summary>
        /// LoadFile
        /// </summary>
        public virtual WM_RESULT LoadFile(String fileName)
        {
            // With no core name the file always goes to the current device itself.
            return LoadFile(fileName, null);
        }

        /// <summary>
        /// LoadUseCase
        /// </summary>
        public WM_RESULT LoadUseCase(String fileName)
        {
            return WM_RESULT.WMR_FAILURE;
        }

        /// <summary>
        /// LoadDriverCoefficientFile
        /// </summary>
        public WM_RESULT LoadDriverCoefficientFile(String fileName, string dspCore)
        {
            return WM_RESULT.WMR_FAILURE;
        }

        /// <summary>
        /// CanDisconnect
        /// </summary>
        public virtual bool CanDisconnect { get { return true; } }

        /// <summary>
        /// TransportEnabled
        /// </summary>
        public bool TransportEnabled
        {
            get
            {
                return true;
            }

            set
            {
            }
        }

        /// <summary>
        /// DetectDevices
        /// </summary>
        public virtual void DetectDevices()
        {
            // The transport scans first, then each device it lists is checked against Devices
            // before being added by its reported ID.
            mDeviceDetectionInProgress = true;
            mTransport.DetectDevices();
            foreach (ITransportDevice device in mTransport.Devices)
            {
                // Devices already known at the same interface and address are skipped, so repeated
                // detection adds no duplicates; devices whose ID has no device file are not added
                // and are tried again on the next scan.
                if (CheckDeviceAt(device.ControlInterface, device.DeviceAddress) == null)
                    AddDeviceAt(device.ControlInterface, device.DeviceAddress, (int)device.ReportedID, (int)device.SubID);
            }
            mDeviceDetectionInProgress = false;
        }

        /// <summary>
        /// RemoveDevice
        /// </summary>
        void Common.ICore.IWMSystem.RemoveDevice(Common.ICore.IDataRegion value)
        {
            // A value that is not a DataRegion becomes null here before removal.
            RemoveDevice(value as DataRegion);
        }

        /// <summary>
        /// RemoveDevice
        /// </summary>
        public virtual void RemoveDevice( DataRegion region )
        {
            // A region not in the list leaves the list unchanged, but the event still fires. If
            // the removed region was current, the first remaining region becomes current, or null
            // when the list is empty.
            mDevicesList.Remove(region);
            if (mCurrentDevice == region)
                mCurrentDevice = mDevicesList.FirstOrDefault();
            if (OnDeviceListUpdate != null)
                OnDeviceListUpdate(mCurrentDevice, false);
        }

        /// <summary>
        /// GetPluginsForRegion - returns all known plugins for a device region
        /// </summary>
        public List<LoadedPlugin> GetPluginsForRegion(DataRegion region)
        {
            PluginFactory factory;
            // Null rather than an empty list when no factory has been made for the region yet.
            return mDevicePluginsLibrary.TryGetValue(region, out factory) ? factory.Manager.GetLoadedPlugins().ToList() : null;
        }

        /// <summary>
        /// GetPluginFactoryForRegion - returns the Plugin Factory for a device region
        /// </summary>
        public PluginFactory GetPluginFactoryForRegion(DataRegion region)
        {
            // Made on first request and reused after, so repeated calls return the same factory.
            if (!mDevicePluginsLibrary.ContainsKey(region))
                mDevicePluginsLibrary[region] = new PluginFactory(region);
            return mDevicePluginsLibrary[region];
        }

        /// <summary>
        /// UnloadPlugin
        /// </summary>
        public void UnloadPlugin(String pluginFullName)
        {
            // Every factory is asked to unload the plugin by full name, whichever region it
            // belongs to.
            foreach (PluginFactory factory in mDevicePluginsLibrary.Values)
                factory.UnloadPlugin(pluginFullName);
        }

        /// <summary>
        /// PrintDebug
        /// </summary>
        public void PrintDebug()
        {
        }

        /// <summary>
        /// GetUID
        /// </summary>
        public virtual int GetUID { get { return 0; } }

        /// <summary>
        /// UpdateDeviceList
        /// </summary>
        public void UpdateDeviceList( List<Common.ICore.IDataRegion> deviceList )
        {
        }

        #region IWMSystem explicit members

        Common.ICore.IDataRegionCollection Common.ICore.IWMSystem.Devices
        {
            // The list is copied to an array, so the collection handed out does not show later
            // adds or removes.
            get { return new Common.ICore.DataRegionCollection(mDevicesList.ToArray()); }
        }

        Common.ICore.IDataRegion Common.ICore.IWMSystem.CurrentDevice
        {
            get { return mCurrentDevice; }
            // A value that is not a DataRegion clears the current device to null; the region does
            // not have to be in Devices.
            set { mCurrentDevice = value as DataRegion; }
        }

        Common.ICore.IDataRegion Common.ICore.IWMSystem.CheckDeviceAt(CONTROL_INTERFACE controlInterface, int deviceAddress)
        {
            return CheckDeviceAt(controlInterface, deviceAddress);
        }

        Common.ICore.IDataRegion Common.ICore.IWMSystem.DeviceAt(CONTROL_INTERFACE controlInterface, int deviceAddress)
        {
            return DeviceAt(controlInterface, deviceAddress);
        }

        Common.ICore.IDataRegion Common.ICore.IWMSystem.AddDeviceAt(CONTROL_INTERFACE controlInterface, int deviceAddress, int deviceID, int revision)
        {
            return AddDeviceAt(controlInterface, deviceAddress, deviceID, revision);
        }

        Common.ICore.IDataRegion Common.ICore.IWMSystem.AddDeviceAt(CONTROL_INTERFACE controlInterface, int deviceAddress, string fileName)
        {
            return AddDeviceAt(controlInterface, deviceAddress, fileName);
        }

        #endregion IWMSystem explicit members

        /// <summary>
        /// The system's settings string, [address]?ConnectionType=[1 standalone, 2 TCP/IP]&amp;Name=[name],
        /// as the list of saved systems keeps it
        /// </summary>
        public override string ToString()
        {
            // Example: a TCP/IP system named Lab gives its parameters' string followed by
            // ?ConnectionType=2&Name=Lab; any other transport type starts with the transport's
            // DeviceAddress and uses ConnectionType=1.
            bool tcpip = TransportType == WM_TRANSPORT_TYPE.WM_PORT_TCPIP;
            return String.Format("{0}?ConnectionType={1}&Name={2}", tcpip ? mTransport.Parameters.ToString() : mTransport.DeviceAddress, tcpip ? 2 : 1, mName);
        }

        /// <summary>
        /// Unmanaged resources dispose function.
        /// </summary>
        protected virtual void Dispose( bool disposing )
        {
            // Work is done only on the disposing path; regions are disposed and the list cleared
            // while the transport is still open, and the transport is closed last.
            if (disposing)
            {
                mDevicesList.ForEach(region => region.Dispose());
                mDevicesList.Clear();
                mTransport.Close();
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Finalization is suppressed because the managed cleanup above has already run.
            GC.SuppressFinalize(this);
        }
    }
}
