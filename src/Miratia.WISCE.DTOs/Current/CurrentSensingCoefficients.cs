/*
 * Carries one coefficient set's multiplier, offset and bidirectional setting as XML, and each
 * setter marks the object as changed.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.ComponentModel;

using Miratia.WISCE.Common;
using Miratia.WISCE.DTOs.TypeConverters;

namespace Miratia.WISCE.DTOs.Current
{
	[TypeConverter(typeof(DTOTypeConverter<CurrentSensingCoefficients>))]
	public class CurrentSensingCoefficients : BaseDTO
	{
		/// <summary>
		/// Kept as raw text with no numeric parsing, so whatever string the XML holds reaches
		/// callers unchanged.
		/// </summary>
		private string m_multiplier;
		[XmlElementAttribute(Form = XmlSchemaForm.Unqualified)]
		public string Multiplier
        {
            get
            {
                return m_multiplier;
            }
            set
            {
                m_multiplier = value;
				m_changeFlag = true;
            }
        }
		
		private string m_offset;
		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public string Offset
		{
			get
			{
				return m_offset;
			}
			set
			{
				m_changeFlag = true;
				m_offset = value;
			}
		}

		/// <summary>
		/// Indicates whether the load can source and sink currents of opposite sign (Yes).
		/// Defaults to No if not specified.
		/// </summary>
		private string m_bidirectional;
		/// <summary>
		/// When the attribute is absent the property stays null, because nothing here fills in the
		/// No default, so that default is left to whoever reads the value.
		/// </summary>
		[XmlAttribute("bidirectional")]
		public string Bidirectional
		{
			get
			{
				return m_bidirectional;
			}
			set
			{
				m_bidirectional = value;
				m_changeFlag = true;
			}
		}
    }
}
