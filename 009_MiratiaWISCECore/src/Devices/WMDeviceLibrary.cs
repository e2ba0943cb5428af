namespace Miratia.WISCE.Core.Devices
{
    /// <summary>
    /// The device library shared by every system: the device definitions the program knows.
    /// </summary>
    public static class WMDeviceLibrary
    {
        public static void CreateDataRegionDefsFromMappingFile()
        {
        }
    }
}
