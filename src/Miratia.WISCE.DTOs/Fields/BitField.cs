/*
 * Describes one register bit field (names, description, option flags, bit position and width,
 * register address and nested value objects) and reads it from and writes it to XML. ReadXml takes
 * scalar values from attributes and the nested objects from child elements via
 * Serialization.Deserialize, while WriteXml hands the element to WriteXmlInternalTop. The occupied
 * bit range is stored only as Top and Width, and StartBit, EndBit, End, GetMinMaxBits and BitMask
 * each derive it from those two on every call. A field can gather other fields through
 * AddDuplicate, which flags each added one as a duplicate, and GetFlags folds the boolean options
 * into a Register.Flags value.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;

using Miratia.WISCE.DTOs.TypeConverters;
using System.ComponentModel;

namespace Miratia.WISCE.DTOs.Fields
{
    [Serializable]
    [LicenseProvider(typeof(DTOLicenceProvider))]
    public class BitField : Field, IXmlSerializable
    {
        private string m_nameField;

        private string m_shortNameField;

        private string m_descriptionField;

        private string m_configMaskField;

        private string m_prefixField;

        private bool m_volatileField;

        private bool m_phantomField;

        private bool m_metalMaskField;

        private bool m_testField;

        private bool m_softResetField;

        private bool m_configSelectorField;

        private bool m_spareField;

        private bool m_notUsedField;

        private bool m_combine;

        private bool m_isUnsecured;

        /// <summary>
        /// Null until a Default attribute or the first Default child element supplies it; child
        /// elements append to the list rather than replacing it.
        /// </summary>
        private System.Collections.Generic.List<Default> m_defaultFields;

        private FieldType m_fieldTypeField;

        private BitFieldUnits m_unitsField;
        
        private Access m_accessField;

        private BitFieldReset m_resetField;

        private BitFieldKey m_keyField;

        /// <summary>
        /// Index of the highest bit the field occupies; together with m_width it fixes the range
        /// m_top - m_width + 1 through m_top.
        /// </summary>
        private int m_top;

        /// <summary>
        /// Number of bits in the field; 1 means a single bit at m_top.
        /// </summary>
        private int m_width;

        private int m_base;

        /// <summary>
        /// Fields registered through AddDuplicate; stays null until the first one is added.
        /// </summary>
        private System.Collections.Generic.List<BitField> m_duplicates;

        /// <summary>
        /// Assigned only through the Master property within this class.
        /// </summary>
        private BitField m_master;

        /// <summary>
        /// Filled from the RegisterAddress attribute by the ToUInt32 extension and shown in hex
        /// through UInt32HexTypeConverter.
        /// </summary>
        private uint m_registerAddress;

        private FieldVisibility m_visibility;

        private FieldControlType m_controlType;

        /// <summary>
        /// Becomes true only when this instance is passed to another field's AddDuplicate; nothing
        /// in the class clears it again.
        /// </summary>
        private bool m_isDuplicate;

        private bool m_maskCalculated;

        /// <summary>
        /// The licence check runs once before the type is first used, so a failed check surfaces as
        /// a TypeInitializationException wrapping a LicenseException on the first touch of
        /// BitField.
        /// </summary>
        static BitField()
        {
            LicenseManager.Validate(typeof(BitField));
        }

        public override string Name
        {
            get { return m_nameField; }
            set { m_nameField = value; }
        }

        public string ShortName
        {
            get { return m_shortNameField; }
            set { m_shortNameField = value; }
        }

        /// <summary>
        /// Always reports true and discards any value assigned, so it carries no state.
        /// </summary>
        public bool ShortNameParsed
        {
            get { return true; }
            set { /* Do nothing. */}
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

		public string Prefix
		{
			get { return m_prefixField; }
			set { m_prefixField = value; }
		}

        public bool Volatile
        {
            get { return m_volatileField; }
            set { m_volatileField = value; }
        }

        public bool Phantom
        {
            get { return m_phantomField; }
            set { m_phantomField = value; }
        }

        public bool MetalMask
        {
            get { return m_metalMaskField; }
            set { m_metalMaskField = value; }
        }

        public bool Test
        {
            get { return m_testField; }
            set { m_testField = value; }
        }

        public bool SoftReset
        {
            get { return m_softResetField; }
            set { m_softResetField = value; }
        }

        public bool ConfigSelector
        {
            get { return m_configSelectorField; }
            set { m_configSelectorField = value; }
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

        public bool Combine
        {
            get { return m_combine; }
            set { m_combine = value; }
        }

        /// <summary>
        /// Like ShortNameParsed, always true; assignments are ignored.
        /// </summary>
        public bool CombineParsed
        {
            get { return true; }
            set { /* Do nothing. */ }
        }

        public bool Unsecured
        {
            get { return m_isUnsecured; }
            set { m_isUnsecured = value; }
        }

        [TypeConverter(typeof(DTOTypeConverter<Default>))]
        public List<Default> Default
        {
            get { return m_defaultFields; }
            set { m_defaultFields = value; }
        }

        [TypeConverter(typeof(DTOTypeConverter<FieldType>))]
        public FieldType Type
        {
            get { return m_fieldTypeField; }
            set { m_fieldTypeField = value; }
        }

        [TypeConverter(typeof(DTOTypeConverter<BitFieldUnits>))]
        public BitFieldUnits Units
        {
            get { return m_unitsField; }
            set { m_unitsField = value; }
        }

        [TypeConverter(typeof(DTOTypeConverter<Access>))]
        public Access Access
        {
            get { return m_accessField; }
            set { m_accessField = value; }
        }

        [TypeConverter(typeof(DTOTypeConverter<BitFieldReset>))]
        public BitFieldReset Reset
        {
            get { return m_resetField; }
            set { m_resetField = value; }
        }

        [TypeConverter(typeof(DTOTypeConverter<BitFieldKey>))]
        public BitFieldKey Key
        {
            get { return m_keyField; }
            set { m_keyField = value; }
        }

        /// <summary>
        /// Highest bit index of the field; changing Top or Width changes StartBit, EndBit, End and
        /// BitMask at once because none of them is cached.
        /// </summary>
        public int Top
        {
            get { return m_top; }
            set { m_top = value; }
        }

        /// <summary>
        /// A plain stored value kept out of XML; it is not derived from Top and Width and ReadXml
        /// never sets it, so it can differ from StartBit.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int Bottom
        {
            get;
            set;
        }

        public int Width
        {
            get { return m_width; }
            set { m_width = value; }
        }
        
        public int Base
        {
            get { return m_base; }
            set { m_base = value; }
        }

        /// <summary>
        /// One past the top bit: the number of bits the field spans from bit 0.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int End
        {
            get { return m_top + 1; }
        }

        /// <summary>
        /// Lowest occupied bit, clamped at 0 so an over-wide field never yields a negative index:
        /// Top 7 with Width 4 gives 4, while Top 2 with Width 5 gives 0 instead of -2.
        /// </summary>
        public override int StartBit
        {
            get { return Math.Max(0, m_top - m_width + 1); }
        }

        /// <summary>
        /// Same as Top; the field's bits run from StartBit up to and including this index.
        /// </summary>
        public override int EndBit
        {
            get { return m_top; }
        }

        /// <summary>
        /// Lowest and highest bit of the field.
        /// </summary>
        public void GetMinMaxBits(out UInt64 minBit, out UInt64 topBit)
        {
            topBit = (UInt64)m_top;
            // Uses the same clamp as StartBit, so Top 7 with Width 4 yields minBit 4 and topBit 7.
            minBit = (UInt64)Math.Max(0, m_top - m_width + 1);
        }

        /// <summary>
        /// Recomputed from Top and Width on each read, e.g. Top 7 with Width 4 gives 0xF0.
        /// </summary>
        public UInt64 BitMask
        {
            get
            {
                return MakeBitMask(Top, Width);
            }
        }

        public BitField Master
        {
            get { return m_master; }
            set { m_master = value; }
        }

        public bool IsDuplicate
        {
            get { return m_isDuplicate; }
        }

        [TypeConverter(typeof(UInt32HexTypeConverter))]
        public uint RegisterAddress
        {
            get { return m_registerAddress; }
            set { m_registerAddress = value; }
        }

        [TypeConverter(typeof(DTOTypeConverter<FieldVisibility>))]
        public FieldVisibility Visibility
        {
            get { return m_visibility; }
            set { m_visibility = value; }
        }

        [TypeConverter(typeof(DTOTypeConverter<FieldControlType>))]
        public FieldControlType ControlType
        {
            get { return m_controlType; }
            set { m_controlType = value; }
        }
        
        /// <summary>
        /// Positions itself on the element, then reads attributes into fields before reading child
        /// elements, so a child element such as Units or Type overrides an attribute of the same
        /// name. Fields not named in the XML keep whatever values they already had. When a
        /// non-empty element is read, the reader ends just past its closing tag; an empty element
        /// is left with Skip.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
//BitFieldSchema Auto Code
    switch (reader.NodeType)
    {
        // At NodeType None nothing has been read yet, so one Read is done and the method returns
        // quietly unless that lands on an element.
        case XmlNodeType.None:
            {
                // We're probably just at the start of the document
                reader.Read();
                if (reader.NodeType != XmlNodeType.Element)
                    return;
            }
            break;
        case XmlNodeType.Element:
            {
                // Fine
            }
            break;
        // Other node types are tolerated only while the reader is still in ReadState.Initial; once
        // reading has begun, arriving here on a non-element node throws.
        default:
            {
                if (reader.ReadState != ReadState.Initial)
                        throw new InvalidOperationException(String.Format("XmlNodeType {0} invalid here.", Enum.GetName(typeof(XmlNodeType), reader.NodeType)));
                reader.Read();
                if (reader.NodeType != XmlNodeType.Element)
                    return;
            }
            break;
    }
    // An empty element has no content or end tag, so it takes the attribute-only branch that
    // finishes with Skip instead of the child-element loop.
    if (!reader.IsEmptyElement)
    {
        // Emit attribute fields
        while(reader.MoveToNextAttribute())
        {
            // Matching uses the qualified Name, so a prefixed attribute such as x:Name falls to
            // the default case and is skipped.
            switch (reader.Name)
            {
                case "Name":
                {reader.ParseAttribute(ref m_nameField, XmlTypeCode.String);}
                    break;
                case "ShortName":
                {reader.ParseAttribute(ref m_shortNameField, XmlTypeCode.String);}
                    break;
                case "Description":
                {reader.ParseAttribute(ref m_descriptionField, XmlTypeCode.String);}
                    break;
                case "ConfigMask":
                {reader.ParseAttribute(ref m_configMaskField, XmlTypeCode.String);}
                    break;
                case "Prefix":
                {reader.ParseAttribute(ref m_prefixField, XmlTypeCode.String);}
                    break;
                case "Default":
                {reader.ParseAttribute(ref m_defaultFields, XmlTypeCode.Empty);}
                    break;
                // Type and Access are parsed with DTOExtensions.Parse and stored through their
                // property setters, while the other complex attributes are filled by
                // ParseAttribute.
                case "Type":
                {Type = DTOExtensions.Parse<FieldType>(reader.Value);;}
                    break;
                case "Units":
                {reader.ParseAttribute(ref m_unitsField, XmlTypeCode.Empty);}
                    break;
                case "Access":
                {Access = DTOExtensions.Parse<Access>(reader.Value);;}
                    break;
                case "Reset":
                {reader.ParseAttribute(ref m_resetField, XmlTypeCode.Empty);}
                    break;
                case "Key":
                {reader.ParseAttribute(ref m_keyField, XmlTypeCode.Empty);}
                    break;
                case "Top":
                {reader.ParseAttribute(ref m_top, XmlTypeCode.Int32);}
                    break;
                case "Width":
                {reader.ParseAttribute(ref m_width, XmlTypeCode.Int32);}
                    break;
                case "Base":
                {reader.ParseAttribute(ref m_base, XmlTypeCode.Int32);}
                    break;
                // The raw attribute text is converted by the ToUInt32 extension rather than by
                // ParseAttribute.
                case "RegisterAddress":
                {m_registerAddress = reader.Value.ToUInt32();}
                    break;
                case "Visibility":
                {reader.ParseAttribute(ref m_visibility, XmlTypeCode.Empty);}
                    break;
                case "ControlType":
                {reader.ParseAttribute(ref m_controlType, XmlTypeCode.Empty);}
                    break;
                // FieldOptions Attribute Element
                case "Volatile":
                {reader.ParseAttribute(ref m_volatileField, XmlTypeCode.Boolean);}
                    break;
                case "Phantom":
                {reader.ParseAttribute(ref m_phantomField, XmlTypeCode.Boolean);}
                    break;
                case "MetalMask":
                {reader.ParseAttribute(ref m_metalMaskField, XmlTypeCode.Boolean);}
                    break;
                case "Test":
                {reader.ParseAttribute(ref m_testField, XmlTypeCode.Boolean);}
                    break;
                case "SoftReset":
                {reader.ParseAttribute(ref m_softResetField, XmlTypeCode.Boolean);}
                    break;
                case "ConfigSelector":
                {reader.ParseAttribute(ref m_configSelectorField, XmlTypeCode.Boolean);}
                    break;
                case "Spare":
                {reader.ParseAttribute(ref m_spareField, XmlTypeCode.Boolean);}
                    break;
                case "NotUsed":
                {reader.ParseAttribute(ref m_notUsedField, XmlTypeCode.Boolean);}
                    break;
                case "Combine":
                {reader.ParseAttribute(ref m_combine, XmlTypeCode.Boolean);}
                    break;
                case "Unsecured":
                {reader.ParseAttribute(ref m_isUnsecured, XmlTypeCode.Boolean);}
                    break;
                //FieldOptions Attribute Element
                default:
                {reader.SkipAttribute();}
                    break;
            }
        }
        // Need to move to element
        reader.MoveToElement();
        //Emit element fields
        // Read next node as we are now on the attribute fields
        reader.Read();
        // Set only when the closing BitField tag has been consumed; every other branch must
        // advance the reader so the loop makes progress.
        bool exit = false;
        while (!exit)
        {
            switch (reader.NodeType)
            {
                case XmlNodeType.Element:
                {
                    // Child elements are matched by LocalName, so a namespace prefix does not stop
                    // a match here, unlike in the attribute loop.
                    switch(reader.LocalName)
                    {
                        case "Units":
                        {m_unitsField = Serialization.Deserialize<BitFieldUnits>(reader);;}
                            break;
                        case "Reset":
                        {m_resetField = Serialization.Deserialize<BitFieldReset>(reader);;}
                            break;
                        case "Key":
                        {m_keyField = Serialization.Deserialize<BitFieldKey>(reader);;}
                            break;
                        case "Type":
                        {m_fieldTypeField = Serialization.Deserialize<FieldType>(reader);}
                            break;
                        case "Access":
                        {m_accessField = Serialization.Deserialize<Access>(reader);}
                            break;
                        case "Default":
                        {(m_defaultFields = m_defaultFields ?? new List<Default>()).Add(Serialization.Deserialize<Default>(reader));}
                            break;
                        case "Visibility":
                        {m_visibility = Serialization.Deserialize<FieldVisibility>(reader);}
                            break;
                        case "ControlType":
                        {m_controlType = Serialization.Deserialize<FieldControlType>(reader);}
                            break;
                        default:
                        {
                            // An unrecognised child is skipped whole, together with its content.
                            reader.Skip();
                        }
                        break;
                    }
                }
                break;
                // Anything else means that it is not a valid element
                case XmlNodeType.Text:
                // Text and CDATA directly inside BitField carry no data and are skipped.
                case XmlNodeType.CDATA:
                {
                    // Don't care, but no progress...
                    reader.Skip();
                }
                break;
                // Anything else means that it has run out of (attribute) steam
                default:
                {
                    // Any other node, typically an end tag or whitespace, is checked by name: only
                    // the closing BitField tag ends the loop.
                    switch(reader.LocalName)
                    {
                        case "BitField" :
                        {
                            // ReadEndElement consumes the closing tag, leaving the reader on the
                            // node after this element for the caller.
                            reader.ReadEndElement();
                            exit = true;
                        }
                        break;
                        // Whitespace, or an end tag with another name, is skipped to keep the loop
                        // moving.
                        default :
                        {
                            // Don't care, but no progress...
                            reader.Skip();
                        }
                        break;
                    }
                }
                break;
            }
        }
    }
    else
    {
        //Emit empty attribute fields
        while(reader.MoveToNextAttribute())
        {
            // Same attribute handling as the non-empty branch; both switches have to be kept in
            // step when an attribute is added.
            switch(reader.Name)
            {
                case "Name":
                {reader.ParseAttribute(ref m_nameField, XmlTypeCode.String);}
                    break;
                case "ShortName":
                {reader.ParseAttribute(ref m_shortNameField, XmlTypeCode.String);}
                    break;
                case "Description":
                {reader.ParseAttribute(ref m_descriptionField, XmlTypeCode.String);}
                    break;
                case "ConfigMask":
                {reader.ParseAttribute(ref m_configMaskField, XmlTypeCode.String);}
                    break;
                case "Prefix":
                {reader.ParseAttribute(ref m_prefixField, XmlTypeCode.String);}
                    break;
                case "Default":
                {reader.ParseAttribute(ref m_defaultFields, XmlTypeCode.Empty);}
                    break;
                case "Type":
                {Type = DTOExtensions.Parse<FieldType>(reader.Value);;}
                    break;
                case "Units":
                {reader.ParseAttribute(ref m_unitsField, XmlTypeCode.Empty);}
                    break;
                case "Access":
                {Access = DTOExtensions.Parse<Access>(reader.Value);;}
                    break;
                case "Reset":
                {reader.ParseAttribute(ref m_resetField, XmlTypeCode.Empty);}
                    break;
                case "Key":
                {reader.ParseAttribute(ref m_keyField, XmlTypeCode.Empty);}
                    break;
                case "Top":
                {reader.ParseAttribute(ref m_top, XmlTypeCode.Int32);}
                    break;
                case "Width":
                {reader.ParseAttribute(ref m_width, XmlTypeCode.Int32);}
                    break;
                case "Base":
                {reader.ParseAttribute(ref m_base, XmlTypeCode.Int32);}
                    break;
                case "RegisterAddress":
                {m_registerAddress = reader.Value.ToUInt32();}
                    break;
                case "Visibility":
                {reader.ParseAttribute(ref m_visibility, XmlTypeCode.Empty);}
                    break;
                case "ControlType":
                {reader.ParseAttribute(ref m_controlType, XmlTypeCode.Empty);}
                    break;
                // FieldOptions Attribute Element
                case "Volatile":
                {reader.ParseAttribute(ref m_volatileField, XmlTypeCode.Boolean);}
                    break;
                case "Phantom":
                {reader.ParseAttribute(ref m_phantomField, XmlTypeCode.Boolean);}
                    break;
                case "MetalMask":
                {reader.ParseAttribute(ref m_metalMaskField, XmlTypeCode.Boolean);}
                    break;
                case "Test":
                {reader.ParseAttribute(ref m_testField, XmlTypeCode.Boolean);}
                    break;
                case "SoftReset":
                {reader.ParseAttribute(ref m_softResetField, XmlTypeCode.Boolean);}
                    break;
                case "ConfigSelector":
                {reader.ParseAttribute(ref m_configSelectorField, XmlTypeCode.Boolean);}
                    break;
                case "Spare":
                {reader.ParseAttribute(ref m_spareField, XmlTypeCode.Boolean);}
                    break;
                case "NotUsed":
                {reader.ParseAttribute(ref m_notUsedField, XmlTypeCode.Boolean);}
                    break;
                case "Combine":
                {reader.ParseAttribute(ref m_combine, XmlTypeCode.Boolean);}
                    break;
                case "Unsecured":
                {reader.ParseAttribute(ref m_isUnsecured, XmlTypeCode.Boolean);}
                    break;
                // FieldOptions Attribute Element
                default:
                {reader.SkipAttribute();}
                    break;
            }
        }
        //Skip past the end of the attribute
        reader.Skip();
    }
//End
        }

        /// <summary>
        /// Writes nothing itself; it passes the element name BitField to the WriteXmlInternalTop
        /// extension, which produces the output.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
//BitFieldSchema OutputXmlWriter			
        // Odd one out.
        this.WriteXmlInternalTop(writer, "BitField");
//End
        }

        /// <summary>
        /// Returns null, as IXmlSerializable implementations conventionally do; no schema is
        /// offered.
        /// </summary>
        public XmlSchema GetSchema()
        {
              return(null);
        }

        /// <summary>
        /// Creates the duplicate list on first use and marks the added field as a duplicate; the
        /// same field may be added more than once, and a null argument throws
        /// NullReferenceException when its flag is set.
        /// </summary>
        public void AddDuplicate(BitField field)
        {
            if (m_duplicates == null)
                m_duplicates = new List<BitField>();
            field.m_isDuplicate = true;
            m_duplicates.Add(field);
        }

		/// <summary>
		/// Returns Name, which is null when no name has been set or read.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}

        /// <summary>
        /// Sums 2 to the power of each bit position from top - width + 1 up to top: top 7 with
        /// width 4 adds 16 + 32 + 64 + 128 = 240 (0xF0). Width 0 leaves the loop empty and returns
        /// 0.
        /// </summary>
        public static UInt64 MakeBitMask(int top, int width)
        {
            UInt64 bitmsk = 0;
            try
            {
                // A single-bit field needs only one power: top 3 gives 8.
                if (width == 1)
                {
                    bitmsk = (ulong)System.Math.Pow(2.0d, (double)top);
                }
                else
                {
                    // This bottom is not clamped like StartBit, but negative positions give powers
                    // below 1 that cast to 0, so top 1 with width 4 still adds 0 + 0 + 1 + 2 = 3.
                    int bottom = (top - width) + 1;
                    for (int bitpos = bottom; bitpos <= top; bitpos++)
                    {
                        bitmsk += (UInt64)System.Math.Pow(2.0d, (double)bitpos);
                    }
                }
            }
            catch (OverflowException ovfex)
            {
                // An OverflowException from the calculation is rethrown as WiscExpressDTOException
                // with ErrorCode.OverflowError, keeping the original as the inner exception.
                throw new WiscExpressDTOException(Miratia.WISCE.Common.ErrorCode.OverflowError, "Bit mask overflowed!", ovfex);
            }
            return bitmsk;
        }

        /// <summary>
        /// Sets one Register.Flags bit for each of the nine boolean options that is true; Unsecured
        /// has no flag here, and with every option false the result is Flags.None.
        /// </summary>
        public Register.Flags GetFlags()
        {
            Register.Flags flags = Register.Flags.None;
            
            if (Combine) flags |= Register.Flags.Combine;
            if (ConfigSelector) flags |= Register.Flags.ConfigSel;
            if (MetalMask) flags |= Register.Flags.MetalMask;
            if (NotUsed) flags |= Register.Flags.NotUsed;
            if (Phantom) flags |= Register.Flags.Phantom;
            if (Spare) flags |= Register.Flags.Spare;
            if (SoftReset) flags |= Register.Flags.SoftReset;
            if (Test) flags |= Register.Flags.Test;
            if (Volatile) flags |= Register.Flags.Volatile;

            return flags;
        }
    }
}
