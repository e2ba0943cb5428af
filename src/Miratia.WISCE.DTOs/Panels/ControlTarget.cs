/*
 * Links a control to a field on a panel and serializes itself by hand as a Target element, with
 * the panel as an attribute and the field as the element text. FileName is held in memory only and
 * is neither written to nor read from XML. ToString gives a "Panel: Field" label, or "Not
 * Associated" when the base IsEmpty check holds.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Xml.Schema;
using Miratia.WISCE.DTOs.Fields;
using Miratia.WISCE.DTOs.TypeConverters;

namespace Miratia.WISCE.DTOs.Panels
{
    [XmlRoot("Target")]
    [TypeConverter(typeof(DTOTypeConverter<ControlTarget>))]
    public class ControlTarget : BaseDTO, IXmlSerializable
    {
        #region Private Members
        private string m_fileName;
        private string m_field;
        private string m_panel;
        #endregion

        #region Constructor
        public ControlTarget() { }

        public ControlTarget(string field) { Field = field; }

        public ControlTarget(string fileName, string field, string panel) { 
            FileName = fileName;
            Field = field;
            Panel = panel;
        }
        #endregion

        #region Public Methods
        public string FileName { get { return m_fileName; } set { m_fileName = value; }}

        public string Field { get { return m_field; } set { m_field = value; } }

        public string Panel { get { return m_panel; } set { m_panel = value; } } 
        #endregion

        #region Overrides

        public override string ToString()
        {
            if (IsEmpty) return "Not Associated";

            return Panel + ": " +Field;
        }

        #endregion


        #region IXmlSerializable Members

        /// <summary>
        /// Reads the panel attribute, returns to the element, then takes its inner XML as the
        /// field; ReadInnerXml also moves the reader past the end of the element, as
        /// IXmlSerializable requires.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            reader.MoveToAttribute("panel");
            m_panel = reader.Value;
            reader.MoveToElement();
            m_field = reader.ReadInnerXml();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteAttributeString("panel", m_panel);
            writer.WriteValue(Convert.ToString(m_field));
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        #endregion
    }
}
