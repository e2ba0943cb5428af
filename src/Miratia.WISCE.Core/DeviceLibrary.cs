using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Miratia.WISCE.DTOs;
using Microsoft.Win32;

namespace Miratia.WISCE.Core
{
    /// <summary>
    /// Library of Miratia Micro devices
    /// </summary>
    public class DeviceLibrary : IDisposable
    {
        /// <summary>
        /// The value of Revision used to signal to the Library when searching for a specific metal revision
        /// </summary>
        public static int UnknownRevision = -1;

        #region "Private Members"

        /// <summary>
        /// Keyed through DeviceData.Comparer, so lookups match on the four identity fields, not on
        /// object reference. Each LibraryDevice is stored as its own key.
        /// </summary>
        private Dictionary<DeviceData, LibraryDevice> m_DeviceLibrary;

        #endregion Private Members

        #region Construction

        /// <summary>
        /// Loads devices from the path passed.
        /// </summary>
        public DeviceLibrary(string path)
        {
            // Create a new device library and load the devices found under the path
            m_DeviceLibrary = new Dictionary<DeviceData, LibraryDevice>(new DeviceData.Comparer());
            LoadDevicesFromDirectory(path);
        }

        /// <summary>
        /// Constructor to create a DeviceLibrary class wrapper around an existing
        /// device library
        /// </summary>
        /// <param name="deviceLibrary">Device library to duplicate (not copy)</param>
		public DeviceLibrary(DeviceLibrary deviceLibrary)
        {
            // Shares the same dictionary object, so loads and unloads through either wrapper are
            // seen by both.
            m_DeviceLibrary = deviceLibrary.m_DeviceLibrary;
        }

        /// <summary>
        /// No-arguments constructor. Sets up an empty device library
        /// </summary>
		public DeviceLibrary()
        {
            InitialiseLibrary();
        }

        #endregion Construction

        #region Public Methods

        /// <summary>
        /// Loads the devices defined in the DeviceLibraryPath and any subfolders into the
        /// system
        /// </summary>
        public void LoadDevicesFromDirectories(string[] paths)
        {
            foreach (string path in paths)
            {
                LoadDevicesFromDirectory(path);
            }
        }

        /// <summary>
        /// Loads the device from the path passed in and all subfolders
        /// </summary>
        /// <param name="path">Folder to load and all sub folders</param>
        public void LoadDevicesFromDirectory(string path)
        {
            // A missing folder is skipped silently instead of throwing.
            if (!Directory.Exists(path))
                return;

            // Check all the files in the directory and then go through all the subdirectories
            foreach (string fileName in Directory.GetFiles(path, "*.xml"))
                LoadDeviceDefiniton(fileName);

            // Files in a folder load before its subfolders. On a duplicate identity the first file
            // loaded wins, because LoadDeviceDefiniton rejects later ones.
            string[] subDirectories = Directory.GetDirectories(path);

            foreach (string subDirectory in subDirectories)
            {
                LoadDevicesFromDirectory(subDirectory);
            }
        }

        /// <summary>
        /// Returns the *first* device that matches the deviceID and subID provided. Not having subID and metalRevision as optional
        /// parameters with default values is intentional, to make callers think about whether they specify these values
        /// </summary>
        /// <param name="deviceID">Device ID to search for</param>
        /// <param name="subID">Sub ID to search for</param>
        /// <param name="revision">Revision to search for</param>
        /// <param name="metalRevision">
        /// The metal revision, which can be null for devices without a metal revision, or -1 if the system should
        /// locate the first device with a metal revision
        /// </param>
        /// <param name="otpID">OTP ID (which needn't be present)</param>
        /// <param name="fullName">Full name (which needn't be present)</param>
        /// <returns>The device that matches the device ID provided, otherwise null</returns>
        public LibraryDevice GetDevice(uint deviceID, uint subID, uint revision, ValueType metalRevision, ValueType otpID, string fullName)
        {
            // The search key uses the device ID as the reported ID as well, so only definitions
            // whose reported ID equals their device ID match.
            DeviceData deviceData = new DeviceData(Utility.SubIDIntToString(deviceID), Utility.SubIDIntToString(deviceID), subID.ToString("X"), revision, Utility.HexStringFormat(revision), 0, otpID==null ? null : ((uint)otpID).ToString("X"), null, null);
            return GetDevice(deviceData);
        }


        /// <summary>
        /// Returns the *first* device that matches the deviceID and subID provided. Not having subID and metalRevision as optional
        /// parameters with default values is intentional, to make callers think about whether they specify these values
        /// </summary>
        /// <param name="deviceID">Device ID to search for</param>
        /// <param name="subID">Sub ID to search for</param>
        /// <param name="revision">Revision to search for</param>
        /// <param name="metalRevision">
        /// The metal revision, which can be null for devices without a metal revision, or -1 if the system should
        /// locate the first device with a metal revision
        /// </param>
        /// <param name="fullName">Full name (which needn't be present)</param>
        /// <returns>The device that matches the device ID provided, otherwise null</returns>
        public LibraryDevice GetDevice(uint deviceID, uint subID, uint revision, uint? metalRevision, string fullName)
        {
            DeviceData deviceData = new DeviceData(Utility.SubIDIntToString(deviceID), Utility.SubIDIntToString(deviceID), subID.ToString("X"), revision, Utility.HexStringFormat(revision), 0, null, null, metalRevision != null ? (uint)metalRevision : 0);
            return GetDevice(deviceData);
        }

        /// <summary>
        /// Returns the *first* device that matches the deviceID and subID provided. Not having subID and metalRevision as optional
        /// parameters with default values is intentional, to make callers think about whether they specify these values
        /// </summary>
        /// <param name="deviceID">Device ID to search for</param>
        /// <param name="subID">Sub ID to search for</param>
        /// <param name="revision">Revision to search for</param>
        /// <param name="metalRevision">
        /// The metal revision, which can be null for devices without a metal revision, or -1 if the system should
        /// locate the first device with a metal revision
        /// </param>
        /// <returns>The device that matches the device ID provided, otherwise null</returns>
        public LibraryDevice GetDevice(uint deviceID, uint subID, uint revision, uint? metalRevision)
        {
            DeviceData deviceData = new DeviceData(Utility.SubIDIntToString(deviceID), Utility.SubIDIntToString(deviceID), subID.ToString("X"), revision, Utility.HexStringFormat(revision), 0, null, null, metalRevision != null ? (uint)metalRevision : 0);
            return GetDevice(deviceData);
        }

        /// <summary>
        /// Returns the *first* device that matches the deviceID and subID provided.
        /// </summary>
        /// <param name="deviceID">Device ID to search for</param>
        /// <param name="subID">Sub ID to search for</param>
        /// <param name="revision">Revision to search for</param>
        /// <param name="fullName">Full name (which needn't be present)</param>
        /// <returns>The device that matches the device ID provided, otherwise null</returns>
        public LibraryDevice GetDevice(uint deviceID, uint subID, uint revision, string fullName)
        {
            DeviceData deviceData = new DeviceData(Utility.SubIDIntToString(deviceID), Utility.SubIDIntToString(deviceID), subID.ToString("X"), revision, Utility.HexStringFormat(revision), 0, null, null, null);
            return GetDevice(deviceData);
        }


        /// <summary>
        /// Returns the *first* device that matches the deviceID and subID provided.
        /// </summary>
        /// <param name="deviceID">Device ID to search for</param>
        /// <param name="subID">Sub ID to search for</param>
        /// <param name="revision">Revision to search for</param>
        /// <returns>The device that matches the device ID provided, otherwise null</returns>
        public LibraryDevice GetDevice(uint deviceID, uint subID, uint revision)
        {
            DeviceData deviceData = new DeviceData(Utility.SubIDIntToString(deviceID), Utility.SubIDIntToString(deviceID), subID.ToString("X"), revision, Utility.HexStringFormat(revision), 0, null, null, null);
            return GetDevice(deviceData);
        }

        /// <summary>
        /// Returns the *first* device that matches the deviceID and revision provided, with a sub ID of zero
        /// </summary>
        /// <param name="deviceID">Device ID to search for</param>
        /// <param name="revision">Revision to search for</param>
        /// <returns>The device that matches the device ID provided, otherwise null</returns>
        public LibraryDevice GetDevice(uint deviceID, uint revision)
        {
            DeviceData deviceData = new DeviceData(Utility.SubIDIntToString(deviceID), Utility.SubIDIntToString(deviceID), "0", revision, Utility.HexStringFormat(revision), 0, null, null, null);
            return GetDevice(deviceData);
        }

        /// <summary>
        /// Returns the *first* device that matches the deviceID provided, with a sub ID of zero and an unknown revision
        /// </summary>
        /// <param name="deviceID">Device ID to search for</param>
        /// <returns>The device that matches the device ID provided, otherwise null</returns>
        public LibraryDevice GetDevice(uint deviceID)
        {
            // UnknownRevision (-1) cast to uint becomes 0xFFFFFFFF, which is then the revision in
            // the key.
            DeviceData deviceData = new DeviceData(Utility.SubIDIntToString(deviceID), Utility.SubIDIntToString(deviceID), "0", (uint)(UInt32)UnknownRevision, Utility.HexStringFormat(UnknownRevision), 0, null, null, null);
            return GetDevice(deviceData);
        }

        /// <summary>
        /// Searches for the first device implementation that matches the device data provided
        /// </summary>
        /// <param name="deviceData">Device data to search for</param>
        /// <returns>Returns the Library Device that matches or null if one can't be found</returns>
        public LibraryDevice GetDevice(DeviceData deviceData)
        {
            LibraryDevice device;
            // On a miss TryGetValue leaves device null, so null is returned.
            m_DeviceLibrary.TryGetValue(deviceData, out device);
            return device;
        }

        /// <summary>
        /// Gets the first device in the library. This can be anything and is randomly selected
        /// since it may well contain a reduced set of keys (Metal Revison, Character, Suffix and DeviceRevision)
        /// </summary>
        /// <returns>Returns the first device in the library</returns>
        public LibraryDevice LoadFirstDevice()
        {
            // First() throws InvalidOperationException when the library is empty. Dictionary order
            // is not defined, so which device is returned is arbitrary.
            return m_DeviceLibrary.First().Value;
        }

        /// <summary>
        /// Loads the device specified by the filename. A new device is created and added to the
        /// library if necessary
        /// </summary>
        /// <param name="fileName">File to load</param>
        /// <returns>Returns the device that was loaded</returns>
        public LibraryDevice LoadDevice(string fileName)
        {
            LoadDeviceDefiniton(fileName);

            // The file's info is read again to build the key. The device is returned whether it
            // was newly added or already present.
            DeviceData deviceData = LoadDeviceInfo(fileName);
            return GetDevice(deviceData);
        }

        /// <summary>
        /// Loads just the device definition from the filename
        /// </summary>
        /// <param name="fileName">Device definition to load</param>
        public Miratia.WM_RESULT LoadDeviceDefiniton(string fileName)
        {
            // If the definition already exists then don't do anything else
            DeviceData deviceData = LoadDeviceInfo(fileName);

            // The duplicate check runs before the LibraryDevice is built, so an existing identity
            // is never loaded twice.
            if (GetDevice(deviceData) != null)
            {
                return Miratia.WM_RESULT.WM_RESULT_DUPLICATE_DEVICE_ID_EXISTS;
            }

            // Try and create a new device
            LibraryDevice device = new LibraryDevice(fileName);
            // The device is added as both key and value, relying on LibraryDevice deriving from
            // DeviceData.
            m_DeviceLibrary.Add(device, device);

            return Miratia.WM_RESULT.WM_RESULT_SUCCESS;
        }

        /// <summary>
        /// Loads just the device info from the filename
        /// </summary>
        /// <param name="fileName">Device definition to load info from</param>
        public DeviceData LoadDeviceInfo(string fileName)
        {
            return new DeviceData(VisualDataRegion.LoadChipDeviceInfo(fileName));
        }

        /// <summary>
        /// Unloads all references to the LibraryDevice related to the DeviceData passed in.
        /// </summary>
        /// <param name="deviceData">DeviceData to unload</param>
        public void UnLoadDevice(DeviceData deviceData)
        {
            UnLoadDevice(deviceData, true);
        }

        /// <summary>
        /// Unloads all references to the LibraryDevice related to the DeviceData passed in.
        /// Unloads the chip data file only if unloadInfo is true.
        /// </summary>
        /// <param name="deviceData">DeviceData to unload</param>
        public void UnLoadDevice(DeviceData deviceData, bool unloadInfo)
        {
            LibraryDevice device;

            // Firstly see we can locate the device in the main library.
            if (m_DeviceLibrary.TryGetValue(deviceData, out device))
            {
                // The device is removed before it is disposed, so the library never holds a
                // disposed entry.
                m_DeviceLibrary.Remove(device);
                device.Dispose();
            }

            // Now unload the chip data file after the definition has been unloaded
            if (unloadInfo)
                VisualDataRegion.UnloadChipDeviceInfo(deviceData.FullName);
        }

        /// <summary>
        /// Returns a new set of library devices to work on. Remember to call Dispose on the library devices or to add them to the library afterwards
        /// </summary>
        /// <returns>A list of LibraryDevices made from this library</returns>
        public LibraryDevice[] GetLibraryDevices()
        {
            // Returns a snapshot array, so later loads or unloads do not change it.
            return m_DeviceLibrary.Values.ToArray();
        }

        /// <summary>
        /// Returns the device ID of the first device defined in the library
        /// </summary>
        /// <returns>The first device created in this library, or 0 if no devices are created</returns>
        public uint GetFirstDeviceID()
        {
            // Returns on the first iteration. Dictionary enumeration order is not guaranteed, so
            // "first" is arbitrary when several devices are loaded.
            foreach (LibraryDevice libraryDevice in m_DeviceLibrary.Keys)
            {
                return libraryDevice.DeviceID;
            }

            return 0;
        }

        /// <summary>
        /// Returns true if the def containing the requisite register is loaded in this library,
        /// otherwise false
        /// </summary>
        /// <returns>true if the register definition is loaded through any def in this library, otherwise false.</returns>
        public bool ContainsDefinition(DataRegionDef regionDef)
        {
            foreach (LibraryDevice libraryDevice in m_DeviceLibrary.Keys)
            {
                // Matches by reference. DataRegionDefs must hold an entry for the def's runtime
                // type, or the indexer throws.
                if ((libraryDevice.DataRegionDefs[regionDef.GetType()].FirstOrDefault(x => x.Value == regionDef)) != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true if any device in this library contains a hardware configuration
        /// reporting an OTP ID, otherwise false
        /// </summary>
        /// <returns>true if any device reports an OTP ID as part of its revision</returns>
        public bool ContainsDefinitionWithReportedOTPID()
        {
            foreach (LibraryDevice libraryDevice in m_DeviceLibrary.Keys)
            {
                if (libraryDevice.SiliconRevision.ReportedOTPID.HasValue)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the revision string made from the revision and, if present, the metal revision
        /// </summary>
        /// <param name="revision">Revision to format</param>
        /// <param name="metalRevision">Metal revision to append, or null if there is none</param>
        /// <returns>The formatted revision string</returns>
        public string GetRevisionString(uint revision, uint? metalRevision)
        {
            // A null or 0 metal revision makes the comparison false, so only the hex revision is
            // returned.
            return Utility.HexStringFormat(revision) + (metalRevision > 0 ? Utility.StringFormat(metalRevision) : "");
        }
        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Sets up an empty device library
        /// </summary>
        private void InitialiseLibrary()
        {
            m_DeviceLibrary = new Dictionary<DeviceData, LibraryDevice>(new DeviceData.Comparer());
        }

        #endregion Private Methods

        /// <summary>
        /// Gets if the map being passed for validation is it valid.
        /// </summary>
        public static bool ValidateDeviceInfo(DeviceInfo info)
        {
            // Both the device ID and the revision must be known for the info to be valid.
            return Utility.ContainsDeviceID(info.DeviceID) &&
                   Utility.ContainsRevision(info.Revision);
        }

        #region IDisposable Members

        /// <summary>
        /// There is nothing to release here; the library does not dispose the devices it holds.
        /// </summary>
        protected virtual void Dispose(bool disposeManagedResources)
        {
        }

        /// <summary>
        /// Releases the resources held by the library
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion IDisposable Members
    }
}
