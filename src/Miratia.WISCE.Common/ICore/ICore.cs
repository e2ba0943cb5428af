/*
 * Declares the shared contracts for a device's data model and its services. IDataRegion holds
 * IDataElement registers and fields, DSP cores and their memory regions are themselves data
 * regions, and firmware and algorithms are reached from a core. Change records, user preferences,
 * publish/subscribe notification, element watching and DSP memory locking are declared alongside.
 * Several interfaces have a numbered successor that re-declares members with new to return the
 * successor types, so the static type of a reference decides which member a call binds to.
 */
using System;
using System.Collections.Generic;

using Miratia.WISCE.Common;

namespace Miratia.WISCE.Common.ICore
{
    /// <summary>
    /// Explicit values 0 to 6 keep the numbers fixed even if members are reordered;
    /// IUserPreferences keys its standard and current folders by this type.
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    public enum FolderType
    {
        Device = 0, //Register map + reset file
        Plugin = 1, //Plugins (e.g. drivers)
        Firmware = 2, //Firmware
        Algorithm = 3, //Algorithm definitions
        Profile = 4, //Linking stimulus to pages in registers
        Systems = 5, //Systems folder, containing device and algorithm definitions
        Response = 6, //Filter responses
    }

    /// <summary>
    /// Has one member, DefinitionChange, the kind of change IDeviceChange.Operation reports.
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    public enum DeviceChangeOp
    {
        DefinitionChange,
    }


    #region Change event

    /// <summary>
    /// One changed element: the element itself, its new value as a 64-bit word and a protocol;
    /// IRegionChange groups such entries for one region.
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)] public interface IRegionChangeElement
    {
        IDataElement Element { get; }
        UInt64 NewValue { get; }
        WM_COMMS_PROTOCOL Protocol { get; }

    }


    /// <summary>
    /// A change to one region: the operation, the region and the list of changed elements.
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)] public interface IRegionChange
    {
        RegionChangeOp Operation { get; }
        IDataRegion Region { get; }
        IRegionChangeList Elements { get; }

    }

    [Scope(Scope.ScopeExtent.CommonInterfaces)] public interface IDeviceChange
    {
        DeviceChangeOp Operation { get; }
        IDataRegion Region { get; }

    }
    #endregion
    
    #region Core

    /// <summary>
    /// Backed by ulong; STOPPED is 0, so a default-initialised ActivityState reads as STOPPED.
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    public enum ActivityState : ulong
    {
        STARTED = 1,
        STOPPED = 0
    }

    /// <summary>
    /// Count plus an int indexer over IDSPCore; foreach goes through the non-generic IEnumerable,
    /// so items come back typed as object.
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    public interface IDSPCoreCollection : System.Collections.IEnumerable
    {
        int Count { get; }
        IDSPCore this[int index] { get; }
    }

	/// <summary>
	/// The new indexer hides the base one with an IDSPCore3 result; an implementer must provide
	/// both, and which one a call reaches depends on whether the reference is typed as
	/// IDSPCoreCollection or IDSPCoreCollection2.
	/// </summary>
	[Scope(Scope.ScopeExtent.CommonInterfaces)]
	public interface IDSPCoreCollection2 : IDSPCoreCollection
	{
		new IDSPCore3 this[int index] { get; }
	}

    /// <summary>
    /// A DSP core is itself an IDataRegion, so its registers and field access come from the base
    /// contract; on top it exposes firmware loading, its memory regions, run control, a watchdog
    /// and locking.
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    public interface IDSPCore : IDataRegion
    {
        DSPCoreType CoreType { get; }
        WMVersion Revision { get; }
        string Prefix { get; }

        IDSPFirmware LoadedFirmware { get; }
        /// <summary>
        /// Takes a firmware file path and returns an IDSPFirmware; LoadedFirmware has no setter, so
        /// loading goes through this method.
        /// </summary>
        IDSPFirmware LoadFirmware(string firmwareFile);

        /// <summary>
        /// Memory regions can be walked as a collection or fetched one at a time by
        /// DSPMemoryRegionType.
        /// </summary>
        IMemoryRegionCollection MemoryRegions { get; }
        IMemoryRegion GetMemoryRegion(DSPMemoryRegionType regionType);

        /// <summary>
        /// Enables communication to the core.  This will also enable communication 
        /// to any registers or memory regions associated with the core.
        /// </summary>
        /// <returns>A WM_RESULT to indicate if the method was succesful or not.</returns>
        WM_RESULT EnableCoreCommunication();
        //method to check if the core is running
        bool IsCoreRunning();
        /// <summary>
        /// Starts the core to run off its on-chip firmware.  
        /// This will also update the DSPCore object and any objects
        /// associated with that DSPCore, e.g.memory regions, Watchdog, etc.
        /// </summary>
        /// <returns>A WM_RESULT to indicate if the method was succesful or not.</returns>
        WM_RESULT StartCore();
        /// <summary>
        /// Stops the core from running.  
        /// This will also update the DSPCore object and any objects
        /// associated with that DSPCore, e.g.memory regions, Watchdog, etc.
        /// </summary>
        /// <returns>A WM_RESULT to indicate if the method was succesful or not.</returns>
        WM_RESULT StopCore();
        /// <summary>
        /// Like StartCore and StopCore, this call and the debug-clock start and stop each report
        /// through a WM_RESULT.
        /// </summary>
        WM_RESULT DisableDMAChannels();
        //Starts the debug clock
        WM_RESULT StartDebugClock();
        //Stops the debug clock
        WM_RESULT StopDebugClock();


        /// <summary>
        /// Watchdog and Locking are read-only per-core services; IDSPLocking is declared in this
        /// file.
        /// </summary>
        IWatchdog Watchdog { get; }

        IDSPLocking Locking { get; }
    }

    /// <summary>
    /// Adds ResetCoreForDownload to IDSPCore; IDSPCore3 adds nothing further but is the type
    /// IDSPCoreCollection2 hands out.
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    public interface IDSPCore2 : IDSPCore
    {
        WM_RESULT ResetCoreForDownload();
    }

    public interface IDSPCore3 : IDSPCore2
    {
    }

    /// <summary>
    /// Adds no members to IWMStaticList; it is the type of IRegionChange.Elements.
    /// </summary>
    public interface IRegionChangeList : IWMStaticList
    {
    }
    #endregion

    #region Algorithm

    /// <summary>
    /// Count plus an int indexer over IDSPAlgorithm; IDSPFirmware.Algorithms returns one.
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    public interface IDSPAlgorithmCollection : System.Collections.IEnumerable
    {
        int Count { get; }
        IDSPAlgorithm this[int index] { get; }
    }

    /// <summary>
    /// VendorID is a UInt32 that cannot be null, so VendorIDHasValue carries whether it holds a
    /// value; Core gives an IDSPCore, and GetRegion looks up data by memory region type.
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    public interface IDSPAlgorithm
    {
        string Name { get; }
        UInt32 ID { get; }
        UInt32 VendorID { get; }
        bool VendorIDHasValue { get; }
        WMVersion Revision { get; }
        IDSPCore Core { get; }
        IDataRegion GetRegion(DSPMemoryRegionType type);
    }

    /// <summary>
    /// Firmware is itself an IDSPAlgorithm, with name, ID and revision, and also holds a collection
    /// of algorithms.
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    public interface IDSPFirmware : IDSPAlgorithm
    {
        IDSPAlgorithmCollection Algorithms { get; }
    }
    #endregion

    #region Memory regions

    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    public interface IMemoryRegionCollection : System.Collections.IEnumerable
    {
        int Count { get; }
        IMemoryRegion this[int index] { get; }
    }

    /// <summary>
    /// A memory region is a full IDataRegion tagged with its DSPMemoryRegionType, the same key
    /// IDSPCore.GetMemoryRegion takes.
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    public interface IMemoryRegion : IDataRegion
    {
        DSPMemoryRegionType RegionType { get; }
    }
    #endregion


    #region Data support
    /// <summary>
    /// One register or bit field. Values are UInt64, so elements up to 64 bits wide fit in one
    /// value.
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    public interface IDataElement
    {
        UInt32 Address { get; }
        UInt32 TopBit { get; }
        DataElementFlags Flags { get; }
        FieldTypes FieldType { get; }
        DataElementValueCollection Values { get; }
        BitFieldKeys Key { get; }

        /// <summary>
        /// UserValue is the only settable value; DeviceValue, DefaultValue and the IsDirty and
        /// IsDefault flags beside them are read-only.
        /// </summary>
        UInt64 UserValue { get; set; }
        UInt64 DeviceValue { get; }
        UInt64 DefaultValue { get; }

        bool IsDirty { get; }
        bool IsDefault { get; }
        WM_RESULT Status { get; }

        bool Exists { get; }

        /// <summary>
        /// Register, Parent and Region link an element upward to the register, parent element and
        /// region above it.
        /// </summary>
        IDataElement Register { get; }
        IDataElement Parent { get; }
        IDataRegion Region { get; }

        UInt64 Read();
        void Write();
        void Revert();
        void Reset();

        #region Information
        string Name { get; }
        string Description { get; }
        UInt32 Width { get; }
        UInt64 MaxValue { get; }
        IDataElementCollection Fields { get; }
        #endregion

        #region Display
        string DisplayText { get; }
        string FormattedValue { get; }
        string GetFormattedValue(UInt64 value);
        string GetDisplayText(UInt64 value);
        #endregion

        #region Masks
        /// <summary>
        /// Masks are UInt64 to match the value width; the field, readable, writable and special
        /// masks are separate calls.
        /// </summary>
        UInt64 GetFieldMask();
        UInt64 GetReadableMask();
        UInt64 GetWritableMask();
        UInt64 GetSpecialMask();
        #endregion
    }

    /// <summary>
    /// Re-declares Register, Parent, Region and Fields with new to return IDataElement2,
    /// IDataRegion2 and IDataElementCollection2, and adds array membership through IsInArray and
    /// ArrayInformation.
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    public interface IDataElement2 : IDataElement
    {
        bool IsCollapsible { get; }
        bool IsInArray { get; }
        IArrayInfo ArrayInformation { get; }
        
        new IDataElement2 Register { get; }
        new IDataElement2 Parent { get; }
        new IDataRegion2 Region { get; }
        new IDataElementCollection2 Fields { get; }
    }

    /// <summary>
    /// Describes the array an element belongs to: its count, name, first and last elements, and a
    /// collapsible sub-range given both as an AddressRange and as its first and last elements.
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    public interface IArrayInfo
    {
        UInt32 Count { get; }
        string Name { get; }
        UInt32 CollapsibleRegisterCount { get; }
        AddressRange CollapsibleRange { get; }
        IDataElement2 FirstElement { get; }
        IDataElement2 LastElement { get; }
        IDataElement2 FirstCollapsibleElement { get; }
        IDataElement2 LastCollapsibleElement { get; }

    }

    /// <summary>
    /// Count plus an int indexer over IDataElement, enumerable through the non-generic IEnumerable.
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    public interface IDataElementCollection : System.Collections.IEnumerable
    {
        int Count { get; }
        IDataElement this[int index] { get; }

        }

    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    public interface IDataElementCollection2 : IDataElementCollection
    {
        new IDataElement2 this[int index] { get; }

        }

    /// <summary>
    /// Declared without public, so this interface is internal to its assembly, unlike its
    /// neighbours; it indexes DataElementValue items.
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    interface IDataElementValueCollection : System.Collections.IEnumerable
    {
        int Count { get; }
        DataElementValue this[int index] { get; }

        }

    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    public interface IDataRegionCollection : System.Collections.IEnumerable
    {
        int Count { get; }
        IDataRegion this[int index] { get; }

        }

    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    public interface IDataRegionCollection2 : IDataRegionCollection
    {
        new IDataRegion2 this[int index] { get; }

        }

    /// <summary>
    /// Base data-region contract. Elements are reached by name or address through GetElement, by
    /// name through LookupElement and LookupAllElements, or in runs through GetElements.
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    public interface IDataRegion
    {
        string Name { get; }
        int ID { get; }
        int ReportedID { get; }
        int BitWidth { get; }
        /// <summary>
        /// CommunicationsProtocol is the only settable property here; IDataRegion2 adds
        /// GetRegionProtocol as a separate call.
        /// </summary>
        WM_COMMS_PROTOCOL CommunicationsProtocol { get; set; }
        bool Standalone { get; }
        IWMSystem RegionSystem { get; }
        IDataRegion ParentRegion { get; }
        IDataRegion RootRegion { get; }

        IDSPCoreCollection DSPCores { get; }

        /// <summary>
        /// Gets the maximum register address for the region
        /// </summary>
        UInt32 MaxAddress { get; }

        /// <summary>
        /// Gets the invalid address value for the region.
        /// This will always be out of range of the register space.
        /// </summary>
        UInt32 InvalidAddressValue { get; }

        bool HasDefinition { get; }

        IDataElementCollection Registers { get; }

        IDataElement GetElement(string name);
        IDataElement GetElement(UInt32 address);

        IDataElementCollection GetElements(string elementName, int numberOfFields);

        /// <summary>
        /// WriteChanges and RefreshAll act on the whole region at once, apart from the per-element
        /// Write and Read.
        /// </summary>
        void WriteChanges();

        void RefreshAll();

        /// <summary>
        /// Field access moves one UInt64 per field; readFromDevice and writeImmediately choose per
        /// call whether the device is touched.
        /// </summary>
        UInt64[] GetFieldValues(string fieldName, int numberOfFields, bool readFromDevice);
        void SetFieldValues(string fieldName, UInt64[] values, bool writeImmediately);

        /// <summary>
        /// Block access counts in bytes from a start address and moves byte arrays rather than
        /// UInt64 field values.
        /// </summary>
        byte[] GetBlockValues(UInt32 startAddress, UInt32 numberOfBytes, bool readFromDevice);
        void SetBlockValues(UInt32 startAddress, byte[] values, bool writeImmediately);

        /// <summary>
        /// CanReset lets a caller check before calling Reset; SoftReset and HardReset are separate
        /// calls, each returning a WM_RESULT.
        /// </summary>
        bool CanReset();
        WM_RESULT Reset();
        WM_RESULT SoftReset();
        WM_RESULT HardReset();
        IDataElement LookupElement(string name);
        IDataElementCollection LookupAllElements(string name);
        string[] LookupAllNames();
        CompareResultDictionary CompareWith(IDataRegion otherRegion);

        #region FIELD SUPPORT METHODS
        /// <summary>
        /// Same as the name-based GetFieldValues and SetFieldValues, but anchored on an element
        /// already in hand.
        /// </summary>
        UInt64[] GetFieldValues(IDataElement startElement, int numberOfFields, bool readFromDevice);
        void SetFieldValues(IDataElement startElement, UInt64[] values, bool writeImmediately);
        #endregion
        /// <summary>
        /// GetUID is a property despite its name, so it is read without parentheses.
        /// </summary>
        int GetUID { get; }

    }

    /// <summary>
    /// Re-declares navigation and lookup members with new to return IDataRegion2,
    /// IDSPCoreCollection2, IDataElement2 and IDataElementCollection2; an implementer must supply
    /// both the base and the new forms.
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    public interface IDataRegion2 : IDataRegion
    {
        new IDataRegion2 ParentRegion { get; }
        new IDataRegion2 RootRegion { get; }
        new IDSPCoreCollection2 DSPCores { get; }
        new IDataElementCollection2 Registers { get; }

        new IDataElement2 GetElement(string name);
        new IDataElement2 GetElement(UInt32 address);
        new IDataElementCollection2 GetElements(string elementName, int numberOfFields);

        new IDataElement2 LookupElement(string name);
        new IDataElementCollection2 LookupAllElements(string name);

        /// <summary>
        /// GetRegionProtocol and GetRegionDeviceAddress are methods, separate from the settable
        /// CommunicationsProtocol property.
        /// </summary>
        WM_COMMS_PROTOCOL GetRegionProtocol();
        int GetRegionDeviceAddress();

    }

    #endregion

    #region User preferences
    /// <summary>
    /// Application settings: editing behaviour flags, which transports to use and their bus speeds,
    /// folder locations keyed by FolderType, and display options.
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    public interface IUserPreferences
    {
        bool WriteImmediately{ get; set; }
        bool AutoRefresh{ get; set; }
        bool AutoDetectDevices { get; set; }
        /// <summary>
        /// Besides these per-transport bool properties, UseTransport takes a WM_TRANSPORT_TYPE
        /// value.
        /// </summary>
        bool UseUSBTransport { get; set; }
		bool UseFUSBTransport { get; set; }
		bool UseAardvarkTransport { get; set; }
		bool UseDriverTransport { get; set; }
		/// <summary>
		/// Bus speeds are doubles, one per bus for each transport that has them, while the port
		/// close time is a UInt32.
		/// </summary>
		double FUSBSPIBaud { get; set; }
        double FUSBI2CBaud { get; set; }
        UInt32 XMOSPortCloseTime { get; set; }
		double AardvarkSPIBaud { get; set; }
		double AardvarkI2CBaud { get; set; }
		bool AardvarkTargetPower { get; set; }
		bool AardvarkPullupResistors { get; set; }

        string GetRootFolder();


        /// <summary>
        /// Each FolderType has a standard folder, a current folder that SetCurrentFolder changes,
        /// and a list of standard folders; AddFolderLocation registers a further directory and
        /// returns a WM_RESULT.
        /// </summary>
        string GetStandardFolder(FolderType type);
        string GetCurrentFolder(FolderType type);
        void SetCurrentFolder(FolderType type, string currentDirectory);
        string[] GetStandardFolders(FolderType type);

        WM_RESULT AddFolderLocation(FolderType type, string directory);

        void RestoreDefaultFilePaths();

        bool UseTransport(WM_TRANSPORT_TYPE transportType);
		uint ArrayDisplayThreshold { get; set; }
		bool MergeCommands{ get; set; }
    }
    #endregion

    #region NOTIFICATION INTERFACES

    /// <summary>
    /// Percent is an int and cannot be null, so HasMessage and HasProgress say which of Message and
    /// Percent a report carries.
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    public interface IProgressMessage 
    {
        string Message { get; }
        int Percent { get; }

        bool HasMessage { get; }
        bool HasProgress { get; }

    }


    /// <summary>
    /// A subscriber carries its owner, a settable name and the MessageHandler delegate that
    /// receives messages; ISubscriberEx adds a flag for background-thread callbacks.
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    public interface ISubscriber
    {
        object Owner { get; }
        string Name { get; set; }
        MessageHandler OnMessage { get; set; }
    }


	[Scope(Scope.ScopeExtent.CommonInterfaces)]
	public interface ISubscriberEx : ISubscriber
	{
        bool SupportsBackgroundThreadCallbacks { get; set; }

    }

    /// <summary>
    /// IsAffectedBy takes a message as a plain object and returns a bool; instances are passed to
    /// INotificationManager.Subscribe.
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    public interface ITopicFilter
    {
        bool IsAffectedBy(object message);
    }

    /// <summary>
    /// Topic name, message and sender are settable; their types are exposed as Type properties, and
    /// Parameters is a read-only object array.
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    public interface ITopicMessage
    {
        string TopicName { get; set; }
        object Message { get; set; }
        object Sender { get; set; }
        object[] Parameters { get; }

        Type GetSenderType { get; }
        Type GetMessageType { get; }
    }
    #endregion

    #region ELEMENT WATCHER/LISTENER INTERFACES

    /// <summary>
    /// NotifyElementChange receives the sender as a plain object; IElementWatcher registers
    /// listeners against elements.
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    public interface IElementListener
    {
        void NotifyElementChange(object sender);

    }

    /// <summary>
    /// Registers listeners against single elements or runs of elementCount elements; the overloads
    /// add a background-thread flag or polling settings (interval, polling on, notify when
    /// unchanged). RegisterBlock returns a string array, and three per-listener setters change the
    /// polling settings.
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    public interface IElementWatcher
    {
        void Register(IDataElement element, IElementListener listener);
        void Register(IDataElement element, IElementListener listener, bool callbackOnBackgroundThread);
        void Register(IDataElement element, IElementListener listener, int pollInterval, bool polling, bool pollNotifyUnchanged);
        string[] RegisterBlock(IDataElement element, int elementCount, IElementListener listener);
        string[] RegisterBlock(IDataElement element, int elementCount, IElementListener listener, bool callbackOnBackgroundThread);
        string[] RegisterBlock(IDataElement element, int elementCount, IElementListener listener, int pollInterval, bool polling, bool pollNotifyUnchanged);
        bool Unregister(IDataElement element, IElementListener listener);
        bool UnregisterBlock(IDataElement element, int elementCount, IElementListener listener);
        void PollInterval(IElementListener listener, int interval);
        void Polling(IElementListener listener, bool polling);
        void PollNotifyUnchanged(IElementListener listener, bool notify);

        /// <summary>
        /// Notify takes an optional sender listener; NotifyBlock covers a run of elementCount
        /// elements from startElement.
        /// </summary>
        void Notify(IDataElement element);
        void Notify(IElementListener sender, IDataElement element);
        void NotifyBlock(IElementListener sender, IDataElement startElement, int elementCount);
       

    }

    /// <summary>
    /// Topic-based publish/subscribe. Subscribe with no filters binds to the two-argument overload,
    /// since C# prefers the normal form over the params expansion. Publish takes the concrete
    /// TopicMessage class rather than ITopicMessage, and ReportProgress has overloads for a
    /// message, a percent, both, and both with cycles.
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    public interface INotificationManager
    {
        void Subscribe(ISubscriber subscriber, string topicName);
        void Subscribe(ISubscriber subscriber, string topicName, params ITopicFilter[] notificationFilters);
        bool IsSubscribed(ISubscriber subscriber, string topicName);
        void Unsubscribe(ISubscriber subscriber, string topicName);
        void RemoveSubscriber(ISubscriber subscriber);

        void AddTopic(string topicName);
        string[] GetTopicNames();

        void Publish(TopicMessage message);
        void ReportProgress(object sender, string message);
        void ReportProgress(object sender, int percent);
        void ReportProgress(object sender, string message, int percent);
        void ReportProgress(object sender, string message, int percent, int cycles);
    }


    #endregion

    #region DSP locking

    /// <summary>
    /// Identifies which IDSPLocking and which region a violation belongs to.
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    public interface IViolationOccurred
    {
        IDSPLocking DSPLocking { get; }
        string ViolationRegion { get; }
    }

    /// <summary>
    /// Locking by int region index, by bank within a named bank region, and for the MPU as a whole,
    /// plus violation reporting and polling; each lock-status and violation query also has an
    /// overload taking readFromDevice.
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)]
    public interface IDSPLocking
    {
        int NumberOfLocks { get; }
        void LockDefaultRegions();
        WM_RESULT LockRegion(int regionIndex);
        WM_RESULT UnLockRegion(int regionIndex);
        bool GetRegionLockStatus(int regionIndex);
        bool GetRegionLockStatus(int regionIndex, bool readFromDevice);

        /// <summary>
        /// Banks are addressed by bank region name and bank index; GetAvailableBanksMask and
        /// GetBankIndex share an accessIndex argument, and GetBankIndex adds a bit index.
        /// </summary>
        bool SupportsBankLocking();
        string[] GetBankRegions();
        int GetRegionIndex(string bankRegion);
        int GetAvailableBanksCount(string bankRegion);
        UInt64 GetAvailableBanksMask(string bankRegion, int accessIndex);
        int GetBankIndex(string bankRegion, int accessIndex, int accessBitIndex);
        string GetBankName(string bankRegion, int bankIndex);
        bool BankIsLockable(string bankRegion, int bankIndex);

        WM_RESULT LockBank(string bankRegion, int bankIndex);
        WM_RESULT UnLockBank(string bankRegion, int bankIndex);
        bool GetLockStatus(string bankRegion, int bankIndex);
        bool GetLockStatus(string bankRegion, int bankIndex, bool readFromDevice);

        WM_RESULT LockMPU();
        WM_RESULT UnLockMPU();
        bool GetMPULockStatus();
        bool GetMPULockStatus(bool readFromDevice);

        /// <summary>
        /// ViolationOccurred can be narrowed by a memory type string of the kind GetMemoryTypes
        /// lists; ClearViolationStatus comes with or without a region.
        /// </summary>
        string[] GetMemoryTypes();
        bool ViolationOccurred(string region);
        bool ViolationOccurred(string region, bool readFromDevice);
        bool ViolationOccurred(string region, string type);
        bool ViolationOccurred(string region, string type, bool readFromDevice);
        WM_RESULT ClearViolationStatus();
        WM_RESULT ClearViolationStatus(string region);
        UInt64 GetViolationAddress(string region);
        UInt64 GetViolationAddress(string region, bool readFromDevice);
        UInt64 GetViolationSource(string region);
        UInt64 GetViolationSource(string region, bool readFromDevice);
        bool ViolationWasWrite(string region);
        bool ViolationWasWrite(string region, bool readFromDevice);
        /// <summary>
        /// BeginPolling and EndPolling return a WM_RESULT; the polling interval is an int with its
        /// own get and set pair.
        /// </summary>
        WM_RESULT BeginPolling();
        WM_RESULT EndPolling();
        bool IsPolling();
        int GetPollingInterval();
        void SetPollingInterval(int interval);
    }

    #endregion
}
