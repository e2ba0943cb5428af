using System.Collections.Generic;
using System.Xml;

using Miratia.WISCE.Common;
using Miratia.WISCE.Common.ICore;

namespace Miratia.WISCE.Core
{
    /// <summary>
    /// Value keeping of DataElement: a bit field's values are its bits of its register's values,
    /// kept in step both ways, and the register is what goes to and from the device.
    /// </summary>
    public partial class DataElement
    {
        /// <summary>
        /// Reads the definition (the name) of a diagram port's element from the port's XML element.
        /// </summary>
        public void ReadXmlSchema(XmlReader reader)
        {
            m_definition = new DataElementDef { Name = reader.GetAttribute("Name") ?? "" };
        }

        /// <summary>
        /// Reads the value of a diagram port's element from the port's XML element, where it has one.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            ulong value;
            if (StringUtils.TryParseValue(reader.GetAttribute("Value"), out value))
                UserValue = value;
        }

        public uint Index
        {
            get { return m_index; }
        }

        /// <summary>
        /// The register that holds this element: the element itself for a register, the register
        /// for one of its bit fields.
        /// </summary>
        public DataElement Base()
        {
            return (m_parent == null || m_parent == this) ? this : m_parent.Base();
        }

        /// <summary>
        /// True for an element without a definition of its own.
        /// </summary>
        public bool Basic
        {
            get { return m_definition == m_defaultDefinition; }
        }

        public bool Settable
        {
            get { return (m_definition.Flags & DataElementFlags.Writable) != 0; }
        }

        protected uint BoxModelBits
        {
            get { return 0; }
        }

        public ulong GetValue()
        {
            return m_userValue;
        }

        public ulong GetCallerValue()
        {
            return m_userValue;
        }

        protected ulong Masks(DataElement parent)
        {
            return m_definition.Mask;
        }

        protected ulong DefaultValueForIndex(uint index)
        {
            return m_definition.DefaultValue;
        }

        /// <summary>
        /// The value history; it starts with the element's first value as both latest and
        /// previous, so a new element is clean.
        /// </summary>
        public DataElementValueCollection GetValues(bool create)
        {
            if (m_values == null && create)
                m_values = new DataElementValueCollection(m_definition.ValueMap == null ? new DataElementValue[0] : m_definition.ValueMap.ToValues()) { Latest = m_userValue, PreviousValue = m_userValue, IsDefault = m_userValue == DefaultValue };
            return m_values;
        }

        /// <summary>
        /// No definition is chosen by value in a device file's register map.
        /// </summary>
        protected DataElementDef GetDefinition(ulong value)
        {
            return null;
        }

        protected uint? GetResetKeyValue(ulong key)
        {
            return null;
        }

        protected int GetDataWidth(int bits)
        {
            return bits / 8;
        }

        public uint[] GetData()
        {
            return new uint[] { (uint)m_userValue };
        }

        /// <summary>
        /// The bits of this element that belong to key (all of them for NoKey).
        /// </summary>
        protected ulong MaskAndValueFromKey(BitFieldKeys key)
        {
            if (key == BitFieldKeys.None || FieldCount == 0)
                return GetMask();
            ulong mask = 0;
            foreach (DataElement field in Fields)
                if (field.Key == key)
                    mask |= field.GetMask();
            return mask;
        }

        protected ulong MaskAndValueFromAtomicKey(BitFieldKeys key)
        {
            return 0;
        }

        protected ulong _Key(bool atomic)
        {
            return (ulong)Key;
        }

        public void UpdateValue(DataElement fromElement, ulong value)
        {
            UpdateValue(fromElement, value, DataElementValueCollection.MinIndex);
        }

        /// <summary>
        /// Takes a value the device holds: caller and device value, latest and previous value,
        /// and the same for each field's bits.
        /// </summary>
        public void UpdateValue(DataElement fromElement, ulong value, uint index)
        {
            m_deviceValue = value;
            m_userValue = value;
            Values.Latest = value;
            Values.PreviousValue = value;
            Values.IsDefault = value == DefaultValue;
            foreach (DataElement field in Fields)
                field.UpdateValue(fromElement, field.MaskValue(value), index);
        }

        /// <summary>
        /// Keeps register and fields in step after a value is set on one of them.
        /// </summary>
        protected void PropagateValue(ulong value, SetOperation operation)
        {
            DataElement register = Base();
            if (register != this)
            {
                // a register not yet read holds a placeholder value: read it from the device first
                if (operation != SetOperation.Read && register.m_status == WM_RESULT.WMR_PENDING && m_region != null)
                {
                    register.Read(register);
                    m_userValue = value;
                }
                ulong mask = GetMask();
                register.m_userValue = (register.m_userValue & ~mask) | ((value << (int)GetShift(this)) & mask);
                if (operation == SetOperation.Read)
                    register.m_deviceValue = (register.m_deviceValue & ~mask) | ((value << (int)GetShift(this)) & mask);
                return;
            }
            foreach (DataElement field in Fields)
            {
                field.m_userValue = field.MaskValue(value);
                if (operation == SetOperation.Read)
                    field.m_deviceValue = field.m_userValue;
            }
        }
    }
}
