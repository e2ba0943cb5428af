using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Miratia.WISCE.Common;
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.Entities.Actions;
using Miratia.WISCE.Extensions;
using Miratia.WISCE.Core;
using Miratia.WISCE.Core.TextFiles;
using System.Threading;

namespace Miratia.WISCE.Entities
{
    /// <summary>
    /// The application entity
    /// </summary>
    public class AppEntity : Entity, IDisposable, ISubscriber
    {
        #region Private data

        private static AppEntity _default;
        private IWISCECore core;
        private SystemManager systemManager;
        private UserPreferencesEntity preferences;
        private HistoryEntity history;
        private ClearableObservableCollection<SystemEntity> systems; // System entities ready for presentation
        private List<SystemPluginEntity> systemPlugins; // System control type entities
        private ActionManager actionManager;
        private Miratia.WISCE.Entities.Contracts.IAsyncOperation currentAsyncOperation;
        private bool hasSystems;
        private bool isBusy;
        Entity currentEntity;
        SystemEntity currentSystem;
        string lastTextFile;
        Action<Entity> openAction;
        Action<Entity> showIfOpenAction;
        #endregion

        #region Events
        /// <summary>
        /// Raised when the contents of the Devices collection change 
        /// (a device is added, removed or replaced)
        /// </summary>
        public event NotifyCollectionChangedEventHandler DevicesChanged;

        /// <summary>
        /// Raised when the contents of the Systems collection change 
        /// (a system is added, removed or replaced)
        /// </summary>
        public event NotifyCollectionChangedEventHandler SystemsChanged;

        /// <summary>
        /// Raised when the IsBusy property changes
        /// </summary>
        public event EventHandler IsBusyChanged;
        #endregion

        #region Construction / initialisation

        /// <summary>
        /// Creates the application entity over the core: its system list, preferences and
        /// notifications
        /// </summary>
        public AppEntity(IWISCECore core)
            : base(null)
        {
            this.core = core;
            systemManager = (SystemManager)core.Systems;
            preferences = new UserPreferencesEntity((UserPreferences)core.Preferences);
            history = new HistoryEntity(new CommandHistory());
            systems = new ClearableObservableCollection<SystemEntity>();
            systems.CollectionChanged += Systems_CollectionChanged;
            systemPlugins = new List<SystemPluginEntity>();
            actionManager = new ActionManager(this);

            foreach (WMSystem wmSystem in systemManager.Systems)
                Map(wmSystem);
        }

        /// <summary>
        /// Cleanup: closes the open systems of the default instance
        /// </summary>
        public static void Cleanup()
        {
            if (_default == null)
                return;
            foreach (SystemEntity system in _default.systems)
                if (system.WMSystem.IsConnected)
                    system.WMSystem.Close();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Get the default instance
        /// </summary>
        public static AppEntity Default
        {
            get
            {
                if (_default == null)
                {
                    _default = DefaultNoDetection;
                    _default.DetectSystems(_default.Preferences.AutoDetectDevices);
                }
                return _default;
            }
        }

        /// <summary>
        /// Get an instance that does not call DetectDevices etc. in the constructor
        /// </summary>
        public static AppEntity DefaultNoDetection
        {
            get { return _default ?? (_default = new AppEntity(WISCECore.Data)); }
        }

        /// <summary>
        /// The notification manager of the default instance's core, if there is one yet
        /// </summary>
        internal static INotificationManager Notifications
        {
            get { return _default == null ? null : _default.core.Notifications; }
        }

        /// <summary>
        /// A delegate that Open requests should be passed to
        /// </summary>
        public System.Action<Entity> OpenAction
        {
            get { return openAction; }
            set { openAction = value; }
        }

        /// <summary>
        /// A delegate that ShowIfOpen requests should be passed to
        /// </summary>
        public System.Action<Entity> ShowIfOpenAction
        {
            get { return showIfOpenAction; }
            set { showIfOpenAction = value; }
        }

        /// <summary>
        /// The object that manages the actions supported by the application
        /// </summary>
        public ActionManager Actions { get { return actionManager; } }

        /// <summary>
        /// The list of systems detected by the application
        /// </summary>
        public ObservableCollection<SystemEntity> Systems { get { return systems; } }

        /// <summary>
        /// A list of the system plugins that may be used to connect to/control 
        /// systems that we have a definition for (either from .wmdx files or 
        /// from the server).
        /// </summary>
        public List<SystemPluginEntity> SystemPlugins { get { return systemPlugins; } }

        /// <summary>
        /// Has at least one system been detected
        /// </summary>
        public bool HasSystems
        {
            get
            {
                return hasSystems;
            }
            protected set
            {
                hasSystems = value;
            }
        }

        /// <summary>
        /// The currently selected entity
        /// </summary>
        public Entity CurrentEntity
        {
            get { return currentEntity; }
            set
            {
                // Set the new value
                currentEntity = value;

                // Update the current system
                Entity ce = currentEntity;
                // The walk goes all the way to the root and keeps assigning, so the topmost
                // SystemEntity among the ancestors wins. If there is none, CurrentSystem keeps its
                // old value.
                while (ce != null)
                {
                    if (ce is SystemEntity)
                    {
                        CurrentSystem = ce as SystemEntity;
                        // A picked device becomes its system's selected device.
                        if (currentEntity is DeviceEntity)
                            CurrentSystem.SelectedDevice = (DeviceEntity)currentEntity;
                    }

                    ce = ce.Parent;
                }

                // Changed() is raised after CurrentSystem has been updated, so listeners see both
                // values together.
                Changed();
            }
        }

        public SystemEntity CurrentSystem { get { return currentSystem; } protected set { currentSystem = value; } }

        /// <summary>
        /// The currently selected device
        /// </summary>
        public DeviceEntity CurrentDevice
        {
            get
            {
                DeviceEntity d = CurrentEntity as DeviceEntity;
                // A selected device is returned first; otherwise the current system's active
                // device is returned, or null when there is no current system.
                return d == null ? (CurrentSystem == null ? null : CurrentSystem.activeDevice) : d;
            }
        }

        /// <summary>
        /// Gets or sets the current async operation.  The current async 
        /// operation will be the one responsible for providing information 
        /// that should appear in the status bar, etc.
        /// </summary>
        public Miratia.WISCE.Entities.Contracts.IAsyncOperation CurrentAsyncOperation
        {
            get
            {
                return currentAsyncOperation;
            }
            set
            {
                currentAsyncOperation = value;
            }
        }

        /// <summary>
        /// Gets a reference to the user preferences entity
        /// </summary>
        public UserPreferencesEntity Preferences
        {
            get
            {
                return preferences;
            }
        }

        /// <summary>
        /// Gets a reference to the history entity
        /// </summary>
        public HistoryEntity History
        {
            get
            {
                return history;
            }
        }

        /// <summary>
        /// Gets whether the app is busy or not
        /// </summary>
        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                isBusy = value;
                // The event is raised on every set, even when the value does not change.
                OnIsBusyChanged(EventArgs.Empty);
            }
        }

        object ISubscriber.Owner
        {
            get { return this; }
        }


        public MessageHandler OnMessage { get; set; }

        public int DeviceCount { get; set; }

        public string LastTextFile { get { return lastTextFile; } set { lastTextFile = value; } }

        #endregion

        #region Methods

        public SystemEntity CreateStandaloneSystem(string name, string address = null)
        {
            return Map(systemManager.CreateStandaloneSystem(name, address), true);
        }

        public SystemEntity CreateTCPIPSystem(string settingsString)
        {
            WISCEBridgeParameters wisceBridgeParams = new WISCEBridgeParameters(settingsString);
            return CreateTCPIPSystem(wisceBridgeParams);
        }

        public SystemEntity CreateTCPIPSystem(WISCEBridgeParameters wisceBridgeParams)
        {
            SystemEntity newSystem = null;

            // Only one remote system backed by the "TCP/IP Connection" plugin is kept; a later
            // call reuses that entity and renames it rather than adding a second one.
            RemoteSystemEntity remoteSystemEntity = Systems.FirstOrDefault(sys => sys is RemoteSystemEntity && ((RemoteSystemEntity)sys).availableSystemPlugins.Any(p => p.Name == "TCP/IP Connection")) as RemoteSystemEntity;

            if (remoteSystemEntity == null)
            {
                WMSystem newWMSystem = systemManager.CreateTCPIPSystem(wisceBridgeParams);
                if (newWMSystem != null)
                {
                    // Create a new entity, initialised with the given WMSystem object
                    newSystem = new RemoteSystemEntity(newWMSystem);

                    // Add the control interface type to the system entity
                    newSystem.availableSystemPlugins.Add(SystemPluginEntity.Default.First(s => s.Name == "TCP/IP Connection"));

                    // The entity is added before SystemsChanged is raised, so handlers see it
                    // already in Systems.
                    systems.Add(newSystem);

                    // Raise the event
                    if (newSystem != null)
                    {
                        if (SystemsChanged != null)
                            SystemsChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, newSystem));
                    }

                    HasSystems = true;
                }
            }
            else
            {
                newSystem = remoteSystemEntity;
                // When the entity is reused, its name is overwritten by the new parameters, so the
                // last call decides the name shown.
                newSystem.WMSystem.Name = wisceBridgeParams.systemName;
            }

            // The connection is built and saved on both paths, so each call replaces the stored
            // client connection even when the system entity already existed.
            var connection = new Miratia.WISCE.Common.ServerReference.WISCEServerConnange()
            {
                IPAddress = wisceBridgeParams.localIpAddr.ToString(),
                Port = wisceBridgeParams.Port,
                Server = wisceBridgeParams.Host,
                UseRsa = wisceBridgeParams.encryptionEnabled,
            };

            // Persist the IP address etc.
            Miratia.WISCE.Common.ServerReference.ClientConnection.Connection = connection;
            // The connection is assigned to ClientConnection and saved, so it is used now and
            // again on the next start.
            Miratia.WISCE.Common.ServerReference.ClientConnection.SaveConnection(connection);
            
            // Create the control interface
            MVVM.Services.ControlInterface ctrlIf = new MVVM.Services.ControlInterface() { Connection = connection };
            // newSystem is null here if the core could not create the system, so this line
            // throws in that case.
            newSystem.WMSystem.CtrlIF = ctrlIf;

            return newSystem;
        }

        /// <summary>
        /// Loads a .wmsx file that has been saved to isolated storage or a .wmsr file, and returns a SystemEntity encapsulating it.  
        /// </summary>
        /// <param name="fileName">The name of the file to load</param>
        /// <returns></returns>
        public SystemEntity LoadSystem(string fileName)
        {
            SystemEntity newSystem = null;

            // Create the system object first (this involves reading the file and doing various stuff with regard to 
            // loading plugins and interpreters, etc.). This might fail if there is a problem with the file.
            WMSystem newWMSystem = systemManager.LoadSystem(fileName) == WM_RESULT.WMR_SUCCESS ? systemManager.Systems.LastOrDefault(system => system.SystemFile == fileName) : null;

            // A null WMSystem gives a null result, and nothing is added to Systems.
            if (newWMSystem != null)
            {
                // If we were able to create a valid system, the create the wrapper object
                newSystem = Map(newWMSystem);
                newSystem.LastFileName = fileName;
            }

            return newSystem;
        }

        /// <summary>
        /// Saves the system to a system file, which becomes the file it was last saved to.
        /// </summary>
        public WM_RESULT SaveSystem(SystemEntity system, string fileName)
        {
            WM_RESULT result = systemManager.SaveSystem(system.WMSystem, fileName);
            if (result == WM_RESULT.WMR_SUCCESS)
                system.LastFileName = fileName;
            return result;
        }

        SystemEntity Map(IWMSystem wmSystem, bool remote = false)
        {
            if (wmSystem == null)
                return null;

            lock (systems)
            {
                SystemEntity systemEntity = systems.FirstOrDefault(entity => entity.WMSystem == wmSystem);
                if (systemEntity == null)
                {
                    systemEntity = remote ? (SystemEntity)new RemoteSystemEntity((WMSystem)wmSystem) : new LocalSystemEntity((WMSystem)wmSystem);
                    systems.Add(systemEntity);
                    HasSystems = true;
                }
                if (systemEntity.SelectedDevice == null && ((WMSystem)wmSystem).Devices.Count > 0)
                    systemEntity.SelectedDevice = DeviceEntity.Create(systemEntity, ((WMSystem)wmSystem).Devices[0]);
                return systemEntity;
            }
        }


        /// <summary>
        /// Add a system plugin.  If the system does not exist, we will create it.
        /// </summary>
        public SystemPluginEntity AddSystemPlugin(LoadedPlugin loadedPlugin)
        {
            // Return value
            SystemPluginEntity systemPluginEntity = null;

            // Lock this block - we don't want multiple callers making modifications to the "Systems" collection at the same time.
            lock (Systems)
            {
                // Now get / create the system.

                if (loadedPlugin.Connection != null && loadedPlugin.Connection.RegionSystem != null)
                {
                    WMSystem wmSystem = loadedPlugin.Connection.RegionSystem;

                    // Systems are matched by their WMSystem reference, so several plugins on one
                    // connected system share one entity.
                    SystemEntity systemEntity = Systems.FirstOrDefault(entity => entity.WMSystem == wmSystem);
                    if (systemEntity == null)
                    {
                        // A system first seen through a plugin connection is always wrapped as a
                        // BluetoothSystemEntity.
                        systemEntity = new BluetoothSystemEntity(wmSystem);
                        Systems.Add(systemEntity);
                        // SystemsChanged.Send is called with no null check on the event.
                        SystemsChanged.Send(this, NotifyCollectionChangedAction.Add, systemEntity);
                    }

                    // Create the control interface type and add to our collection
                    systemPluginEntity = new SystemPluginEntity(systemEntity, loadedPlugin);

                    // Plugins are matched by Name, so a second plugin with the same name is not
                    // added, but the new SystemPluginEntity is still returned to the caller.
                    bool alreadyAdded = systemEntity.availableSystemPlugins.Any(el => el.Name == loadedPlugin.Name);

                    if (!alreadyAdded)
                        systemEntity.availableSystemPlugins.Add(systemPluginEntity);
                }
            }

            // Returns null when the plugin has no connection or no system.
            return systemPluginEntity;
        }

		/// <summary>
		/// Performs automatic detection of systems, by asking the core's system manager 
		/// to detect systems via the use of system plugins.
		/// </summary>
		/// <param name="detectDevices">If true, the core's DetectSystems method will not only detect 
        /// systems, but any devices that might be attached to the system (for example, if a standard
        /// fingerprint is attached to a HCI, and the OnSystemDetected System Plugin Task returns 
        /// one or more devices).  If false, the core's DetectSystems method will only query system 
        /// plugins that have defined OnSystemDetected tasks.
        /// </param>
        public void DetectSystems(bool detectDevices)
        {
            // Detection runs on a thread pool thread; this method returns at once.
            ThreadPool.QueueUserWorkItem(new WaitCallback(DetectSystemsWorker), detectDevices);
        }

        void DetectSystemsWorker(object obj)
        {
            // Blocking call
            systemManager.DetectSystems(false, (bool)obj);

            foreach (WMSystem wmSystem in systemManager.Systems.ToList())
                Map(wmSystem);
            if (CurrentSystem == null)
                CurrentSystem = Map(systemManager.CurrentSystem);
        }

        /// <summary>
        /// Remove the current system - calls Destroy() on the system itself.
        /// </summary>
        public void RemoveCurrentSystem()
        {
            // When the application node itself is selected, every system is cleared and a Reset is
            // raised; otherwise the current system leaves Systems and the core, which destroys it.
            if (CurrentEntity is AppEntity)
            {
                Systems.Clear();

                if (SystemsChanged != null)
                    SystemsChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));

                Changed();
                
                // Setting CurrentEntity to null does not reset CurrentSystem, so it is cleared
                // separately.
                CurrentEntity = null;
                CurrentSystem = null;
            }
            else
            {
                if (CurrentSystem != null)
                {
                    Systems.Remove(CurrentSystem);
                    systemManager.RemoveSystem(CurrentSystem.WMSystem);
                }
                CurrentEntity = null;
                CurrentSystem = null;
            }
        }

        public void PersistSystemsInRegistry()
        {
            Settings settings = new Settings();

            foreach (SystemEntity sysEntity in systems)
            {
                // Only non-local systems are saved; LocalSystemEntity systems are not written to
                // the settings list.
                if (!(sysEntity is LocalSystemEntity))
                {
                    settings.AddList(sysEntity.WMSystem.ToString());
                }
            }

            // Save is called even when the list is empty, so an empty list is written when there
            // are no remote systems.
            settings.Save();
        }

        public void LoadSystemsFromRegistry()
        {
            Settings settings = Settings.Load();
            if (settings != null)
            {
                // The local name hides the systems field inside this method.
                string[] systems = settings.GetList();

                foreach (string system in systems)
                {
                    Settings sysSettings = new Settings(system);

                    // When ConnectionType is missing it defaults to 2. Each entry is handled as
                    // Standalone or TCP/IP.
                    if (sysSettings.Get("ConnectionType", 2) == (int)WMSystemConnectionType.Standalone)
                    {
                        CreateStandaloneSystem(sysSettings.Get("Name"), sysSettings.Address);
                    }
                    else
                    {
                        CreateTCPIPSystem(system);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the entity, even if it is already open in another window
        /// </summary>
        /// <param name="entityToShow">The entity to display</param>
        public void ShowPane(Entity entityToShow)
        {
            // Does nothing when no OpenAction has been set.
            if (OpenAction != null)
                OpenAction(entityToShow);
        }

        void ShowPaneCallback(object obj)
        {
        }

        /// <summary>
        /// Shows the entity if it is already open in another window
        /// </summary>
        /// <param name="entityToShow">The entity to display</param>
        public void ShowIfOpen(Entity entityToShow)
        {
            // Does nothing when no ShowIfOpenAction has been set.
            if (showIfOpenAction != null)
                showIfOpenAction(entityToShow);
        }
        
        void ShowIfOpenCallback(object obj)
        {
        }
        #endregion

        #region Private methods

        void OnTopicMessage(object sender, ITopicMessage message)
        {
            switch (message.Message)
            {
                case CONTROL_INTERFACE.DETECT:
                    // Assumes Parameters holds at least one item; a first item of another type
                    // gives null and is ignored.
                    SystemPluginEntity systemPlugin = message.Parameters[0] as SystemPluginEntity;

                    // Turn the loaded plugin into a control interface type,
                    // and add it to the relevant system (creating a system
                    // if necessary).
                    if (systemPlugin != null)
                    {
                        // Lock this block - we don't want multiple callers making modifications to the "Systems" collection at the same time.
                        lock (Systems)
                        {
                            // First we make sure it's not a duplicate
                            bool exists = Systems.Any(sys => sys.availableSystemPlugins.Any(cit => cit.Equals(systemPlugin)));
                        }
                    }

                    break;
            }
        }

        protected virtual void OnIsBusyChanged(EventArgs e)
        {
            if (IsBusyChanged != null)
                IsBusyChanged(this, e);
        }

        protected virtual void OnDeviceDefinitionLoaded(LibraryDevice coreDevice)
        {
        }

        /// <summary>
        /// Respond to the 'systems collection changed' event, by raising our own version of the event
        /// </summary>
        protected virtual void Systems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
                foreach (SystemEntity system in e.NewItems)
                    system.PropertyChanged += System_PropertyChanged;

            // The collection's own sender is passed through, whereas Devices_CollectionChanged
            // passes this.
            if (SystemsChanged != null)
                SystemsChanged(sender, e);
        }

        /// <summary>
        /// A system tells of a change to its devices as "DevicesUpdate": it gets its first device
        /// selected if it has none, and the change is raised as our DevicesChanged
        /// </summary>
        void System_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "DevicesUpdate")
            {
                Map(((SystemEntity)sender).WMSystem);
                Devices_CollectionChanged(sender, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        void Devices_CollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            if (DevicesChanged != null)
                DevicesChanged(this, args);
        }
        #endregion

        #region Finalization

        /// <summary>
        /// Disposes of the managed objects this class references
        /// </summary>
        public void Dispose()
        {
            if (systems != null)
            {
                systems.Dispose();
                // Dispose is called before the handler is unhooked, and the field is set to null
                // afterwards, so Systems returns null after Dispose.
                systems.CollectionChanged -= Systems_CollectionChanged;
                systems = null;
            }
        }
        #endregion
    }
}
