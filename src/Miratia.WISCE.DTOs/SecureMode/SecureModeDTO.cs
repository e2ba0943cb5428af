/*
 * Describes one secure mode for XML deserialisation: its name, the names of its enable and status
 * fields, the value that marks it enabled, and the register ranges it secures. Only the string
 * forms are written to XML, and EnabledValue converts the EnabledValue attribute to and from a
 * number.
 */
using System;
using System.ComponentModel;
using Miratia.WISCE.DTOs.TypeConverters;
using Miratia.WISCE.Common;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Miratia.WISCE.DTOs.SecureMode
{
    [TypeConverter(typeof(DTOTypeConverter<SecureModeDTO>))]
    public class SecureModeDTO : BaseDTO
    {
        private string m_name;
        [XmlAttribute("Name", Form = XmlSchemaForm.Unqualified)]
        public string Name
        {
            get
            {
                return this.m_name;
            }
            set
            {
                this.m_name = value;
            }
        }

        private string m_enableFieldName;
        [XmlAttribute("EnableField", Form = XmlSchemaForm.Unqualified)]
        public string EnableFieldName
        {
            get
            {
                return this.m_enableFieldName;
            }
            set
            {
                this.m_enableFieldName = value;
            }
        }

        private string m_statusField;
        [XmlAttribute("StatusField", Form = XmlSchemaForm.Unqualified)]
        public string StatusFieldName
        {
            get
            {
                return this.m_statusField;
            }
            set
            {
                this.m_statusField = value;
            }
        }

        private string m_enabledValueString;
        [XmlAttribute("EnabledValue", Form = XmlSchemaForm.Unqualified)]
        public string EnabledValueStringFormat
        {
            get
            {
                return this.m_enabledValueString;
            }
            set
            {
                this.m_enabledValueString = value;
            }
        }

        /// <summary>
        /// XmlIgnore keeps the serialiser on EnabledValueStringFormat, so this number is only a
        /// view of that string.
        /// </summary>
        [XmlIgnore]
        public uint EnabledValue
        {
            get
            {
                // just shortcut the cast, we don't really want to revise DTOs to allow for cast operators, just get the damn thing built
                uint tempEnabled;

                try
                {
                    // Every "0x" is removed and the rest is parsed as bare hex, so "0x8000" gives
                    // 32768. AllowHexSpecifier alone allows no spaces, so " 0x10" fails. Null,
                    // empty text and values above 0xFFFFFFFF also fail, and TryParse then leaves
                    // 0, so a failure reads the same as a real zero.
                    uint.TryParse((this.EnabledValueStringFormat ?? string.Empty).Replace("0x", string.Empty), System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.CurrentCulture, out tempEnabled);

                    return tempEnabled;
                }
                finally { }
            }
            set
            {
                // Writes upper-case hex with one prefix, so 255 becomes "0xFF", which the getter
                // reads back as 255.
                this.EnabledValueStringFormat = string.Format("0x{0:X}" , value);
            }
        }

        /// <summary>
        /// Serialised as a child element named SecuredRegisters that holds the Range list.
        /// </summary>
        private SecuredRegisters m_SecuredRegisters;
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public SecuredRegisters SecuredRegisters
        {
            get
            {
                return this.m_SecuredRegisters;
            }
            set
            {
                this.m_SecuredRegisters = value;
            }
        }
    }
}
