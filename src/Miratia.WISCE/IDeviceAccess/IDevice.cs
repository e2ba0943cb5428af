/*
 * Declares the deprecated device-access contract. IDevice wraps a virtual device on a port and
 * reads or writes its named fields as lists of uint values, and IField describes one field reached
 * through the IDevice indexer. Both carry Obsolete with false, so plug-ins still compile against
 * them with only a warning, and point to IDataRegion and IDataElement instead.
 */
using System;
using System.Collections.Generic;

namespace Miratia.WISCE.IDeviceAccess
{
    /// <summary>
    /// Encapsulates a virtual device on a port
    /// </summary>
    [Obsolete("This class is deprecated. Plugins should use IDataRegion", false)]
    public interface IDevice
    {
        CommsPort Port { get; set; }
        uint DeviceID { get; }
        string DeviceName { get; }
        string DeviceFileName { get; }
        object GetDeviceDTO();
        bool IsSupported { get; }
        string[] FieldNames { get; }
        bool ForceWriteImmediately { get; set; }
        bool ForceReadImmediately { get; set; }
        List<uint> ReadFieldValues(string fieldName, int numberOfFields);
        void WriteFieldValues(string fieldName, List<uint> values);
        List<uint> ReadFieldValuesFromDevice(string fieldName, int numberOfFields);
        bool FieldExists(string fieldName);
        TargetCore GetDSPCoreTypeFromAlgorithm(int algorithmID);
        string GetDSPCorePrefixFromAlgorithm(int algorithmID);
        void SetDevice(uint deviceID);
        void SetDevice(string deviceName);
        IField this[string fieldName] { get; }
        void AddWatch(string fieldName);
        void RemoveWatch(string fieldName);
        void ClearWatches();
        /// <summary>
        /// A plug-in registers here for DeviceChange kinds; per IWISCEDeviceClient, notifications
        /// then arrive through its OnDeviceChange, with the kind carried in
        /// DeviceChangeEventArgs.Change.
        /// </summary>
        void AddDeviceChangeSubscription(DeviceChange change);
        void RemoveDeviceChangeSubscription(DeviceChange change);
        void ClearDeviceChangeSubscriptions();
        string GetCustomSetting(string settingClass, string settingName);
    }

    /// <summary>
    /// A named field of a device
    /// </summary>
    [Obsolete("This class is deprecated. Plugins should use IDataElement", false)]
    public interface IField
    {
        string Name { get; }
        uint Value { get; set; }
        string Description { get; }
        string FormattedValue { get; }
        uint Width { get; }
        string GetFormattedValue(uint registerValue);
    }
}
