using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

namespace Miratia.WISCE.DTOs.Fields
{
    [Serializable]
	[LicenseProvider(typeof(DTOLicenceProvider))]
    public class BitFieldKey : BaseDTO, IXmlSerializable
    {
        private Miratia.WISCE.Common.BitFieldKeys m_key;

        static BitFieldKey()
        {
            LicenseManager.Validate(typeof(BitFieldKey));
        }

        public Miratia.WISCE.Common.BitFieldKeys Key
        {
            get { return m_key; }
            set { m_key = value; }
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
//BitFieldSchema Auto Code
    switch (reader.NodeType)
    {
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
    if (!reader.IsEmptyElement)
    {
        // Emit attribute fields
        while(reader.MoveToNextAttribute())
        {
            switch (reader.Name)
            {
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
        while (reader.NodeType == XmlNodeType.Text)
        {
            Key = Serialization.DeserializeText<Miratia.WISCE.Common.BitFieldKeys>(reader.Value);
            reader.Read();
        }
        reader.Read();
    }
    else
    {
        //Emit empty attribute fields
        while(reader.MoveToNextAttribute())
        {
            switch(reader.Name)
            {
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

        public void WriteXml(System.Xml.XmlWriter writer)
        {
//BitFieldSchema OutputXmlWriter
        // Element container.
        this.WriteXmlInternalTop(writer, "Key");
        // Odd one out.
        writer.WriteString(m_key.ToString());
//End
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
              return(null);
        }

        public override string ToString()
        {
            return "";
        }
    }
}
