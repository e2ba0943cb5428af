using System;
using Miratia.WISCE.DTOs.TypeConverters;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Miratia.WISCE.DTOs.Panels
{
    /// <summary>
    /// Implements IXmlSerializable, so XmlSerializer uses these empty methods instead of the Action
    /// property. Action keeps its default after reading and is not written out.
    /// </summary>
    public class ButtonAction : BaseDTO, IXmlSerializable
    {
        private ButtonActions m_action;
        public ButtonActions Action
        {
            get
            {
                return this.m_action;
            }
            set
            {
                this.m_action = value;
            }
        }

        // ignore this schema section, we won't need this as we're never going to produced DataModel dtos, we're only going to consume them 
        public void ReadXml(System.Xml.XmlReader reader)
        {
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
        }

        /// <summary>
        /// Null is the accepted return for IXmlSerializable.GetSchema.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }
    }
}
