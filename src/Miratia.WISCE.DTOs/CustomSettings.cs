/*
 * Describes a named group of settings for XML. XmlSerializer writes Name as the name attribute and
 * each array entry as a repeated Setting element. ToString renders the whole group as one
 * markup-like string built from each Setting's own ToString.
 */
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

namespace Miratia.WISCE.DTOs
{
    /// <remarks/>
    [LicenseProvider(typeof(Licensing.DTOLicenseProvider))]
    [System.ComponentModel.TypeConverter(typeof(TypeConverters.DTOTypeConverter<CustomSettings>))]
    public class CustomSettings : BaseDTO
    {
        private string nameField;

        private Setting[] itemsField;

        /// <summary>
        /// Static constructor, validates the licence.
        /// </summary>
        static CustomSettings()
        {
            // Runs once before the type is first used, so a failed licence check stops any
            // CustomSettings from being made.
            LicenseManager.Validate(typeof(CustomSettings));
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("name")]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Setting")]
        public Setting[] Setting
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }

        /// <summary>
        /// Override for ToString method.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // A null array gives an empty body. With name "a" and one Setting b=1, the result is
            // <CustomSettings name="a"><Setting name="b">1</Setting></CustomSettings>.
            return "<CustomSettings name=\"" + this.nameField + "\">" + (this.itemsField == null ? string.Empty : string.Concat<Setting>(this.itemsField)) + "</CustomSettings>";
        }
    }
}
