using System;
using System.Collections.Generic;
using Miratia.WISCE.Common;
using Miratia.WISCE.Common.ICore;

namespace Miratia.WISCE.Core
{
    /// <summary>
    /// A region of data elements (a device's register map, a DSP memory region or an algorithm's
    /// region). It holds its registers, reaches the device through its system's transport and
    /// brackets value changes for notification.
    /// </summary>
    public class DataRegion : IDataRegion, IDisposable
    {
        protected List<DataElement> m_registers = new List<DataElement>();
        protected DataRegion m_parentRegion;
        protected WMSystem m_system;
        protected string m_name;
        protected int m_id;

        public virtual string Name { get { return m_name; } }
        public virtual int ID { get { return m_id; } }
        public virtual int ReportedID { get { return m_id; } }
        public virtual int BitWidth { get { return 32; } }
        public virtual WM_COMMS_PROTOCOL CommunicationsProtocol { get; set; }
        public bool Standalone { get { return m_system == null && m_parentRegion == null; } }
        public WMSystem RegionSystem { get { return RootRegion.m_system; } }
        IWMSystem IDataRegion.RegionSystem { get { return RegionSystem; } }
        public DataRegion ParentRegion { get { return m_parentRegion; } }
        IDataRegion IDataRegion.ParentRegion { get { return m_parentRegion; } }
        public DataRegion RootRegion { get { return m_parentRegion == null ? this : m_parentRegion.RootRegion; } }
        IDataRegion IDataRegion.RootRegion { get { return RootRegion; } }
        public virtual IDSPCoreCollection DSPCores { get { return null; } }
        public virtual uint MaxAddress { get { return m_registers.Count == 0 ? 0 : m_registers[m_registers.Count - 1].Address; } }
        public virtual uint InvalidAddressValue { get { return uint.MaxValue; } }
        public virtual bool HasDefinition { get { return false; } }
        public List<DataElement> Registers { get { return m_registers; } }
        IDataElementCollection IDataRegion.Registers { get { return new DataElementCollection(m_registers.ConvertAll(e => (IDataElement)e).ToArray()); } }

        public virtual DataElement GetElement(string name)
        {
            foreach (DataElement element in m_registers)
            {
                if (element.Name == name)
                    return element;
                foreach (DataElement field in element.Fields)
                    if (field.Name == name)
                        return field;
            }
            return null;
        }
        IDataElement IDataRegion.GetElement(string name) { return GetElement(name); }

        public virtual DataElement GetElement(uint address)
        {
            return m_registers.Find(e => e.Address == address);
        }
        IDataElement IDataRegion.GetElement(uint address) { return GetElement(address); }

        public IDataElementCollection GetElements(string elementName, int numberOfFields) { return null; }
        public virtual void WriteChanges() { }
        public virtual void RefreshAll() { }
        public ulong[] GetFieldValues(string fieldName, int numberOfFields, bool readFromDevice) { return null; }
        public void SetFieldValues(string fieldName, ulong[] values, bool writeImmediately) { }
        public byte[] GetBlockValues(uint startAddress, uint numberOfBytes, bool readFromDevice) { return null; }
        public void SetBlockValues(uint startAddress, byte[] values, bool writeImmediately) { }
        public virtual bool CanReset() { return false; }
        public virtual WM_RESULT Reset() { return WM_RESULT.WMR_UNSUPPORTED; }
        public virtual WM_RESULT SoftReset() { return WM_RESULT.WMR_UNSUPPORTED; }
        public virtual WM_RESULT HardReset() { return WM_RESULT.WMR_UNSUPPORTED; }
        public IDataElement LookupElement(string name) { return GetElement(name); }
        public IDataElementCollection LookupAllElements(string name) { return null; }
        public string[] LookupAllNames() { return m_registers.ConvertAll(e => e.Name).ToArray(); }
        public CompareResultDictionary CompareWith(IDataRegion otherRegion) { return null; }
        public ulong[] GetFieldValues(IDataElement startElement, int numberOfFields, bool readFromDevice) { return null; }
        public void SetFieldValues(IDataElement startElement, ulong[] values, bool writeImmediately) { }
        public virtual int GetUID { get { return GetHashCode(); } }

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
