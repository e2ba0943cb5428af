/*
 * Keeps the set of systems reached through a transport manager and remembers which one is current.
 * The constructor stores the transport manager and runs InitialiseSystems, which asks it to find
 * transports, starts the system list and adds a wizard system built on its own transport. It then probes
 * every loaded transport by opening and closing it while the _detecting flag is raised.
 * CurrentSystem is a plain holder that callers set and read, and the licence check in the static
 * constructor runs before any of this, the first time the type is touched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

using Miratia.WISCE.Common;
using Miratia.WISCE.Common.Transports;
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.DTOs;
using Miratia.WISCE.Core.TextFiles;
using Miratia.WISCE.Plugins;
using System.ComponentModel;

namespace Miratia.WISCE.Core
{
    /// <summary>
    /// The provider named here is the one that LicenseManager.Validate consults in the static
    /// constructor at the end of the class.
    /// </summary>
    [LicenseProvider(typeof(LicenceProviders.WISCELicenceProvider))]
    public class SystemManager : WMStaticList<WMSystem>, IWMSystemList
    {
        /// <summary>
        /// Set once by the constructor, which does not check it for null; InitialiseSystems uses it
        /// both to discover transports and to enumerate them, so a null here fails there with a
        /// NullReferenceException.
        /// </summary>
        private ITransportManager _transportManager;
        /// <summary>
        /// The base list of WMStaticList, set by InitialiseSystems, which the constructor runs.
        /// </summary>
        private List<WMSystem> _systems;
        /// <summary>
        /// Raised just before the probe loop in InitialiseSystems and lowered right after it; at
        /// every other time it is false.
        /// </summary>
        private Boolean _detecting = false;
        /// <summary>
        /// Backing field for CurrentSystem; it holds whatever was last assigned, null included, and
        /// is never checked against the system list.
        /// </summary>
        private IWMSystem _targetedSystem;
        /// <summary>
        /// Nullable, and it starts as null.
        /// </summary>
        private TextFiles.CmdFlag? _activeFlagOption = null;

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SystemManager(ITransportManager transportManager)
        {
            this._transportManager = transportManager;
            InitialiseSystems();
        }

        /// <summary>
        /// Returns the field itself, not a copy, so any change made through the returned list
        /// changes the manager's own list.
        /// </summary>
        public virtual List<WMSystem> Systems
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _systems;
            }
        }

        /// <summary>
        /// Plain get and set with no validation and no change notification; the setter also accepts
        /// a system that is not in Systems.
        /// </summary>
        public virtual IWMSystem CurrentSystem
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this._targetedSystem;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this._targetedSystem = value;
            }
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DetectSystems(Boolean loadNotConnected, Boolean detectDevices)
        {
            foreach (ITransport transport in this._transportManager.LoadedTransports)
            {
                WMSystem system = FindSystem(transport);
                if (system == null)
                {
                    if (!loadNotConnected && !transport.CanConnect && !transport.IsConnected)
                        continue;
                    system = new WMSystem(transport);
                    system.Name = transport.Name;
                    system.SystemType = (transport.TransportType == WM_TRANSPORT_TYPE.WM_PORT_TCPIP) ? SystemType.WISCEBridge : SystemType.Simulated;
                    this._systems.Add(system);
                }
                if (detectDevices)
                    system.DetectDevices();
            }
            if (CurrentSystem == null)
                SelectStartupSystem();
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void DetectSystems()
        {
            DetectSystems(false, true);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SelectStartupSystem()
        {
            // The first system with devices, else the first real system, else the wizard system
            CurrentSystem = this._systems.FirstOrDefault(system => system.Devices.Count > 0) ??
                            this._systems.FirstOrDefault(system => system.Name != Transport.WIZARD_PROTOCOL) ??
                            this._systems.FirstOrDefault();
        }


        #region IWMSystemList Members

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WMSystem FindSystem(String systemName)
        {
            return this._systems.Find(system => system.Name == systemName);
        }

        /// <summary>
        /// Explicit interface implementations like this one give callers that hold an IWMSystemList
        /// an IWMSystem result. Callers that hold a SystemManager get the public overload typed as
        /// WMSystem with the same parameters.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        Miratia.WISCE.Common.ICore.IWMSystem IWMSystemList.FindSystem(String systemName)
        {
            return FindSystem(systemName);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WMSystem FindSystem(WM_TRANSPORT_TYPE transportType, String address)
        {
            return this._systems.Find(system => system.TransportType == transportType && system.Transport.DeviceAddress == address);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        Miratia.WISCE.Common.ICore.IWMSystem IWMSystemList.FindSystem(WM_TRANSPORT_TYPE transportType, String address)
        {
            return FindSystem(transportType, address);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WMSystem FindSystem(WM_TRANSPORT_TYPE transportType)
        {
            return this._systems.Find(system => system.TransportType == transportType);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        Miratia.WISCE.Common.ICore.IWMSystem IWMSystemList.FindSystem(WM_TRANSPORT_TYPE transportType)
        {
            return FindSystem(transportType);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WMSystem FindSystem(ITransport transport)
        {
            return this._systems.Find(system => system.Transport == transport);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<WMSystem> FindSystems(WM_TRANSPORT_TYPE transportType)
        {
            return this._systems.FindAll(system => system.TransportType == transportType);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IWMSystem ConnectToSystem(SystemType typeOfSystem, String name, String address)
        {
            WMSystem system = FindSystem(name) ??
                ((typeOfSystem == SystemType.WISCEBridge) ? CreateTCPIPSystem(address) : CreateStandaloneSystem(name, address));
            if (system != null)
            {
                system.Name = name;
                system.Connect();
            }
            return system;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WMSystem CreateStandaloneSystem(String name, String address)
        {
            WMSystem system = new WMSystem(WM_TRANSPORT_TYPE.WM_PORT_STANDALONE, CONTROL_INTERFACE.CTRL_UNKNOWN, address);
            system.Name = name;
            system.SystemType = SystemType.Simulated;
            this._systems.Add(system);
            return system;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WMSystem CreateTCPIPSystem(WISCEBridgeParameters wisceBridgeParams)
        {
            WMSystem system;
            try
            {
                system = new WMSystem(wisceBridgeParams);
            }
            catch (Exception e)
            {
                // No bridge at that address: no system
                Logging.Log("Cannot connect to WISCE Bridge " + wisceBridgeParams.Host + ": " + e.Message + "\n");
                return null;
            }
            system.Name = String.IsNullOrEmpty(wisceBridgeParams.systemName) ? wisceBridgeParams.Host : wisceBridgeParams.systemName;
            system.SystemType = SystemType.WISCEBridge;
            this._systems.Add(system);
            return system;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WMSystem CreateTCPIPSystem(String settingsString)
        {
            return CreateTCPIPSystem(new WISCEBridgeParameters(settingsString));
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RemoveSystem(WMSystem system)
        {
            this._systems.Remove(system);
            if (CurrentSystem == system)
                CurrentSystem = null;
            system.Dispose();
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UnloadPlugin(String pluginFullName)
        {
            this._systems.ForEach(system => system.UnloadPlugin(pluginFullName));
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ClearAllSystems()
        {
            this._systems.ForEach(system => system.Dispose());
            this._systems.Clear();
            CurrentSystem = null;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void PrintDebug()
        {
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Miratia.WM_RESULT LoadSystem(string fileName)
        {
            try
            {
                using (XmlReader reader = XmlReader.Create(fileName, new XmlReaderSettings { IgnoreWhitespace = true, IgnoreComments = true }))
                {
                    reader.MoveToContent();
                    // The settings string: [address]?ConnectionType=[1 standalone, 2 TCP/IP]&Name=[name]
                    string[] settings = (reader.GetAttribute("Settings") ?? String.Empty).Split(new[] { '?' }, 2);
                    bool tcpip = settings.Length > 1 && settings[1].Split('&').Contains("ConnectionType=2");
                    WMSystem system = tcpip ? new WMSystem(new WISCEBridgeParameters(settings[0])) :
                        new WMSystem(WM_TRANSPORT_TYPE.WM_PORT_STANDALONE, CONTROL_INTERFACE.CTRL_UNKNOWN, settings[0]);
                    system.Name = reader.GetAttribute("Name");
                    system.SystemType = tcpip ? SystemType.WISCEBridge : SystemType.Simulated;
                    ReadSystem(reader, system);
                    system.SystemFile = fileName;
                    this._systems.Add(system);
                }
                return Miratia.WM_RESULT.WMR_SUCCESS;
            }
            catch (Exception e)
            {
                Logging.Log("Cannot load system " + fileName + ": " + e.Message + "\n");
                return Miratia.WM_RESULT.WMR_FAILURE;
            }
        }

        /// <summary>
        /// Saves the system (its settings string and its devices) to a system file, which becomes its SystemFile.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Miratia.WM_RESULT SaveSystem(WMSystem system, string fileName)
        {
            try
            {
                using (XmlWriter writer = XmlWriter.Create(fileName, new XmlWriterSettings { Indent = true }))
                {
                    writer.WriteStartElement("System");
                    writer.WriteAttributeString("Name", system.Name);
                    writer.WriteAttributeString("Settings", system.ToString());
                    foreach (DataRegion device in system.Devices.Where(region => region.TransportDevice != null && region.Device != null))
                    {
                        writer.WriteStartElement("Device");
                        writer.WriteAttributeString("ControlInterface", device.TransportDevice.ControlInterface.ToString());
                        writer.WriteAttributeString("Address", device.TransportDevice.DeviceAddress.ToString());
                        writer.WriteAttributeString("File", device.Device.FileName);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                system.SystemFile = fileName;
                return Miratia.WM_RESULT.WMR_SUCCESS;
            }
            catch (Exception e)
            {
                Logging.Log("Cannot save system " + fileName + ": " + e.Message + "\n");
                return Miratia.WM_RESULT.WMR_FAILURE;
            }
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Boolean IsAlreadyLoaded(string systemFile)
        {
            return this._systems.Exists(system => system.SystemFile == systemFile);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void HandleCallback(Object state)
        {
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadSystem(XmlReader reader, WMSystem system)
        {
            if (reader.IsEmptyElement)
                return;
            reader.ReadStartElement("System");
            while (reader.MoveToContent() == XmlNodeType.Element && reader.Name == "Device")
            {
                CONTROL_INTERFACE controlInterface = (CONTROL_INTERFACE)Enum.Parse(typeof(CONTROL_INTERFACE), reader.GetAttribute("ControlInterface"));
                int address = Int32.Parse(reader.GetAttribute("Address"));
                if (system.CheckDeviceAt(controlInterface, address) == null)
                    system.AddDeviceAt(controlInterface, address, reader.GetAttribute("File"));
                reader.Skip();
            }
        }

        #endregion

        #region IWMSystemList Members

        /// <summary>
        /// Implemented explicitly, so this indexer is reachable only through an IWMSystemList
        /// reference.
        /// </summary>
        IWMSystem IWMSystemList.this[int index]
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this._systems[index]; }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// HandleProcessCorruptedStateExceptions lets catch blocks in this method receive
        /// corrupted-state exceptions such as access violations, which .NET Framework 4 otherwise
        /// does not pass to managed handlers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.ExceptionServices.
         HandleProcessCorruptedStateExceptions]
        protected override void Dispose(Boolean disposing) {
            if (disposing)
                ClearAllSystems();
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// The steps run in a fixed order: FindTransports is called before LoadedTransports is
        /// read, and the list is rebuilt before the wizard system is added.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitialiseSystems()
        {
            this._transportManager.FindTransports();
            this._systems = this.BaseList;

            // Add the wizard system
            WMSystem wizardSystem = new WMSystem(new WizardTransport());
            wizardSystem.SystemType = SystemType.WISCE; // So that the Wizard System is displayed amongst the normal systems
            // The name comes from the Transport.WIZARD_PROTOCOL constant rather than a literal, so
            // it stays in step with that constant.
            wizardSystem.Name = Transport.WIZARD_PROTOCOL;
            // The wizard system is added to the base list before any transport is probed, so it is
            // in place even if every probe fails.
            this._systems.Add(wizardSystem);

            this._detecting = true;
            // Each loaded transport is opened and then closed at once; this loop keeps no
            // transport open and creates no system.
            foreach (ITransport transport in this._transportManager.LoadedTransports)
            {
                try
                {
                    // If Open throws, Close is not called for that transport; if Close throws
                    // after Open has succeeded, the transport is left in whatever state Close left
                    // it.
                    transport.Open();
                    transport.Close();
                }
                catch
                {
                    // Any exception from Open or Close is swallowed and the loop moves on to the
                    // next transport, so one failing transport does not stop the rest from being
                    // probed.
                    continue;
                }
            }

            // Reached only after every transport has been tried, because the catch above keeps an
            // Open or Close failure from leaving the loop early.
            this._detecting = false;

        }

        /// <summary>
        /// Runs once, before the first instance is created or any static member is used.
        /// LicenseManager.Validate throws LicenseException when the provider grants no licence;
        /// thrown from here, it surfaces as TypeInitializationException, and the type stays
        /// unusable for the rest of the application domain.
        /// </summary>
        static SystemManager()
        {
            LicenseManager.Validate(typeof(SystemManager));
        }
    }
}
