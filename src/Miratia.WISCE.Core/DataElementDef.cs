using System;
using System.Collections.Generic;

using Miratia.WISCE.Common;
using Miratia.WISCE.DTOs.Fields;

namespace Miratia.WISCE.Core
{
    /// <summary>
    /// Access a register definition grants, taken from the device file's Access element.
    /// </summary>
    public enum Access_Type
    {
        DATA,
        READ,
        WRITE,
        READWRITE
    }

    /// <summary>
    /// Definition of one register or bit field of a region: where it sits, how wide it is, its
    /// default and its value labels. A register definition holds the definitions of its fields.
    /// </summary>
    public class DataElementDef : IDisposable
    {
        public static readonly DataElementDef DefaultDefinition = new DataElementDef();
        public const BitFieldKeys AtomicRegisterKey = BitFieldKeys.None;
        public const ulong AllfieldsMask = 0xFFFFFFFFFFFFFFFF;

        private Access_Type m_accessType = Access_Type.READWRITE;
        private List<DataElementDef> m_fields = new List<DataElementDef>();

        public DataElementDef()
        {
            Name = "";
            Width = DataRegionDef.DefaultBitWidth;
        }

        public DataElementDef(DataRegionDef region, Register reg)
            : this(region, reg, reg.IsReadable && reg.IsWritable ? Access_Type.READWRITE : reg.IsReadable ? Access_Type.READ : reg.IsWritable ? Access_Type.WRITE : Access_Type.DATA)
        {
        }

        public DataElementDef(DataRegionDef region, Register reg, Access_Type accessType)
        {
            Index = reg.Address;
            Address = reg.Address;
            Name = reg.Name;
            Description = reg.Description;
            Width = region == null ? DataRegionDef.DefaultBitWidth : region.BitWidth;
            AccessType = accessType;
            Flags |= DataElementFlags.Register;
            if (reg.Default != null && !string.IsNullOrEmpty(reg.Default.ValueString))
                DefaultValue = StringUtils.ParseValue(reg.Default.ValueString) & Mask;
            if (reg.BitFields != null)
                foreach (BitField field in reg.BitFields)
                    m_fields.Add(new DataElementDef(this, field));
        }

        /// <summary>
        /// A bit field of a register: it takes the field's bits, and its default from the
        /// register's default. A field without its own Access element shares the register's.
        /// </summary>
        public DataElementDef(DataElementDef register, BitField field)
        {
            Index = register.Index;
            Address = register.Address;
            Name = field.Name;
            Description = field.Description;
            Field = field;
            Width = (uint)field.Width;
            Shift = (uint)field.StartBit;
            Bit = Shift;
            AccessType = field.Access == null ? register.AccessType : (field.Access.Read && field.Access.Write) ? Access_Type.READWRITE : field.Access.Read ? Access_Type.READ : field.Access.Write ? Access_Type.WRITE : Access_Type.DATA;
            DefaultValue = (register.DefaultValue & Mask) >> (int)Shift;
            if (field.Type != null && field.Type.Compound != null && field.Type.Compound.CompoundValues != null)
                ValueMap = new ValueMap(field.Type.Compound.CompoundValues);
        }

        public uint Index { get; set; }
        public uint Address { get; set; }
        public uint Bit { get; set; }
        public string Meaning { get; set; }
        public Field Field { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public uint Width { get; set; }
        public uint Shift { get; set; }
        public ulong DefaultValue { get; set; }
        public ValueMap ValueMap { get; set; }
        public string ResetKey { get; set; }
        public DataElementFlags Flags { get; set; }
        public bool Addressable { get { return (Flags & DataElementFlags.Register) != 0; } }
        public List<DataElementDef> Fields { get { return m_fields; } }

        public Access_Type AccessType
        {
            get { return m_accessType; }
            set
            {
                m_accessType = value;
                Flags &= ~(DataElementFlags.Readable | DataElementFlags.Writable);
                if (value == Access_Type.READ || value == Access_Type.READWRITE)
                    Flags |= DataElementFlags.Readable;
                if (value == Access_Type.WRITE || value == Access_Type.READWRITE)
                    Flags |= DataElementFlags.Writable;
            }
        }

        /// <summary>
        /// The element's bits within its register.
        /// </summary>
        public ulong Mask
        {
            get { return (Width >= 64 ? ulong.MaxValue : ((1ul << (int)Width) - 1)) << (int)Shift; }
        }

        public void Dispose()
        {
            foreach (DataElementDef field in m_fields)
                field.Dispose();
            m_fields.Clear();
        }
    }

    /// <summary>
    /// Labels of a field's values (its compound values), each covering a range of values.
    /// </summary>
    public class ValueMap
    {
        private List<CompoundValue> m_values;

        public ValueMap(List<CompoundValue> values)
        {
            m_values = values;
        }

        /// <summary>
        /// The label of the range holding value, or null; id gets the range's position.
        /// </summary>
        public string Lookup(ulong value, out uint id)
        {
            id = 0;
            for (int i = 0; i < m_values.Count; i++)
                if (m_values[i].ValueMin <= value && value <= m_values[i].ValueMax)
                {
                    id = (uint)i;
                    return m_values[i].Label;
                }
            return null;
        }

        public Miratia.WISCE.Common.ICore.DataElementValue[] ToValues()
        {
            return m_values.ConvertAll(v => new Miratia.WISCE.Common.ICore.DataElementValue(v.ValueMin, v.Label)).ToArray();
        }

        public string Value(uint id)
        {
            return m_values[(int)id].Label;
        }
    }
}
