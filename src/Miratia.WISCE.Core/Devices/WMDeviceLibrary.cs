using System;
using System.Collections.Generic;
using System.IO;
using Miratia.WISCE.DTOs;

namespace Miratia.WISCE.Core.Devices
{
    /// <summary>
    /// The device library shared by every system: the device definitions the program knows.
    /// </summary>
    public static class WMDeviceLibrary
    {
        /// <summary>
        /// The folder of device definition files: the setting WISCE_DEVICE_FOLDER (environment), else
        /// the Devices folder under the user's Miratia Evaluation Software folder.
        /// </summary>
        public static string DeviceFolder = Environment.GetEnvironmentVariable("WISCE_DEVICE_FOLDER") ??
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Miratia Evaluation Software", "Devices");

        private static Dictionary<uint, string> s_deviceFiles;
        private static string s_deviceFilesFolder;

        public static void CreateDataRegionDefsFromMappingFile()
        {
            // Systems detected at the same time may each rebuild the table, so it is filled apart and
            // only then shared.
            string folder = DeviceFolder;
            Dictionary<uint, string> deviceFiles = new Dictionary<uint, string>();
            if (Directory.Exists(folder))
            {
                foreach (string file in Directory.GetFiles(folder, "*.xml", SearchOption.AllDirectories))
                {
                    try
                    {
                        WMDevice device = WMDevice.CreateDevice(file);
                        if (!deviceFiles.ContainsKey(device.ID))
                            deviceFiles.Add(device.ID, file);
                    }
                    catch (InvalidOperationException)
                    {
                        // Not a device definition
                    }
                }
            }
            s_deviceFiles = deviceFiles;
            s_deviceFilesFolder = folder;
        }

        /// <summary>
        /// The device file for a reported device ID, or null when the folder holds none.
        /// </summary>
        public static string GetDeviceFile(uint deviceID)
        {
            if (s_deviceFiles == null || s_deviceFilesFolder != DeviceFolder)
                CreateDataRegionDefsFromMappingFile();
            string file;
            return s_deviceFiles.TryGetValue(deviceID, out file) ? file : null;
        }
    }
}
