using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.ComponentModel;

using Miratia.WISCE.Common;
using Miratia.WISCE.DTOs.TypeConverters;

namespace Miratia.WISCE.DTOs.Current
{
	/// <summary>
	/// One sensing channel: a label, its sense resistors, the ADC channel they feed, and whether
	/// current can flow both ways.
	/// </summary>
	[TypeConverter(typeof(DTOTypeConverter<CurrentSensingChannel>))]
	public class CurrentSensingChannel : BaseDTO
	{
		/// <summary>
		/// A string giving a user-friendly name for the DAC/ADC pair
		/// </summary>
		private string m_label;
		[XmlElementAttribute(Form = XmlSchemaForm.Unqualified)]
		public string Label
        {
            get
            {
                return m_label;
            }
            set
            {
                m_label = value;
				m_changeFlag = true;
            }
        }
		
		private ChannelSenseResistor[] m_senseResistor;
		/// <summary>
		/// Each resistor is written as its own repeated SenseResistor element, not wrapped in a
		/// list element; IsNullable lets a null entry be written as an explicit nil element.
		/// </summary>
		[XmlElement("SenseResistor", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
		public ChannelSenseResistor[] SenseResistor
		{
			get
			{
				return m_senseResistor;
			}
			set
			{
				m_changeFlag = true;
				m_senseResistor = value;
			}
		}
		
		/// <summary>
		/// A string indicating which ADC channel to which this sense resistor pair are routed.
		/// </summary>
		private string m_channel;
		/// <summary>
		/// A string indicating which ADC channel to which this sense resistor pair are routed.
		/// </summary>
		[XmlAttribute("channel")]
		public string Channel
        {
            get
            {
                return m_channel;
            }
            set
            {
                m_channel = value;
				m_changeFlag = true;
            }
        }

		/// <summary>
		/// Indicates whether the load can source and sink currents of opposite sign (Yes).
		/// Defaults to No if not specified.
		/// </summary>
		private string m_bidirectional;
		/// <summary>
		/// Kept as a raw string, so any text is accepted here; nothing in this class checks for Yes
		/// or No or applies the No default.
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
