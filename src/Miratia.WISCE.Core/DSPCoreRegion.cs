using System;
using System.Collections.Generic;
using System.IO;
using Miratia.WISCE.Common;
using Miratia.WISCE.Common.ICore;

namespace Miratia.WISCE.Core
{
    /// <summary>
    /// A DSP core of a device. Its control fields (DSPn_...) and its memories are registers of
    /// the device's region, so the core reads and writes them through that region and its
    /// transport.
    /// </summary>
    public class DSPCore : DataRegion, IDSPCore3
    {
        private DSPCoreDef m_coreDef;
        private Firmware m_loadedFirmware;
        private DSPLocking m_locking;
        private DSPWatchdog m_watchdog;
        private List<IMemoryRegion> m_memoryRegions = new List<IMemoryRegion>();

        public DSPCore(DataRegion parent, DSPCoreDef coreDef)
        {
            m_parentRegion = parent;
            m_coreDef = coreDef;
            m_name = coreDef.Name ?? coreDef.Prefix;
            m_transportDevice = parent.TransportDevice;
            m_device = parent.Device;
            coreDef.CoreRegion = this;
        }

        public DSPCoreDef Definition { get { return m_coreDef; } }
        public DSPCoreType CoreType { get { return m_coreDef.CoreType; } }
        public WMVersion Revision { get { return m_coreDef.Revision; } }
        public string Prefix { get { return m_coreDef.Prefix; } }
        public IDSPFirmware LoadedFirmware { get { return m_loadedFirmware; } }
        public IMemoryRegionCollection MemoryRegions { get { return new MemoryRegionCollection(m_memoryRegions.ToArray()); } }
        public IWatchdog Watchdog { get { return m_watchdog ?? (m_watchdog = DSPWatchdog.Create(this)); } }
        public IDSPLocking Locking { get { return m_locking ?? (m_locking = new DSPLocking(m_parentRegion, Prefix)); } }

        public IMemoryRegion GetMemoryRegion(DSPMemoryRegionType regionType)
        {
            return m_memoryRegions.Find(r => r.RegionType == regionType);
        }

        /// <summary>
        /// Loads a firmware image (.bin): reads its header, then writes each memory block of the
        /// image to the core memory it belongs to. Null if the image holds a block for a memory
        /// that this core lacks or the device refuses a write.
        /// </summary>
        public IDSPFirmware LoadFirmware(string firmwareFile)
        {
            Firmware firmware = new Firmware(firmwareFile);
            using (BinaryReader reader = new BinaryReader(File.OpenRead(firmwareFile)))
            {
                new HeaderBlock(firmware, reader).Dispose();
                while (reader.BaseStream.Position < reader.BaseStream.Length)
                {
                    DataBlock block = new DataBlock(firmware, reader);
                    DSPMemoryRegionDef memory = m_coreDef.GetMemoryRegion(MemoryOf(block.DataType));
                    if (memory == null || !memory.IsValid || m_transportDevice == null)
                        return null;
                    if (m_transportDevice.BlockWrite(memory.GetRegionRegister(block.BaseOffset), block.Buffer, (uint)block.Size) != WM_RESULT.WMR_SUCCESS)
                        return null;
                }
            }
            firmware.Core = this;
            m_loadedFirmware = firmware;
            return firmware;
        }

        /// <summary>
        /// The core memory that holds a firmware block of the given kind: internal X or Y RAM,
        /// or external memory.
        /// </summary>
        private static DSPMemoryRegionType MemoryOf(DataType dataType)
        {
            switch (dataType)
            {
                case DataType.INT_XMem:
                    return DSPMemoryRegionType.XM;
                case DataType.INT_YMem:
                    return DSPMemoryRegionType.YM;
                case DataType.EXT_XMem:
                case DataType.EXT_YMem:
                    return DSPMemoryRegionType.EM;
            }
            return DSPMemoryRegionType.Invalid;
        }

        /// <summary>
        /// Sets a control field of the core in the device's region and writes it to the device.
        /// </summary>
        private WM_RESULT WriteField(string fieldName, ulong value)
        {
            DataElement field = fieldName == null ? null : m_parentRegion.GetElement(fieldName);
            if (field == null)
                return WM_RESULT.WMR_UNSUPPORTED;
            field.SetValue(this, value);
            field.Write(this);
            return field.Status;
        }

        public WM_RESULT EnableCoreCommunication() { return WriteField(m_coreDef.GetDSPnMemEnableFieldName(), 1); }

        public bool IsCoreRunning()
        {
            DataElement field = m_parentRegion.GetElement(m_coreDef.GetDSPnEnableFieldName() ?? "");
            return field != null && field.Read(this) != 0;
        }

        public WM_RESULT StartCore() { return WriteField(m_coreDef.GetDSPnEnableFieldName(), 1); }
        public WM_RESULT StopCore() { return WriteField(m_coreDef.GetDSPnEnableFieldName(), 0); }

        public WM_RESULT DisableDMAChannels()
        {
            WM_RESULT result = WriteField(m_coreDef.GetDSPnWDMAEnableFieldName(), 0);
            return result != WM_RESULT.WMR_SUCCESS ? result : WriteField(m_coreDef.GetDSPnRDMAEnableFieldName(), 0);
        }

        public WM_RESULT StartDebugClock() { return WriteField(m_coreDef.GetDSPnDebugClockEnableFieldName(), 1); }
        public WM_RESULT StopDebugClock() { return WriteField(m_coreDef.GetDSPnDebugClockEnableFieldName(), 0); }

        /// <summary>
        /// Soft-resets the core through its DSPn_CORE_SOFT_RST field.
        /// </summary>
        public override WM_RESULT SoftReset() { return WriteField(m_coreDef.GetDSPnCoreSoftResetFieldName(), 1); }

        /// <summary>
        /// Stops the core and soft-resets it, ready for a firmware download.
        /// </summary>
        public WM_RESULT ResetCoreForDownload()
        {
            WM_RESULT result = StopCore();
            return result != WM_RESULT.WMR_SUCCESS ? result : SoftReset();
        }
    }
}
