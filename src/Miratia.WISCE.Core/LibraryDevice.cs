/*
 * Wraps a device's description and an optional device handle, and loads the device's data-region
 * definition when the description names a GDF file instead of a DLL. Initialise checks the
 * licence, stores both inputs and clears RegionDef. It then reads the GDF XML from the install
 * directory and deserializes its DataRegionDefinition element into RegionDef. The load, unload and
 * dispose methods do no work.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Miratia.WISCE.Plugins;
using System.Xml;
using System.Xml.Serialization;
using Miratia.WISCE.Common;
using Miratia.WISCE.DTOs;
using Miratia.WISCE.Licence;
using LicenseManager = System.ComponentModel.LicenseManager;

namespace Miratia.WISCE.Core
{
    /// <summary>
    /// LicenseManager.Validate uses this provider for the type and throws if no valid licence is
    /// granted.
    /// </summary>
    [LicenseProvider(typeof(AssemblyLicenseProvider))]
    public class LibraryDevice : IDisposable
    {
        #region Private Members

        private WMDeviceInfo m_informationLibrary = null;
        private WMDevice m_hardwareLibrary = null;
        private DataRegionDef m_regionData = null;
        #endregion

        #region Constructors

        /// <summary>
        /// Runs once per type before first use, so even a failed construction is licence-checked.
        /// </summary>
        static LibraryDevice()
        {
            LicenseManager.Validate(typeof(LibraryDevice));
        }

        public LibraryDevice(WMDeviceInfo info, WMDevice device)
		{
            Initialise(info, device);
        }

        public LibraryDevice(WMDeviceInfo info)
        {
            Initialise(info, null);
        }
        
        #endregion

        #region Public Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialise(WMDeviceInfo info, WMDevice device)
        {
            #region Licensing

            // GetType() checks the runtime type, so a subclass is validated under its own licence.
            LicenseManager.Validate(GetType());

            #endregion

            // Stays null for a DLL, which leaves RegionDef null.
            string configFile = null;

            Info = info;
            Device = device;
            RegionDef = null;

            // Info and Device are already stored when this throws.
            if (string.IsNullOrEmpty(info.DLLFilename))
            {
                throw new PluginException("No DLL or GDF specified for this device");
            }
            else
            {
                // Case-insensitive substring test: "Codec.DLL" loads nothing, while "codec.gdf"
                // gives InstallDir + "\codec.gdf".
                if (info.DLLFilename.ToLower().Contains(".dll"))
                {
                    // do nothing
                }
                else
                {
                    configFile = info.InstallDir + @"\" + info.DLLFilename;
                }
            }
            if (configFile != null)
            {
                // GDF file is the configuration file - now load the region list from the device

                const string namespaceName = "http://www.wolfsoft.com/WIS-CE";

                XmlDocument doc = new XmlDocument();
                // No resolver means external resources referenced by the file are not fetched.
                doc.XmlResolver = null;
                doc.Load(configFile);

                // The GDF prefix binds the namespace so the XPath matches namespaced elements.
                XmlNamespaceManager nsmanager = new XmlNamespaceManager(doc.NameTable);
                nsmanager.AddNamespace("GDF", namespaceName);

                XmlSerializer mySerializer = new XmlSerializer(typeof(DataRegionDef));
                // Reads the DataRegionDefinition child of the GDF root element.
                RegionDef = (DataRegionDef)mySerializer.Deserialize(new XmlNodeReader(doc.SelectSingleNode("/GDF:GDF/GDF:DataRegionDefinition", nsmanager)));

            }
        }

        public WMDeviceInfo Info
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_informationLibrary; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { m_informationLibrary = value; }
        }
        
        public DeviceInfo DeviceInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_informationLibrary.Info;
            }
        }
        
        public WMDevice Device
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_hardwareLibrary; }
            // Unlike Info and RegionDef, Device is publicly settable, so a handle can be attached
            // after the one-argument constructor.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_hardwareLibrary = value;
            }
        }

        public DataRegionDef RegionDef
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_regionData; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { m_regionData = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WM_RESULT LoadDevice()
        {
            // Always reports success.
            return WM_RESULT.WMR_SUCCESS;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnloadDevice()
        {
        }

        /// <summary>
        /// Holds nothing to release; derived classes can override.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
