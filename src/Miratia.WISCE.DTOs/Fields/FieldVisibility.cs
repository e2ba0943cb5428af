/*
 * Holds a field's visibility setting and maps it to and from a single XML attribute. ReadXml
 * leaves the current value unchanged when the attribute is absent. WriteXml always writes it. The
 * implicit conversion lets callers use the object directly as a VisibilityType.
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
	public class FieldVisibility : BaseDTO, IXmlSerializable
	{
		/// <summary>
		/// Visibility (e.g. Conditional)
		/// </summary>
		private VisibilityType m_visibility;

		public FieldVisibility()
		{

		}

		public FieldVisibility(VisibilityType visibility)
		{
			m_visibility = visibility;
		}

		#region Accessors/Modifiers
		/// <summary>
		/// Visibility (e.g. Conditional)
		/// </summary>
		public VisibilityType Visibility
		{
			set { m_visibility = value; }
			get { return m_visibility; }
		}

		/// <summary>
		/// The visibility value; none set reads as the default (User).
		/// </summary>
		public static implicit operator VisibilityType(FieldVisibility visibility)
		{
			return visibility == null ? default(VisibilityType) : visibility.m_visibility;
		}

		#endregion

		#region IXmlSerializable
		public void ReadXml(System.Xml.XmlReader reader)
		{
			// As an attribute
			string visibilityTypeString = null;
			visibilityTypeString = reader.GetAttribute("visibility");
			if (visibilityTypeString != null)
			{
				visibilityTypeString = r_Unescape(visibilityTypeString);
				// The text is unescaped before parsing, and the parse ignores case; a name the
				// enum lacks throws.
				m_visibility = (VisibilityType) Enum.Parse(typeof(VisibilityType), visibilityTypeString, true);
			}
			reader.MoveToElement();
			// Skip steps over the whole element, child content included, so the visibility
			// attribute is the only thing read.
			reader.Skip();
		}

		public void WriteXml(System.Xml.XmlWriter writer)
		{
			writer.WriteAttributeString("visibility", r_Escape(m_visibility.ToString()));
		}

		public XmlSchema GetSchema()
		{
			return null;
		}
		#endregion

		#region Overrides from base class
		public override string ToString()
		{
			return null;
		}
		#endregion
	}
}
