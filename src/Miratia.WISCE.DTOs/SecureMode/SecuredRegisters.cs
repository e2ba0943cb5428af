/*
 * Wraps the secured address ranges of a secure mode; each Range element sits directly inside
 * SecuredRegisters, with no extra list element.
 */
using System;
using Miratia.WISCE.DTOs.TypeConverters;
using System.ComponentModel;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Miratia.WISCE.DTOs.SecureMode
{
    [TypeConverter(typeof(DTOTypeConverter<SecuredRegisters>))]
    public class SecuredRegisters : BaseDTO
    {
        private Range[] m_ranges;
        [XmlElement("Range", Form = XmlSchemaForm.Unqualified)]
        public Range[] Ranges
        {
            get { return this.m_ranges; }
            set { this.m_ranges = value; }
        }
    }
}
