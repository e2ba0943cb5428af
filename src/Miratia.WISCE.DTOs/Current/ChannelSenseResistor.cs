/*
 * Holds one sense resistor value as the text content of its own XML element, and setting it marks
 * the object as changed.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;

using Miratia.WISCE.Common;
using Miratia.WISCE.DTOs.TypeConverters;

namespace Miratia.WISCE.DTOs.Current
{
	public class ChannelSenseResistor : BaseDTO
	{
		private string m_value;
		[XmlText]
		public string Value
        {
            get
            {
                return m_value;
            }
            set
            {
                m_value = value;
				m_changeFlag = true;
            }
        }
	}
}
