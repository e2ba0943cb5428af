/*
 * Describes one field of a DSP data definition: a scalar or an array (when Count is nonzero), or a
 * structure through the DSPStructureDef subclass. It holds descriptive text, a BitField with the
 * layout, and visibility and writeability settings. It converts itself to and from XML: attributes
 * first, then child elements written and read through the virtual WriteElements and ReadElement
 * hooks, so a subclass can add its own elements to the same element. ReadXml reads every attribute
 * before descending and falls back to fixed defaults for any that are missing.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Miratia.WISCE.Common;
using Miratia.WISCE.DTOs.Fields;

namespace Miratia.WISCE.DTOs.Algorithms
{
    [Serializable()]
    public class DSPFieldDef : BaseDTO, IXmlSerializable
    {
        #region Member Variables

        /// <summary>
        /// Only the Count setter changes this flag, so it always agrees with m_count.
        /// </summary>
        bool m_isArray;
        BitField m_field;
        int m_count;

        #endregion

        #region Constructor / Destructor

        public DSPFieldDef()
        {
        }

        public DSPFieldDef(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Name is copied once from the field, so renaming the BitField later does not rename this
        /// definition; a null field throws NullReferenceException.
        /// </summary>
        public DSPFieldDef(BitField field)
        {
            Field = field;
            Name = field.Name;
        }

        /// <summary>
        /// Field and Name are set by the chained constructor first, then Count; a count of 4 makes
        /// IsArray true, a count of 0 leaves it false.
        /// </summary>
        public DSPFieldDef(BitField field, int count)
            : this(field)
        {
            Count = count;
        }

        #endregion

        #region Methods

        public bool IsArray()
        {
            return m_isArray;
        }

        public bool IsStructure()
        {
            // Being a structure depends only on the runtime type, so a structure with a nonzero
            // Count is both a structure and an array.
            return this is DSPStructureDef;
        }

        #endregion

        #region Public Properties

        public FieldTypes Type { get ; set ; }

        public string Name { get ; set ; }

        public string ShortName { get ; set ; }

        public bool ShortNameParsed { get ; set ; }

        public bool Combine { get ; set ; }

        public bool CombineParsed { get; set; }

        public bool Unsecured { get ; set ; }

        [System.ComponentModel.TypeConverter(typeof(Miratia.WISCE.DTOs.TypeConverters.DTOTypeConverter<FieldVisibility>))]
        public FieldVisibility Visibility { get ; set ; }

        public BitField Field
        {
            get
            {
                return m_field;
            }
            set
            {
                m_field = value;
            }
        }

        /// <summary>
        /// Name of the data object (C field or structure) the definition describes.
        /// </summary>
        public string DataObjDefRef { get; set; }

        public string DataObjDefDescription { get; set; }

        /// <summary>
        /// The C type name of the field.
        /// </summary>
        public string FieldType { get; set; }

        /// <summary>
        /// Byte offset of the field in its structure, as text.
        /// </summary>
        public string FieldOffsetDescription { get; set; }

        /// <summary>
        /// Position of the field in its structure, from 1; set when the field is added.
        /// </summary>
        public int FieldIndex { get; set; }

        /// <summary>
        /// Element count and dimension count of an array ("32n2").
        /// </summary>
        public string ArrayLength { get; set; }

        /// <summary>
        /// The description text of the field.
        /// </summary>
        public string DescriptorString
        {
            get { return DataObjDefDescription; }
        }

        /// <summary>
        /// The algorithm revision the field belongs to; null for every revision.
        /// </summary>
        public uint? ApplicableRevision { get; set; }

        /// <summary>
        /// The field's visibility in other revisions, by revision.
        /// </summary>
        public System.Collections.Generic.Dictionary<uint, VisibilityType> Revisions { get; set; }

        /// <summary>
        /// The first default of the bit field; an empty default when there is none.
        /// </summary>
        public Default Defaults
        {
            // When there is no default, a fresh Default is built on each call, so changes made to
            // it are not kept.
            get { return m_field != null && m_field.Default != null && m_field.Default.Count > 0 ? m_field.Default[0] : new Default(); }
        }

        /// <summary>
        /// The value of the field in an algorithm definition: the definition's property of the
        /// field's name (e.g. Name), else the field's description; null when the field belongs to
        /// another revision.
        /// </summary>
        public object GetFieldValue(DSPAlgorithmDTO algorithm, uint? revision)
        {
            // A null ApplicableRevision matches every revision; otherwise only the exact revision
            // matches, so a null revision argument returns null for a revision-specific field.
            if (ApplicableRevision != null && ApplicableRevision != revision)
            {
                return null;
            }
            // Looks up a public property whose name matches Name exactly on the algorithm's
            // runtime type; for a field named "Name" this returns the algorithm's Name, and with
            // no match the description text is returned.
            System.Reflection.PropertyInfo property = Name == null ? null : algorithm.GetType().GetProperty(Name);
            return property != null ? property.GetValue(algorithm, null) : DescriptorString;
        }

        public WritableLevelType FieldMappingWriteable { get; set; }

        public WritableLevelType FieldWriteable { get; set; }

        public VisibilityType FieldVisibility { get; set; }

        public int Count
        {
            get
            {
                return m_count;
            }
            set
            {
                m_count = value;

                // Any nonzero value, negative included, marks the field as an array.
                if (m_count != 0)
                {
                    m_isArray = true;
                }
                else
                {
                    m_isArray = false;
                }
            }
        }

        [XmlIgnore]
        public int Boundary
        {
            get
            {
                // For non-bitfield types the result is the type's bit width modulo End: ByteLength
                // 2 and End 12 give 16 % 12 = 4; an End of 0 throws DivideByZeroException, and a
                // null Field throws NullReferenceException.
                if (!Field.Type.TypeOfField.Equals(FieldTypes.BitField))
                {
                    return ((Field.Type.ByteLength * 8)%Field.End);
                }

                // Bit fields measure the distance from End to the next 32-bit boundary, or to 64
                // from End 32 up: End 20 gives 12, End 32 gives 32, End 40 gives 24.
                if (Field.End < 32)
                {
                    return ((32 - Field.End));
                }

                return ((64 - Field.End));
            }
        }
        #endregion

        #region IXmlSerializable Members

        public void WriteXml(XmlWriter writer)
        {
            this.WriteAttributeBool(writer, "name", Name);
            this.WriteAttributeBool(writer, "shortName", ShortName);
            this.WriteAttributeBool(writer, "dataObjDefRef", DataObjDefRef);
            this.WriteAttributeBool(writer, "description", DataObjDefDescription);
            this.WriteAttributeBool(writer, "fieldType", FieldType);
            this.WriteAttributeBool(writer, "offset", FieldOffsetDescription);
            this.WriteAttributeBool(writer, "arrayLength", ArrayLength);
            // The enum and number attributes are always written, even at their default values, so
            // ReadXml's fallbacks only apply to data written some other way.
            writer.WriteAttributeString("type", Type.ToString());
            writer.WriteAttributeString("count", XmlConvert.ToString(m_count));
            writer.WriteAttributeString("index", XmlConvert.ToString(FieldIndex));
            writer.WriteAttributeString("visibility", FieldVisibility.ToString());
            writer.WriteAttributeString("writeable", FieldWriteable.ToString());
            writer.WriteAttributeString("mappingWriteable", FieldMappingWriteable.ToString());
            // Child elements must come last, because an XmlWriter cannot add attributes once
            // element content has started.
            WriteElements(writer);
        }

        /// <summary>
        /// Writes the child elements, after every attribute.
        /// </summary>
        protected virtual void WriteElements(XmlWriter writer)
        {
            // A null Field or Visibility is left out; ReadXml then leaves the matching member as
            // it was.
            if (m_field != null) Serialization.Serialize(writer, m_field, "BitField");
            if (Visibility != null) Serialization.Serialize(writer, Visibility, "Visibility");
        }

        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            // GetAttribute returns null for an absent attribute, so missing text attributes become
            // null.
            Name = reader.GetAttribute("name");
            ShortName = reader.GetAttribute("shortName");
            DataObjDefRef = reader.GetAttribute("dataObjDefRef");
            DataObjDefDescription = reader.GetAttribute("description");
            FieldType = reader.GetAttribute("fieldType");
            FieldOffsetDescription = reader.GetAttribute("offset");
            ArrayLength = reader.GetAttribute("arrayLength");
            // Missing attributes fall back to UNKNOWN, 0, User and Read. Count goes through its
            // setter, so IsArray follows the value read.
            Type = DTOExtensions.Parse<FieldTypes>(reader.GetAttribute("type") ?? "UNKNOWN");
            Count = XmlConvert.ToInt32(reader.GetAttribute("count") ?? "0");
            FieldIndex = XmlConvert.ToInt32(reader.GetAttribute("index") ?? "0");
            FieldVisibility = DTOExtensions.Parse<VisibilityType>(reader.GetAttribute("visibility") ?? "User");
            FieldWriteable = DTOExtensions.Parse<WritableLevelType>(reader.GetAttribute("writeable") ?? "Read");
            FieldMappingWriteable = DTOExtensions.Parse<WritableLevelType>(reader.GetAttribute("mappingWriteable") ?? "Read");
            // The reader is still on the start element here, because GetAttribute does not move
            // it. An empty element is consumed whole and the reader ends up after it.
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }
            reader.ReadStartElement();
            // MoveToContent skips whitespace and comments and stops at the closing tag. Each
            // ReadElement call must consume its entire element, or this loop would never advance.
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                ReadElement(reader);
            }
            reader.ReadEndElement();
        }

        /// <summary>
        /// Reads the child element the reader is on, skipping unknown ones.
        /// </summary>
        protected virtual void ReadElement(XmlReader reader)
        {
            // Unrecognised children are skipped whole, so extra elements do not stop the read.
            if (reader.LocalName == "BitField")
                m_field = Serialization.Deserialize<BitField>(reader);
            else if (reader.LocalName == "Visibility")
                Visibility = Serialization.Deserialize<FieldVisibility>(reader);
            else
                reader.Skip();
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        #endregion

        #region Equality Functions

        /// <summary>
        /// Compares only name, data object reference, C type name, field type, count and index;
        /// Field, visibility, writeability and revisions do not take part.
        /// </summary>
        public bool Equals(DSPFieldDef other)
        {
            return other != null && Name == other.Name && DataObjDefRef == other.DataObjDefRef && FieldType == other.FieldType
                && Type == other.Type && Count == other.Count && FieldIndex == other.FieldIndex;
        }

        public override string ToString()
        {
            // Falls back to DataObjDefRef when Name is null; when both are null, the result is
            // null.
            return Name ?? DataObjDefRef;
        }

        #endregion
    }
}

namespace Miratia.WISCE.DTOs.Algorithms
{
    /// <summary>
    /// How far the DSP side may write a field.
    /// </summary>
    public enum WritableLevelType
    {
        /// <summary>
        /// Read is the enum's zero value, and ReadXml also uses it when a writeable attribute is
        /// missing.
        /// </summary>
        Read,
        ReadWrite,
    }
}
