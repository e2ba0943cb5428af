/*
 * Unit of a bit field laid out for XmlSerializer: siPrefix maps to an XML attribute and Value to
 * the element's text, while siPrefixValue, always true, stays out of XML.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Miratia.WISCE.DTOs.Fields
{
    [Serializable]
	[LicenseProvider(typeof(DTOLicenceProvider))]
    public class BitFieldUnits
    {
        private string m_siPrefixField;

        private string m_valueField;

        static BitFieldUnits()
        {
            LicenseManager.Validate(typeof(BitFieldUnits));
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string siPrefix
        {
            get { return m_siPrefixField; }
            set { m_siPrefixField = value; }
        }

        [XmlIgnore()]
        public bool siPrefixValue
        {
             get { return true;}
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value
        {
            get { return m_valueField; }
            set { m_valueField = value; }
        }
		/// <summary>
		/// A null or empty prefix becomes "", so prefix "m" with value "V" gives "mV" and no prefix
		/// gives just "V".
		/// </summary>
		public override string ToString()
		{
			return (String.IsNullOrEmpty(siPrefix) ? "" : siPrefix) + Value;
		}
	}
}
