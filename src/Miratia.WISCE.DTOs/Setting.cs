/*
 * Holds one name/value pair. XmlSerializer maps Name to the name attribute and Value to the
 * element's text content, so <Setting name="x">5</Setting> reads back as Name x, Value 5.
 */
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

namespace Miratia.WISCE.DTOs
{
    /// <remarks/>
    [LicenseProvider(typeof(Licensing.DTOLicenseProvider))]
    [System.ComponentModel.TypeConverter(typeof(TypeConverters.DTOTypeConverter<Setting>))]
    public class Setting : BaseDTO
    {
        
        private string name;
        
        private string value;

        /// <summary>
        /// Static constructor, validates the licence.
        /// </summary>
        static Setting()
        {
            // Runs once before the type's first use, so a failed licence check blocks creating any
            // Setting.
            LicenseManager.Validate(typeof(Setting));
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("name")]
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;
            }
        }

        /// <summary>
        /// Override for ToString method.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Name "gain" and value "3" give <Setting name="gain">3</Setting>. A null name or
            // value is joined as empty text.
            return "<Setting name=\"" + this.name + "\">" + this.value + "</Setting>";
        }
    }
}
