/*
 * Stores the control type chosen for a field and reads or writes it as XML by hand. ReadXml takes
 * the value from a plain attribute, an attribute in the NamespaceURI namespace, or a controlType
 * child element. WriteXml only emits the plain attribute.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

using Miratia.WISCE.Common;

namespace Miratia.WISCE.DTOs.Fields
{
	[Serializable]
	[System.ComponentModel.LicenseProvider(typeof(ProtectedLicenseProvider))]
	public class FieldControlType : BaseDTO, IXmlSerializable
	{
		/// <summary>
		/// Control Type (e.g. NumberTextBox)
		/// </summary>
		private ControlTypeEnum m_controlType;

		public FieldControlType()
		{

		}

		public FieldControlType(ControlTypeEnum controlType)
		{
			m_controlType = controlType;
		}

		#region Accessors/Modifiers
		/// <summary>
		/// Control Type (e.g. NumberTextBox)
		/// </summary>
		public ControlTypeEnum ControlType
		{
			set { m_controlType = value; }
			get { return m_controlType; }
		}

		#endregion

		#region IXmlSerializable
		public void ReadXml(System.Xml.XmlReader reader)
		{
			// Reset first, so if every form is missing the result is Unknown; Unknown also
			// triggers the child-element search below.
			m_controlType = ControlTypeEnum.Unknown;
			// As an attribute
			string controlTypeString = null;
			controlTypeString = reader.GetAttribute("controlType");
			if (controlTypeString != null)
			{
				m_controlType = (ControlTypeEnum) Enum.Parse(typeof(ControlTypeEnum), controlTypeString);
			}

			// As an URI attribute
			//
			controlTypeString = reader.GetAttribute("controlType", NamespaceURI);
			// Read after the plain attribute, so the namespaced one wins when both exist;
			// Enum.Parse here is case-sensitive and throws on an unknown name.
			if (controlTypeString != null)
			{
				m_controlType = (ControlTypeEnum) Enum.Parse(typeof(ControlTypeEnum), controlTypeString);
			}

			// As an element
			//
			reader.MoveToElement();
			if (m_controlType == ControlTypeEnum.Unknown && 
				!reader.EOF && !reader.IsEmptyElement)
			{
				reader.Read();
				while (reader.IsStartElement())
				{
					if (reader.Name == "controlType")
					{
						controlTypeString = reader.ReadString();
						reader.ReadEndElement();
						m_controlType = (ControlTypeEnum) Enum.Parse(typeof(ControlTypeEnum), controlTypeString);
						break;
					}
					reader.Read();
				}
				reader.ReadEndElement();
			}
			else
			{
				// Skip moves past the whole element, children included, leaving the reader at the
				// next sibling.
				reader.Skip();
			}
		}

		public void WriteXml(System.Xml.XmlWriter writer)
		{
			writer.WriteAttributeString("controlType", m_controlType.ToString());
		}

		public XmlSchema GetSchema()
		{
			return null;
		}
		#endregion

		#region Overrides from base class
		public override string ToString()
		{
			return m_controlType.ToString();
		}
		#endregion

	}
}
