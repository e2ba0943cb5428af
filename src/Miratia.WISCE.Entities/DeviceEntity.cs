/*
 * Models one audio device as an Entity that is also disposable and an ISubscriber, with members
 * for register maps, panels, tuning sets, a mixing diagram, register search, plugins, connection
 * state and XML output. Create, the region and the device definition, interface, address and
 * titles handed on from it, register maps, active map, search, goto, refresh, reset, move and the
 * closing event work; the panel, diagram, tuning, feature, plugin and XML members take no action
 * or return a fixed value (the panel list, diagram and CompareWith give null, the diagram checks
 * give true).
 */
using System;

using System.Collections.Generic;
using System.Linq;

using Miratia.WISCE.Extensions;
using Miratia.WISCE.Core;
using Miratia.WISCE.DTOs;


using Miratia.WISCE.Plugins;

using Miratia.WISCE.Entities.Attributes;

using Miratia.WISCE.Common;
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.Common.Transports;

using Miratia.WISCE.DTOs.Filters;

using IDataElement = Miratia.WISCE.Common.ICore.IDataElement;
using WMCHIP = Miratia.WISCE.DTOs.WMDevice;


namespace Miratia.WISCE.Entities
{
    /// <summary>
    /// DeviceEntity represents a device in the WISCE application. 
    ///
    /// This class can load/save a WISCEML 4 &lt;DEVICE&gt; element;
    /// provide the proper RegisterMap for this device; and
    /// set up all the register values in WISCE DataRegion.
    /// </summary>
    [Licensed]
    public partial class DeviceEntity : Entity, IDisposable, ISubscriber
    {
        #region Fields

        /// <summary>
        /// DeviceInfo of the device.
        /// </summary>
        WMDevice _DeviceInfo;

        /// <summary>
        /// RegisterMap entities of the device.
        /// </summary>
        List<RegisterMapEntity> _RegisterMapEntities;

        /// <summary>
        /// DSP RegisterMap entities of the device.
        /// </summary>
        List<RegisterMapEntity> _DSPRegisterMapEntities;

        /// <summary>
        /// Panel entities of the device.
        /// </summary>
        List<PanelEntity> _PanelEntities;

        /// <summary>
        /// Tunning entities of the device.
        /// </summary>
        List<TuningEntity> _TunningEntities;

        /// <summary>
        /// DMC Diagram entity of the device.
        /// </summary>
        DiagramEntity _DigitalMixingCore;

        /// <summary>
        /// Kernel DataRegion of the device.
        /// </summary>
        IDataRegion _Region;

        /// <summary>
        /// The SystemEntity that holds this device.
        /// </summary>
        SystemEntity _System;
        private bool _IsConnected;

        /// <summary>
        /// The element the next search starts after (or before, searching up); null starts at an end.
        /// </summary>
        RegisterMapIndex SearchStartPosition { get; set; }

        string _SearchText;
        SearchDirection _SearchOrientation;
        private bool _IsBeingEdited;
        private string _Id;
        private bool _IsUnknown;
        private string _Title;
        private bool _IsConnectedChannged;
        private RegisterMapEntity _ActiveRegisterMap;
        private int _ActiveRegisterMapIndex;
        private RegisterMapIndex _SearchMapStartIndex;
        /// <summary>
        /// These delegate fields have the same types as the TuningEntityLoaded and DeviceClosing
        /// events and the OnMessage property.
        /// </summary>
        private TuningEntityLoadedHandler _TuningEntityLoaded;
        private EventHandler _DeviceClosing;
        private MessageHandler _OnMessage;

        #endregion

        #region Creator

        DeviceEntity(SystemEntity system)
            : base(system)
        {
            _System = system;
        }

        /// <summary>
        /// Creates a DeviceEntity instance.
        /// </summary>
        /// <param name="system">An instance of SystemEntity.</param>
        /// <param name="dataRegion">The instance of DataRegion that holds a specific instance of this class.</param>
        /// <returns>A DeviceEntity instance.</returns>
        public static DeviceEntity Create(SystemEntity system, IDataRegion dataRegion)
        {
            DeviceEntity device = new DeviceEntity(system);
            device.Initialize(dataRegion);
            return device;
        }

        #endregion

        #region Destructor

        /// <summary>
        /// Destroys a DeviceEntity instance.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs after a TunningEntity instance is loaded.
        /// </summary>
        public event TuningEntityLoadedHandler TuningEntityLoaded
        {
            add { _TuningEntityLoaded += value; }
            remove { _TuningEntityLoaded -= value; }
        }

        /// <summary>
        /// Occurs when the DeviceEntity instance is being closed.
        /// </summary>
        public event EventHandler DeviceClosing
        {
            add { _DeviceClosing += value; }
            remove { _DeviceClosing -= value; }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the RegisterMapEntity instances of this device.
        /// </summary>
        public List<RegisterMapEntity> RegisterMaps
        {
            get { return _RegisterMapEntities; }
            set { _RegisterMapEntities = value; }
        }

        /// <summary>
        /// Gets the DSP RegisterMapEntity instances of this device.
        /// </summary>
        public List<RegisterMapEntity> DSPRegisterMapEntities
        {
            get { return _DSPRegisterMapEntities; }
        }

        /// <summary>
        /// Gets the instance of DataRegion that hold a specific instance of DeviceEntity class.
        /// </summary>
        public IDataRegion DataRegion
        {
            get { return _Region; }
        }

        /// <summary>
        /// Gets the PanelEntity instances of this device.
        /// </summary>
        [Persistable(Order = 6)]
        public List<PanelEntity> Panels
        {
            // The panels of the device definition, made on first read.
            get
            {
                DataRegion region = _Region as DataRegion;
                if (_PanelEntities == null && region != null && region.Device != null)
                    _PanelEntities = (region.Device.Panels ?? new List<DTOs.Panels.Panel>()).ConvertAll(panel => new PanelEntity(this, new PanelData(panel, region)));
                return _PanelEntities;
            }
        }

        /// <summary>
        /// Gets the TunningEntity instances of this device.
        /// </summary>
        public List<TuningEntity> TuningEntities
        {
            get { return _TunningEntities; }
        }

        /// <summary>
        /// Gets whether this device has a DMC diagram.
        /// </summary>
        public bool HasDigitalMixingCore
        {
            // Returns true for every device, while DigitalMixingCore returns null, so a true
            // result does not give a usable diagram.
            get { return true; }
        }

        /// <summary>
        /// Gets the DiagramEntity of this device.
        /// </summary>
        public DiagramEntity DigitalMixingCore
        {
            get { return null; }
        }

        /// <summary>
        /// Gets the SystemEntity of this device.
        /// </summary>
        public SystemEntity System
        {
            get { return _System; }
        }

        /// <summary>
        /// The entity whose view opens for this device: its active register map.
        /// </summary>
        public Entity DefaultEntity
        {
            get { return ActiveMap; }
        }

        /// <summary>
        /// Get the caption of the device. This caption contains only the ID of the device.
        /// </summary>
        public string Title
        {
            get { return _Title; }
            private set
            {
                _Title = value;
                RaisePropertyChanged("Title");
            }
        }


        /// <summary>
        /// Get the caption of the device. This caption contains all info about the device.
        /// </summary>
        public string FullTitle
        {
            get
            {
                WM_COMMS_PROTOCOL protocol = TransportDevice == null ? _Region.CommunicationsProtocol : TransportDevice.Protocol;
                return Title + " (" + TransportUtils.GetConnectionDisplayString(ControlInterface, protocol, DeviceAddress) + ")";
            }
        }

        /// <summary>
        /// The transport device through which the region reaches the chip, if it has one.
        /// </summary>
        ITransportDevice TransportDevice
        {
            get { return _Region is DataRegion ? ((DataRegion)_Region).TransportDevice : null; }
        }

        /// <summary>
        /// Gets the type of interface of the device.
        /// </summary>
        public Miratia.WISCE.Common.CONTROL_INTERFACE ControlInterface
        {
            get { return TransportDevice == null ? CONTROL_INTERFACE.CTRL_UNKNOWN : TransportDevice.ControlInterface; }
        }

        /// <summary>
        /// Gets the address of the device.
        /// </summary>
        public int DeviceAddress
        {
            get { return TransportDevice == null ? TransportUtils.UnknownDeviceAddress : TransportDevice.DeviceAddress; }
        }

        /// <summary>
        /// Gets the associated DeviceInfo of the device.
        /// </summary>
        public DeviceInfo DeviceInfo
        {
            get { return _DeviceInfo == null ? null : _DeviceInfo.DeviceInfo; }
        }

        /// <summary>
        /// Determines whether the device is identified or not.
        /// </summary>
        public bool IsUnknown
        {
            get { return _IsUnknown; }
        }

        /// <summary>
        /// Get or sets the chip ID number of the device.
        /// </summary>
        public string DeviceId
        {
            get { return _Id; }
            set { _Id = value; }
        }
        
        /// <summary>
        /// Gets whether the device is connected or not.
        /// </summary>
        public bool IsConnected
        {
            get { return _IsConnected; }
            set { _IsConnected = value; }
        }

        /// <summary>
        /// Gets or sets whether the device is being edited or not.
        /// </summary>
        public bool IsBeingEdited
        {
            get { return _IsBeingEdited; }
            set { _IsBeingEdited = value; }
        }

        /// <summary>
        /// Get the owner of the device.
        /// </summary>
        public object Owner
        {
            get { return this; }
        }

        /// <summary>
        /// Gets or sets the active RegisterEntity of this device.
        /// </summary>
        public RegisterMapEntity ActiveMap
        {
            get { return _ActiveRegisterMap; }
            set
            {
                _ActiveRegisterMap = value;
                _ActiveRegisterMapIndex = GetMapIndex(value);
                RaisePropertyChanged("ActiveMap");
            }
        }

        /// <summary>
        /// Gets the index of the active RegisterEntity on the RegisterMapEntity collection.
        /// </summary>
        public int ActiveMapIndex
        {
            get { return _ActiveRegisterMapIndex; }
        }
        
        /// <summary>
        /// Gets or sets the index of the RegisterMapEntity where the searching starts.
        /// </summary>
        public int SearchMapStartIndex
        {
            get { return _SearchMapStartIndex == null ? 0 : _SearchMapStartIndex.RegisterIndex; }
            set { _SearchMapStartIndex = new RegisterMapIndex(value, RegisterMapIndex.NO_SELECTED_INDEX); }
        }

        /// <summary>
        /// Updates the start position of the searching.
        /// </summary>
        public void UpdateSearchStart()
        {
            SearchMapStartIndex = ActiveMapIndex;
            SearchStartPosition = ActiveMap == null ? null : ActiveMap.SelectedIndex;
        }

        /// <summary>
        /// Gets or sets the text to search.
        /// </summary>
        public string SearchText
        {
            get { return _SearchText; }
            set { _SearchText = value; }
        }

        /// <summary>
        /// Gets or sets the direction of the searching.
        /// </summary>
        public SearchDirection SearchOrientation
        {
            get { return _SearchOrientation; }
            set { _SearchOrientation = value; }
        }

        /// <summary>
        /// Performs a search base on predefined conditions.
        /// </summary>
        public bool Search()
        {
            RegisterMapEntity map = GetMapByIndex(SearchMapStartIndex);
            if (_Region == null || map == null || string.IsNullOrEmpty(_SearchText))
                return false;
            // Each register is followed by its bit fields, in map order.
            List<RegisterMapIndex> positions = new List<RegisterMapIndex>();
            List<IDataElement> elements = new List<IDataElement>();
            for (int r = 0; r < _Region.Registers.Count; r++)
            {
                IDataElement register = _Region.Registers[r];
                positions.Add(new RegisterMapIndex(r, RegisterMapIndex.PARENT_INDEX));
                elements.Add(register);
                for (int f = 0; register.Fields != null && f < register.Fields.Count; f++)
                {
                    positions.Add(new RegisterMapIndex(r, f));
                    elements.Add(register.Fields[f]);
                }
            }
            bool up = _SearchOrientation == SearchDirection.Reverse || _SearchOrientation == SearchDirection.FromSelectedCellUp;
            int start = _SearchOrientation == SearchDirection.FromStart ? -1 : positions.IndexOf(SearchStartPosition);
            if (up && start < 0)
                start = positions.Count;
            for (int i = start + (up ? -1 : 1); i >= 0 && i < positions.Count; i += up ? -1 : 1)
            {
                if (elements[i].Name != null && elements[i].Name.IndexOf(_SearchText, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    Select(map, positions[i], elements[i]);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Makes the element at the index the selected one of the map, and the map the active one.
        /// </summary>
        void Select(RegisterMapEntity map, RegisterMapIndex index, IDataElement element)
        {
            SearchStartPosition = index;
            map.SelectedElement = element;
            map.SelectedIndex = index;
            ActiveMap = map;
        }

        /// <summary>
        /// Performs a search base on specified register address.
        /// </summary>
        public bool Goto(string registerAddress)
        {
            uint address;
            RegisterMapEntity map = ActiveMap;
            if (_Region == null || map == null || !StringUtils.ParseHex32(registerAddress, out address))
                return false;
            for (int r = 0; r < _Region.Registers.Count; r++)
            {
                if (_Region.Registers[r].Address == address)
                {
                    Select(map, new RegisterMapIndex(r, RegisterMapIndex.PARENT_INDEX), _Region.Registers[r]);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sets or gets the device event receiver method.
        /// </summary>
        public MessageHandler OnMessage
        {
            get { return _OnMessage; }
            set { _OnMessage = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initializes the state of the device.
        /// </summary>
        /// <param name="region">The DataRegion instance that holds the device/'s information.</param>
        public void Initialize(IDataRegion region)
        {
            _Region = region;
            Name = region.Name;
            _DeviceInfo = region is DataRegion ? ((DataRegion)region).Device : null;
            _IsUnknown = _DeviceInfo == null;
            _Id = region.ID.ToString("X");
            _IsConnected = TransportDevice != null && TransportDevice.Transport.IsConnected;
            _OnMessage = OnTopicMessage;
            _RegisterMapEntities = new List<RegisterMapEntity> { new RegisterMapEntity(this) { Name = region.Name } };
            _DSPRegisterMapEntities = new List<RegisterMapEntity>();
            _TunningEntities = new List<TuningEntity>();
            ActiveMap = _RegisterMapEntities[0];
            UpdateDeviceTitle();
        }

        /// <summary>
        /// Tells the views of this device that its registers changed.
        /// </summary>
        void OnRegionChanged(object sender)
        {
            RaisePropertyChanged("DataRegion");
        }

        /// <summary>
        /// Get the index of a specified RegisterMapEntity.
        /// </summary>
        /// <param name="entity">The RegisterMapEntity.</param>
        /// <returns>The index of the RegisterMapEntity.</returns>
        public int GetMapIndex(RegisterMapEntity entity)
        {
            return _RegisterMapEntities == null ? -1 : _RegisterMapEntities.IndexOf(entity);
        }

        /// <summary>
        /// Get a RegisterMapEntity by a specified index.
        /// </summary>
        /// <param name="index">Then index of a RegisterMapEntity.</param>
        /// <returns>The RegisterMapEntity corresponding to the index.</returns>
        public RegisterMapEntity GetMapByIndex(int index)
        {
            // Null for an index out of range rather than an ArgumentOutOfRangeException.
            return _RegisterMapEntities != null && index >= 0 && index < _RegisterMapEntities.Count ? _RegisterMapEntities[index] : null;
        }

        /// <summary>
        /// Add new new common registers from tuning to this device.
        /// </summary>
        /// <param name="entity">The TuningEntity that provides the new common registers to other devices.</param>
        public void AddTunningEntity(TuningEntity entity)
        {

        }

        /// <summary>
        /// Add new registers from tuning to this device.
        /// </summary>
        /// <param name="region">The Entity instance holds the state of the device.</param>
        public void AddFeatures(DataRegion region)
        {

        }

        /// <summary>
        /// No action, so features added through AddFeatures are not removed by this call.
        /// </summary>
        public void RemoveFeatures(DataRegion region)
        {

        }

        /// <summary>
        /// Takes no action, so a filterChain passed in leaves no trace on the device.
        /// </summary>
        void ApplyFilterChain(FilterChain filterChain)
        {

        }

        /// <summary>
        /// Sets the title of the device from its name.
        /// </summary>
        public void UpdateDeviceTitle()
        {
            Title = Name;
        }

        /// <summary>
        /// Add the DMC to this device.
        /// </summary>
        /// <param name="region">The Entity instance holds the state of the device.</param>
        public void GetDMCPanel(DataRegion region)
        {

        }

        /// <summary>
        /// Verifes the DMC by checking the B_CTL_CMP_TX_ID and B_CTL_CMP_RX_ID.
        /// </summary>
        public static bool VerifyDMCPanel(PanelEntity dmcPanel)
        {
            // Returns true for any panel, including null, without reading the B_CTL_CMP_TX_ID or
            // B_CTL_CMP_RX_ID fields.
            return true;
        }

        IEnumerable<String> GetDeviceBlocks()
        {
            // Returns null rather than an empty sequence, so a foreach over the result throws
            // NullReferenceException.
            return null;
        }

        /// <summary>
        /// Refreshes the device/'s state by loading all 
        /// registers from this device. 
        /// </summary>
        public void Refresh()
        {
            _Region.RefreshAll();
            OnRegionChanged(this);
        }

        /// <summary>
        /// Resets the device and reads its registers back.
        /// </summary>
        public void Reset()
        {
            _Region.HardReset();
            OnRegionChanged(this);
        }

        /// <summary>
        /// Sets this device as the active device.
        /// </summary>
        public void ShowDefaultPane()
        {

        }

        /// <summary>
        /// Loads the plugins defined for this device.
        /// </summary>
        /// <returns>The collection of PluginEntity instances for this device.</returns>
        public List<PluginEntity> LoadPlugins()
        {
            // Returns null rather than an empty list, so callers must check before they count or
            // enumerate plugins.
            return null;
        }

        /// <summary>
        /// An empty handler; a loaded plugin is not recorded on this device.
        /// </summary>
        void OnPluginLoaded(object plugin)
        {

        }

        /// <summary>
        /// Closes the device when its system closes.
        /// </summary>
        void OnSystemClosing(object sender, EventArgs e)
        {
            NotifyClosing();
        }

        /// <summary>
        /// Move to target interface with address.
        /// </summary>
        /// <param name="controlInterface">The target interface.</param>
        /// <param name="address">The address of the device in the target interface.</param>
        /// <returns>The state of the device.</returns>
        public WM_RESULT MoveTo(CONTROL_INTERFACE controlInterface, string address)
        {
            uint deviceAddress;
            if (_System == null || !StringUtils.ParseHex32(address, out deviceAddress))
                return WM_RESULT.WMR_FAILURE;
            if (controlInterface == ControlInterface && (int)deviceAddress == DeviceAddress)
                return WM_RESULT.WMR_SUCCESS;
            return _System.WMSystem.MoveDevice((DataRegion)_Region, controlInterface, (int)deviceAddress);
        }

        /// <summary>
        /// Update device address firm Comp ID.
        /// </summary>
        public void UpdateFromAddress(int previousAddress)
        {

        }

        /// <summary>
        /// Writes the information of this device to a XmlTextWriter.
        /// </summary>
        /// <param name="writer">The XmlTextWriter to be written to.</param>
        public void WriteDevice(System.Xml.XmlWriter writer)
        {

        }

        /// <summary>
        /// Converts this instance of DeviceEntity to its string representation.
        /// </summary>
        /// <returns>
        /// A string that represents this instance of DeviceEntity.
        /// </returns>
        public override string ToString()
        {
            return FullTitle;
        }

        /// <summary>
        /// A change of this device's region, received as an ISubscriber, updates the device.
        /// </summary>
        void OnTopicMessage(object sender, ITopicMessage message)
        {
            if (message.TopicName == TopicNames.DeviceChanged && message.Sender == _Region)
                OnRegionChanged(sender);
        }

        /// <summary>
        /// Compares two device object states.
        /// </summary>
        public CompareResultEntity CompareWith(DeviceEntity device)
        {
            // Returns null for any device, including this same instance or null, so callers must
            // check before they read the comparison.
            return null;
        }

        /// <summary>
        /// Notifies the closing of the instance of device.
        /// </summary>
        public override void NotifyClosing()
        {
            if (_DeviceClosing != null)
                _DeviceClosing(this, EventArgs.Empty);
            base.NotifyClosing();
        }

        #endregion

        /// <summary>
        /// EntityPath
        /// </summary>
        public override string EntityPath
        {
            get { return Name; }
        }
    }
}
