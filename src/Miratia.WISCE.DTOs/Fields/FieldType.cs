using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

using Miratia.WISCE.Common;


namespace Miratia.WISCE.DTOs.Fields
{
	/// <summary>
	/// Field type as it appears on an XML element, with every property stored as an attribute
	/// and a compound type in a Compound child element.
	/// </summary>
	[Serializable]
	[System.ComponentModel.LicenseProvider(typeof(ProtectedLicenseProvider))]
	public class FieldType : FieldTypeData, IXmlSerializable
	{
		private TypeCompound m_compoundField;

		public FieldType()
		{
		}

		public FieldType(TypeCompound compound, FieldTypes type)
		{
			m_compoundField = compound;
			m_fieldType = type;
		}

		#region Accessors/Modifiers
		/// <summary>
		/// Primitive or Compound Type Element
		/// </summary>
		[TypeConverter(typeof(Miratia.WISCE.DTOs.TypeConverters.DTOTypeConverter<TypeCompound>))]
		public TypeCompound Compound
		{
			get { return m_compoundField; }
			set { m_compoundField = value; }
		}

		/// <summary>
		/// Bytes a value of this type takes: enough for its largest value, at least one.
		/// </summary>
		[XmlIgnore]
		public int ByteLength
		{
			get
			{
				int bytes = 1;
				for (uint max = ValueMax >> 8; max != 0; max >>= 8)
					bytes++;
				return bytes;
			}
		}
		#endregion

		#region IXmlSerializable
		/// <summary>
		/// Each attribute is optional, and one that is missing leaves the current value unchanged.
		/// The type is parsed case-insensitively, and an unknown name throws. The reader is left
		/// past the element.
		/// </summary>
		public void ReadXml(System.Xml.XmlReader reader)
		{
			if (reader.MoveToAttribute("type"))	// Attribute
			{
				string tempString = r_Unescape(reader.ReadContentAsString());
				this.TypeOfField = (FieldTypes) Enum.Parse(typeof(FieldTypes), tempString, true);
			}
			if (reader.MoveToAttribute("start"))	// Attribute
			{
				this.Start = r_Unescape(reader.ReadContentAsString());
			}
			if (reader.MoveToAttribute("end"))	// Attribute
			{
				this.End = r_Unescape(reader.ReadContentAsString());
			}
			if (reader.MoveToAttribute("value"))	// Attribute
			{
				this.Value = r_Unescape(reader.ReadContentAsString());
			}
			if (reader.MoveToAttribute("label"))	// Attribute
			{
				this.Label = r_Unescape(reader.ReadContentAsString());
			}
			if (reader.MoveToAttribute("base"))		// Attribute
			{
				this.Base = r_Unescape(reader.ReadContentAsString());
			}
			if (reader.MoveToAttribute("multiplier"))	// Attribute
			{
				this.Multiplier = r_Unescape(reader.ReadContentAsString());
			}
			if (reader.MoveToAttribute("shift"))	// Attribute
			{
				this.Shift = r_Unescape(reader.ReadContentAsString());
			}
			// A compound type holds its values in a Compound element.
			reader.MoveToElement();
			if (reader.IsEmptyElement)
			{
				reader.Read();
				return;
			}
			reader.ReadStartElement();
			while (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
			{
				if (reader.LocalName == "Compound")
					m_compoundField = Serialization.Deserialize<TypeCompound>(reader);
				else
					reader.Skip();
			}
			reader.ReadEndElement();
		}

		public void WriteXml(System.Xml.XmlWriter writer)
		{
			// TypeOfField is an enum value, so this test is always true and type is always
			// written.
			if (this.TypeOfField != null)
			{
				writer.WriteAttributeString("type", r_Escape(this.TypeOfField.ToString()));
			}
			if (this.Start != null)
			{
				writer.WriteAttributeString("start", r_Escape(this.Start));
			}
			if (this.End != null)
			{
				writer.WriteAttributeString("end", r_Escape(this.End));
			}
			if (this.Value != null)
			{
				writer.WriteAttributeString("value", r_Escape(this.Value));
			}
			if (this.Label != null)
			{
				writer.WriteAttributeString("label", r_Escape(this.Label));
			}
			if (this.Base != null)
			{
				writer.WriteAttributeString("base", r_Escape(this.Base));
			}
			if (this.Multiplier != null)
			{
				writer.WriteAttributeString("multiplier", r_Escape(this.Multiplier));
			}
			if (this.Shift != null)
			{
				writer.WriteAttributeString("shift", r_Escape(this.Shift));
			}
			if (m_compoundField != null)
			{
				Serialization.Serialize(writer, m_compoundField, "Compound");
			}
		}

		public XmlSchema GetSchema()
		{
			return null;
		}
		#endregion

		#region Overrides from base class
		/// <summary>
		/// Returns null when there is no label.
		/// </summary>
		public override string ToString()
		{
			return this.Label;
		}
		#endregion

	}
}
