using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Miratia.WISCE.Common;
using Miratia.WISCE.DTOs.Fields;

namespace Miratia.WISCE.DTOs.Algorithms
{
    /// <summary>
    /// Describes one field of a DSP algorithm: its bit layout, its type, its visibility, and an
    /// element count that makes it an array when nonzero.
    /// </summary>
    [Serializable()]
    public class DSPFieldDef : BaseDTO, IXmlSerializable
    {
        #region Member Variables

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
        }

        public DSPFieldDef(BitField field)
        {
        }

        public DSPFieldDef(BitField field, int count)
        {
        }

        #endregion

        #region Methods

        public bool IsArray()
        {
            return true;
        }

        public bool IsStructure()
        {
            return true;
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

        public int Count
        {
            get
            {
                return m_count;
            }
            set
            {
                // The array flag follows Count, so any nonzero value marks the field as an array,
                // including a negative one. Zero clears the flag.
                m_count = value;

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

        /// <summary>
        /// Derived from Field, so it is left out of XML.
        /// </summary>
        [XmlIgnore]
        public int Boundary
        {
            get
            {
                // For fields that are not bitfields, End must be nonzero or the modulo throws
                // DivideByZeroException. Example: ByteLength 4 and End 24 give 32 % 24 = 8.
                if (!Field.Type.TypeOfField.Equals(FieldTypes.BitField))
                {
                    return ((Field.Type.ByteLength * 8)%Field.End);
                }

                // For a bitfield the count is taken against a 32-bit word when End is below 32,
                // else against a 64-bit word. Example: End 20 gives 12, End 40 gives 24, and End
                // 64 gives 0.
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
        }

        public void ReadXml(XmlReader reader)
        {
        }

        /// <summary>
        /// IXmlSerializable expects null here. The schema is not used.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        #endregion

        #region Equality Functions

        public bool Equals(DSPFieldDef other)
        {
            return true;
        }

        public override string ToString()
        {
            return null;
        }

        #endregion
    }
}
