/*
 * Reads and writes one register element through custom XML serialization. Scalar settings travel
 * as attributes, while Access, Default and BitField travel as child elements, each handled by its
 * own XmlSerializer. ReadXml clears the child members, fills them from whichever children appear
 * and skips unknown ones. WriteXml emits the attributes first and then the children in the order
 * Access, Default, BitFields, optionally sorted by top bit according to an application setting.
 * IsReadable and IsWritable derive access from the optional Access child.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections.Generic;
using Convert = System.Convert;
using Comparer = System.Collections.Comparer;
namespace Miratia.WISCE.DTOs.Fields
{
    /// <summary>
    /// XML serialization helper class for the WISCE Register file format.
    /// </summary>
    [Serializable]
    public class Register : BaseDTO, IXmlSerializable
    {
        /// <summary>
        /// These are bit flags: every member except None and ReadWrite is a single distinct bit,
        /// and ReadWrite is Read | Write, 0x1 | 0x2 = 0x3, so values combine with | and are tested
        /// with &amp;.
        /// </summary>
        [Flags]
        public enum Flags
        {
            None = 0x0,
            Read = 0x1,
            Write = 0x2,
            ReadWrite = Read | Write,
            Internal = 0x8,
            Reset = 0x10,
            Spare = 0x20,
            Reserved = 0x40,
            Volatile = 0x80,
            Phantom = 0x100,
            Template = 0x200,
            Dual = 0x400,
            MetalMask = 0x800,
            ReadAsZero = 0x1000,
            DuplicateBit = 0x2000,
            MultiSetWrite = 0x4000,
            MultiSetRead = 0x8000,
            ConfigSel = 0x10000,
            Unsecured = 0x20000,
            Combine = 0x40000,
            NotUsed = 0x80000,
            SoftReset = 0x100000,
            Test = 0x200000
        }

        uint m_addressField;
        string m_nameField;
        string m_descriptionField;
        string m_configMaskField;
        bool m_spareField;
        bool m_notUsedField;
        bool m_multiSetWriteField;
        bool m_multiSetReadField;
        Default m_defaultField;
        Access m_accessField;
        List<BitField> m_bitFieldFields;

        public uint Address
        {
            get { return m_addressField; }
            set { m_addressField = value; }
        }

        public string Name
        {
            get { return m_nameField; }
            set { m_nameField = value; }
        }

        public string Description
        {
            get { return m_descriptionField; }
            set { m_descriptionField = value; }
        }

        public string ConfigMask
        {
            get { return m_configMaskField; }
            set { m_configMaskField = value; }
        }

        public bool Spare
        {
            get { return m_spareField; }
            set { m_spareField = value; }
        }

        public bool NotUsed
        {
            get { return m_notUsedField; }
            set { m_notUsedField = value; }
        }

        public bool MultiSetWrite
        {
            get { return m_multiSetWriteField; }
            set { m_multiSetWriteField = value; }
        }

        public bool MultiSetRead
        {
            get { return m_multiSetReadField; }
            set { m_multiSetReadField = value; }
        }

        public Default Default
        {
            get { return m_defaultField; }
            set { m_defaultField = value; }
        }

        public Access Access
        {
            get { return m_accessField; }
            set { m_accessField = value; }
        }

        /// <summary>
        /// A register with no Access element can be read and written.
        /// </summary>
        [XmlIgnore]
        public bool IsReadable
        {
            get { return m_accessField == null || m_accessField.Read; }
        }

        [XmlIgnore]
        public bool IsWritable
        {
            // Follows the same rule as IsReadable, using the Write flag of Access.
            get { return m_accessField == null || m_accessField.Write; }
        }

        public List<BitField> BitFields
        {
            get { return m_bitFieldFields; }
            set { m_bitFieldFields = value; }
        }

        /// <summary>
        /// Reorders the list in place, so anyone holding the same list sees the new order; a null
        /// list is left as is.
        /// </summary>
        void SortBitFields()
        {
            if (m_bitFieldFields != null)
                m_bitFieldFields.Sort(CompareBitFieldsByTopBit);
        }

        /// <summary>
        /// Orders by top bit only, ascending: if GetMinMaxBits gives tops 7 and 3, the field with
        /// top 3 comes first. Min bits are ignored, so fields sharing a top bit compare equal, and
        /// because List.Sort is not stable their relative order may change.
        /// </summary>
        private static int CompareBitFieldsByTopBit(BitField fieldX, BitField fieldY)
        {
            UInt64 minBitX, topBitX, minBitY, topBitY;
            fieldX.GetMinMaxBits(out minBitX, out topBitX);
            fieldY.GetMinMaxBits(out minBitY, out topBitY);
            return ((System.Collections.IComparer)Comparer.Default).Compare(topBitX, topBitY);
        }

        #region IXmlSerializable Members

        public void ReadXml(XmlReader reader)
        {
            // Address is parsed as decimal, matching the uint.ToString that WriteXml writes; text
            // that is not decimal digits throws FormatException.
            this.m_addressField = Convert.ToUInt32(reader.GetAttribute("Address"), 10);
            this.m_nameField = reader.GetAttribute("Name");
            this.m_descriptionField = reader.GetAttribute("Description");
            this.m_configMaskField = reader.GetAttribute("ConfigMask");

            // Each flag is assigned only when its attribute is present and non-empty; otherwise
            // the field keeps the value it already had, which is false on a new instance.
            // Convert.ToBoolean accepts True or False in any letter case, matching what WriteXml
            // writes, and throws on other text such as 1.
            string str = reader.GetAttribute("Spare");
            if (str != null && str.Length > 0)
                this.m_spareField = Convert.ToBoolean(str);

            str = reader.GetAttribute("NotUsed");
            if (str != null && str.Length > 0)
                this.m_notUsedField = Convert.ToBoolean(str);

            str = reader.GetAttribute("MultiSetWrite");
            if (str != null && str.Length > 0)
                this.m_multiSetWriteField = Convert.ToBoolean(str);

            str = reader.GetAttribute("MultiSetRead");
            if (str != null && str.Length > 0)
                this.m_multiSetReadField = Convert.ToBoolean(str);

            // Unlike the flags, the child members are cleared first, so children absent from this
            // element end up null instead of keeping earlier values.
            this.m_bitFieldFields = null;
            this.m_accessField = null;
            this.m_defaultField = null;

            // Puts the reader back on the element node in case it sits on an attribute, so
            // IsEmptyElement and ReadStartElement apply to the register element itself.
            reader.MoveToElement();

            // A self-closing element has no children and no end tag, so Read steps past it and the
            // child members stay null.
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }

            reader.ReadStartElement();

            // Each pass either hands a child element to its serializer, which consumes it whole,
            // or steps over one ignorable node; anything else, such as text, is rejected.
            // Children are read up to this element's own end tag.
            while (reader.MoveToContent() != XmlNodeType.EndElement && reader.EOF != true)
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case "Access":
                            {
                                // If Access appears more than once, the last one read wins; the
                                // same holds for Default.
                                XmlSerializer serializer = new XmlSerializer(typeof(Access));
                                this.m_accessField = (Access)serializer.Deserialize(reader);
                                break;
                            }
                        case "Default":
                            {
                                XmlSerializer serializer = new XmlSerializer(typeof(Default));
                                this.m_defaultField = (Default)serializer.Deserialize(reader);
                                break;
                            }
                        case "BitField":
                            {
                                // The list is created only on the first BitField, so a register
                                // without bit fields keeps null and WriteXml then writes none.
                                if (m_bitFieldFields == null)
                                    m_bitFieldFields = new List<BitField>();
                                XmlSerializer deserializer = new XmlSerializer(typeof(BitField));
                                m_bitFieldFields.Add((BitField)deserializer.Deserialize(reader));
                                break;
                            }
                        default://Skip this node as it is unknown to the current version of the application
                            {
                                reader.Skip();
                                break;
                            }
                    }
                }
                else if (reader.NodeType == XmlNodeType.Whitespace || reader.NodeType == XmlNodeType.None)//Ignore it.
                    reader.Read();
                else
                    throw new InvalidOperationException("Deserialization sequence error. Tag name containing text '" + reader.Value.ToString() + "' and of type " + reader.NodeType.ToString() + " was not expected.");
            }

            // Consumes this element's end tag, leaving the reader on the node after the register.
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            // Address is always written, in decimal. Name and ConfigMask are written whenever they
            // are non-null, even if empty, while Description is dropped when it is only
            // whitespace.
            writer.WriteAttributeString("Address", m_addressField.ToString());
            if (this.m_nameField != null) writer.WriteAttributeString("Name", m_nameField);
            if (this.m_descriptionField != null && m_descriptionField.Trim().Length > 0) writer.WriteAttributeString("Description", m_descriptionField);
            if (this.m_configMaskField != null) writer.WriteAttributeString("ConfigMask", m_configMaskField);
            // Flags are written only when true, so a false flag is absent from the output and
            // ReadXml leaves it at its default.
            if (m_spareField) writer.WriteAttributeString("Spare", m_spareField.ToString());
            if (m_notUsedField) writer.WriteAttributeString("NotUsed", m_notUsedField.ToString());
            if (m_multiSetWriteField) writer.WriteAttributeString("MultiSetWrite", m_multiSetWriteField.ToString());
            if (m_multiSetReadField) writer.WriteAttributeString("MultiSetRead", m_multiSetReadField.ToString());
            if (m_accessField != null)
            {
                var serializer = new XmlSerializer(typeof (Access));
                // Children use the base class's s_namespace namespaces and are written in the
                // fixed order Access, Default, then bit fields.
                serializer.Serialize(writer, this.m_accessField, s_namespace);
            }
            if (m_defaultField != null)
            {
                var serializer = new XmlSerializer(typeof (Default));
                serializer.Serialize(writer, this.m_defaultField, s_namespace);
            }
            if (m_bitFieldFields != null)
            {
                // When SortRegisters is on, sorting happens in place before writing, so saving
                // also changes the order of BitFields on this object.
                if (Settings.Default.SortRegisters)
                    this.SortBitFields();
                // One serializer is built and reused for every bit field in the list.
                XmlSerializer serializer = new XmlSerializer(typeof(BitField));
                foreach (BitField bitField in this.m_bitFieldFields)
                    serializer.Serialize(writer, bitField, s_namespace);
            }
        }

        public XmlSchema GetSchema() { return (null); }

        #endregion
    }
}
