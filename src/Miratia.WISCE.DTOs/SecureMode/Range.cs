using System;
using System.ComponentModel;
using Miratia.WISCE.DTOs.TypeConverters;
using Miratia.WISCE.Common;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Miratia.WISCE.DTOs.SecureMode
{
    [TypeConverter(typeof(DTOTypeConverter<Range>))]
    public class Range : BaseDTO
    {
        private string m_start;
        [XmlAttribute("Start", Form = XmlSchemaForm.Unqualified)]
        public string StartString
        {
            get
            {
                return this.m_start;
            }
            set
            {
                this.m_start = value;
            }
        }

        [XmlIgnore]
        public uint Start
        {
            get
            {
                // just shortcut the cast, we don't really want to revise DTOs to allow for cast operators, just get the damn thing built
                uint tempStart;
                // Strips every "0x", not just a prefix, then parses as hex in the current culture.
                // A failed parse, empty text or a null StartString gives 0.
                uint.TryParse((this.StartString ?? string.Empty).Replace("0x", string.Empty), System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.CurrentCulture, out tempStart);

                return tempStart;
            }
            set
            {
                // Written back as "0x" plus uppercase hex with no padding, so 4096 becomes
                // "0x1000" and reads back as 4096.
                this.StartString = string.Format("0x{0:X}" , value);
            }
        }

        private string m_end;
        [XmlAttribute("End", Form = XmlSchemaForm.Unqualified)]
        public string EndString
        {
            get
            {
                return this.m_end;
            }
            set
            {
                this.m_end = value;
            }
        }

        [XmlIgnore]
        public uint End
        {
            get
            {
                // just shortcut the cast, we don't really want to revise DTOs to allow for cast operators, just get the damn thing built
                uint tempEnd;

                try
                {
                    // Parses like Start: an unparsable End or a null EndString reads as 0.
                    // The empty finally changes nothing.
                    uint.TryParse((this.EndString ?? string.Empty).Replace("0x", string.Empty), System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.CurrentCulture, out tempEnd);

                    return tempEnd;
                }
                finally { }
            }
            set
            {
                this.EndString = string.Format("0x{0:X}" , value);
            }
        }


        public override string ToString()
        {
            string parentString = base.ToString();
            // The parsed values are printed with a single "0x" prefix, e.g. "0x1000".
            parentString += string.Format("0x{0:X}", this.Start);
            parentString += " to ";
            parentString += string.Format("0x{0:X}", this.End);

            return parentString;
        }
    }
}
