using System;
using System.Collections.Generic;
using System.Linq;
using Miratia.WISCE.Common;
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.Common.Transports;
using Miratia.WISCE.DTOs;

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
        protected ITransportDevice m_transportDevice;
        protected DataRegionDef m_definition;
        protected WMDevice m_device;
        protected PageBase m_pageBase = new PageBase();
        private int m_changeDepth;
        private List<DataElement> m_changes = new List<DataElement>();
        private List<DataElement> m_lastChanges = new List<DataElement>();
        private RegionChangeList m_changeList = new RegionChangeList();
        private RegionChangeOp m_changeOp;
        private IDSPCoreCollection m_dspCores;

        /// <summary>
        /// The region that standalone elements (those without a region) report their changes to.
        /// </summary>
        public static readonly DataRegion Global = new DataRegion();

        public DataRegion()
        {
        }

        /// <summary>
        /// A device's region: one register element (with its bit fields) for each register the
        /// definition holds, reaching the device through transportDevice.
        /// </summary>
        public DataRegion(WMSystem system, ITransportDevice transportDevice, DataRegionDef definition)
        {
            m_system = system;
            m_transportDevice = transportDevice;
            m_definition = definition;
            m_device = definition.Device;
            m_name = definition.Name;
            m_id = (int)definition.ID;
            foreach (DataElementDef def in definition.StructuredElements.Values.OrderBy(d => d.Index))
            {
                DataElement register = new DataElement(def.Index, this, def);
                foreach (DataElementDef fieldDef in def.Fields)
                    register.AddField(new DataElement(def.Index, this, fieldDef, register));
                m_registers.Add(register);
            }
        }

        public WMDevice Device { get { return m_device; } set { m_device = value; } }
        public ITransportDevice TransportDevice { get { return m_transportDevice; } set { m_transportDevice = value; } }
        public DataRegionDef Definition { get { return m_definition; } }
        public PageBase PageBase { get { return m_pageBase; } }
        public DataElement PageHead { get { return m_registers.Find(e => e.IsPageBase); } }

        /// <summary>
        /// The register that owns the region's address space: the page head, else the first.
        /// </summary>
        public DataElement Register { get { return PageHead ?? (m_registers.Count > 0 ? m_registers[0] : null); } }

        public DataRegion Base()
        {
            return RootRegion;
        }

        /// <summary>
        /// Elements changed in the last completed change bracket.
        /// </summary>
        public List<DataElement> LastChanges { get { return m_lastChanges; } }

        public void StartChange(object sender)
        {
            m_changeDepth++;
        }

        public void AddChange(object sender, RegionChangeOp operation, DataElement element, uint nElements)
        {
            if (!m_changes.Exists(e => e == element))
                m_changes.Add(element);
            m_changeOp = operation;
            m_changeList.Add(element, element.GetCallerValue());
        }

        /// <summary>
        /// Ends a change bracket; the outermost end publishes the bracket's changes as a
        /// RegionChange on its topic.
        /// </summary>
        public void EndChange(object sender)
        {
            if (m_changeDepth > 0 && --m_changeDepth == 0)
            {
                m_lastChanges = m_changes;
                m_changes = new List<DataElement>();
                RegionChange change = new RegionChange(m_changeOp, this, m_changeList);
                m_changeList = new RegionChangeList();
                WISCECore.Data.Notifications.SendMessage(RegionChange.TopicName, change);
            }
        }

        public void ReplaceDataElement(object sender, DataElement oldElement, DataElement newElement)
        {
            int index = m_registers.FindIndex(e => e == oldElement);
            if (index >= 0)
                m_registers[index] = newElement;
        }

        /// <summary>
        /// Refreshes from the device the register of the element that asks (all registers when
        /// the sender is no element of this region).
        /// </summary>
        public void UpdateDataRegion(object sender)
        {
            DataElement element = sender as DataElement;
            if (element != null && element.Region == this)
                ReadRegister(sender, element.Base());
            else
                RefreshAll();
        }

        public void UpdateDataRegion(object sender, uint index, uint nElements)
        {
            foreach (DataElement register in m_registers)
                if (register.Index >= index && register.Index < index + nElements)
                    ReadRegister(sender, register);
        }

        /// <summary>
        /// Reads a register from the device into the register and its fields. Write-only
        /// registers are not read.
        /// </summary>
        protected WM_RESULT ReadRegister(object sender, DataElement register)
        {
            if ((register.Definition.Flags & DataElementFlags.Readable) == 0)
                return WM_RESULT.WMR_ACCESS_DENIED;
            if (m_transportDevice == null)
                return WM_RESULT.WMR_DISCONNECTED;
            ulong value = 0;
            WM_RESULT result = m_transportDevice.ReadRegister(register.Address, ref value);
            if (result == WM_RESULT.WMR_SUCCESS)
                register.UpdateValue(register, value);
            register.SetStatus(sender, result);
            return result;
        }

        /// <summary>
        /// Writes the register holding element (with the caller values of all its fields) to the
        /// device. A register or field that is not writable is refused with WMR_READ_ONLY.
        /// </summary>
        public WM_RESULT WriteElement(object sender, DataElement element)
        {
            DataElement register = element.Base();
            if ((element.Definition.Flags & DataElementFlags.Writable) == 0 || (register.Definition.Flags & DataElementFlags.Writable) == 0)
                return WM_RESULT.WMR_READ_ONLY;
            if (m_transportDevice == null)
                return WM_RESULT.WMR_DISCONNECTED;
            ulong value = register.GetCallerValue();
            WM_RESULT result = m_transportDevice.WriteRegister(register.Address, value);
            if (result == WM_RESULT.WMR_SUCCESS)
            {
                register.UpdateValue(register, value);
                StartChange(sender);
                AddChange(sender, RegionChangeOp.Write, register, 1);
                EndChange(sender);
            }
            if (register != element)
                register.SetStatus(sender, result);
            return result;
        }

        /// <summary>
        /// Reads the named register or field (from the device when asked); its status is returned.
        /// </summary>
        public WM_RESULT ReadElement(string name, bool readFromDevice)
        {
            DataElement element = GetElement(name);
            if (element == null)
                return WM_RESULT.WMR_NOT_FOUND;
            if (readFromDevice)
                element.Read(this);
            return element.Base().Status;
        }

        /// <summary>
        /// Sets the named register or field to value and writes it to the device.
        /// </summary>
        public WM_RESULT WriteValueToElement(string name, ulong value)
        {
            DataElement element = GetElement(name);
            if (element == null)
                return WM_RESULT.WMR_NOT_FOUND;
            element.SetValue(this, value);
            element.Write(this);
            return element.Status;
        }

        public void Write(object sender, uint index, uint nElements)
        {
            foreach (DataElement register in m_registers)
                if (register.Index >= index && register.Index < index + nElements)
                    register.Write(sender);
        }

        /// <summary>
        /// Registers and their fields, in register order.
        /// </summary>
        private List<DataElement> AllElements()
        {
            List<DataElement> elements = new List<DataElement>();
            foreach (DataElement register in m_registers)
            {
                elements.Add(register);
                elements.AddRange(register.Fields);
            }
            return elements;
        }

        private List<DataElement> ElementsFrom(DataElement start, int numberOfFields)
        {
            List<DataElement> elements = AllElements();
            int index = elements.FindIndex(e => e == start);
            return index < 0 ? new List<DataElement>() : elements.GetRange(index, Math.Min(Math.Max(numberOfFields, 1), elements.Count - index));
        }

        public virtual string Name { get { return m_name; } }
        public virtual int ID { get { return m_id; } }
        public virtual int ReportedID { get { return m_id; } }
        public virtual int BitWidth { get { return m_definition == null ? 32 : (int)m_definition.BitWidth; } }
        public virtual WM_COMMS_PROTOCOL CommunicationsProtocol { get; set; }
        public bool Standalone { get { return m_system == null && m_parentRegion == null; } }
        public WMSystem RegionSystem { get { return RootRegion.m_system; } }
        IWMSystem IDataRegion.RegionSystem { get { return RegionSystem; } }
        public DataRegion ParentRegion { get { return m_parentRegion; } }
        IDataRegion IDataRegion.ParentRegion { get { return m_parentRegion; } }
        public DataRegion RootRegion { get { return m_parentRegion == null ? this : m_parentRegion.RootRegion; } }
        IDataRegion IDataRegion.RootRegion { get { return RootRegion; } }
        /// <summary>
        /// The device's DSP cores as its definition lists them, made once; a core's own region has none.
        /// </summary>
        public virtual IDSPCoreCollection DSPCores
        {
            get
            {
                if (m_dspCores == null && m_parentRegion == null && m_device != null && m_device.DSPCores != null)
                    m_dspCores = new DSPCoreCollection(m_device.DSPCores.Select(c => (IDSPCore)new DSPCore(this, new DSPCoreDef(this, c))).ToArray());
                return m_dspCores;
            }
        }
        public virtual uint MaxAddress { get { return m_registers.Count == 0 ? 0 : m_registers[m_registers.Count - 1].Address; } }
        public virtual uint InvalidAddressValue { get { return uint.MaxValue; } }
        public virtual bool HasDefinition { get { return m_definition != null; } }
        public List<DataElement> Registers { get { return m_registers; } }
        IDataElementCollection IDataRegion.Registers { get { return new DataElementCollection(m_registers.ConvertAll(e => (IDataElement)e).ToArray()); } }

        /// <summary>
        /// An element a region gains at run time, such as the value of a diagram block's port.
        /// </summary>
        public class AddedElement
        {
            public AddedElement(DataElement content)
            {
                Content = content;
            }

            public DataElement Content { get; private set; }
        }

        /// <summary>
        /// The region's element of the given name, added as a new register without an address when
        /// the region has none.
        /// </summary>
        public AddedElement AddNewDataElement(string name)
        {
            DataElement element = GetElement(name);
            if (element == null)
            {
                element = new DataElement(this, new DataElementDef { Name = name });
                m_registers.Add(element);
            }
            return new AddedElement(element);
        }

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

        public IDataElementCollection GetElements(string elementName, int numberOfFields) { return new DataElementCollection(ElementsFrom(GetElement(elementName), numberOfFields).ToArray()); }
        public virtual void WriteChanges() { foreach (DataElement register in m_registers) if (register.IsDirty) register.Write(this); }
        public virtual void RefreshAll() { foreach (DataElement register in m_registers) ReadRegister(this, register); }
        public ulong[] GetFieldValues(string fieldName, int numberOfFields, bool readFromDevice) { return GetFieldValues(GetElement(fieldName), numberOfFields, readFromDevice); }
        public void SetFieldValues(string fieldName, ulong[] values, bool writeImmediately) { SetFieldValues(GetElement(fieldName), values, writeImmediately); }
        public byte[] GetBlockValues(uint startAddress, uint numberOfBytes, bool readFromDevice) { return null; }
        public void SetBlockValues(uint startAddress, byte[] values, bool writeImmediately) { }
        public virtual bool CanReset() { return m_registers.Count > 0; }

        /// <summary>
        /// Returns every register (and field) to its default value; WriteChanges sends them.
        /// </summary>
        public virtual WM_RESULT Reset() { foreach (DataElement register in m_registers) register.Reset(this); return WM_RESULT.WMR_SUCCESS; }
        public virtual WM_RESULT SoftReset() { return WM_RESULT.WMR_UNSUPPORTED; }

        /// <summary>
        /// Resets the device itself to its power-on state and reads its registers back.
        /// </summary>
        public virtual WM_RESULT HardReset()
        {
            if (m_transportDevice == null)
                return WM_RESULT.WMR_DISCONNECTED;
            WM_RESULT result = m_transportDevice.HWReset();
            if (result == WM_RESULT.WMR_SUCCESS)
                RefreshAll();
            return result;
        }

        public IDataElement LookupElement(string name) { return GetElement(name); }
        public IDataElementCollection LookupAllElements(string name) { return new DataElementCollection(AllElements().FindAll(e => e.Name == name).ToArray()); }
        public string[] LookupAllNames() { return m_registers.ConvertAll(e => e.Name).ToArray(); }

        /// <summary>
        /// The registers whose values differ between the two regions, by name; a register only one
        /// region has is listed with a null value on the other side.
        /// </summary>
        public CompareResultDictionary CompareWith(IDataRegion otherRegion)
        {
            CompareResultDictionary differences = new CompareResultDictionary();
            foreach (DataElement register in m_registers)
            {
                IDataElement other = otherRegion.GetElement(register.Name);
                if (other == null || other.UserValue != register.UserValue)
                    differences[register.Name] = new ValueDifference(register.UserValue, other == null ? (ulong?)null : other.UserValue, register, other);
            }
            foreach (IDataElement other in otherRegion.Registers)
                if (GetElement(other.Name) == null)
                    differences[other.Name] = new ValueDifference(null, other.UserValue, null, other);
            return differences;
        }
        public ulong[] GetFieldValues(IDataElement startElement, int numberOfFields, bool readFromDevice)
        {
            return ElementsFrom(startElement as DataElement, numberOfFields).ConvertAll(e => readFromDevice ? e.Read(this) : e.UserValue).ToArray();
        }

        public void SetFieldValues(IDataElement startElement, ulong[] values, bool writeImmediately)
        {
            List<DataElement> elements = ElementsFrom(startElement as DataElement, values.Length);
            for (int i = 0; i < elements.Count; i++)
            {
                elements[i].SetValue(this, values[i]);
                if (writeImmediately)
                    elements[i].Write(this);
            }
        }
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
