using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

using Miratia.WISCE.Common;

namespace Miratia.WISCE.DTOs.Fields
{
	/// <summary>
	/// Holds one default value for a field, with its display format and the bank it belongs to. The
	/// numeric Value and the XML text in ValueString are stored separately, and neither one updates
	/// the other.
	/// </summary>
	[Serializable]
	[System.ComponentModel.LicenseProvider(typeof(ProtectedLicenseProvider))]
	public class Default
	{
		public const uint MaxDefaultValues = 4;

		/// <summary>
		/// Display Format
		/// </summary>
		private string m_formatField;

		/// <summary>
		/// Reference to the bank that contains the Default
		/// </summary>
		private string m_configBankField;

		/// <summary>
		/// Strings representation of the value field
		/// </summary>
		private string m_valueField;

		/// <summary>
		/// Default Value
		/// </summary>
		private ulong m_value;

		[Browsable(false)]
		[XmlAttribute("format")]
		public string Format
		{
			get { return m_formatField; }
			set { m_formatField = value; }
		}

		[XmlAttribute("configBank")]
		public string ConfigBank
		{
			get { return m_configBankField; }
			set { m_configBankField = value; }
		}

		/// <summary>
		/// Not written to XML; only ValueString goes out as the element text, so this number has to
		/// be kept in step with it by the caller.
		/// </summary>
		[XmlIgnore()]
		public ulong Value
		{
			get { return m_value; }
			set { m_value = value; }
		}

		[XmlIgnore()]
		public object DefaultValue
		{
			get { return m_value; }
		}

		/// <summary>
		/// The default text as a number (hex with 0x, or decimal).
		/// </summary>
		[XmlIgnore()]
		public ulong Mask
		{
			get { return StringUtils.ParseValue(m_valueField); }
			set { m_valueField = "0x" + value.ToString("X"); }
		}

		[Browsable(false)]
		[XmlText]
		public string ValueString
		{
			get { return m_valueField; }
			set { m_valueField = value; }
		}

		#region Overrides from base class
		public override string ToString()
		{
			return m_valueField;
		}
		#endregion
	}
}
