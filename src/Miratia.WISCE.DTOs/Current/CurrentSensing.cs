/*
 * Groups current-sensing coefficient sets and channels for XML, writing each array item as its own
 * unqualified Coefficients or Channel element with no wrapping element.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.ComponentModel;

using Miratia.WISCE.Common;
using Miratia.WISCE.DTOs.TypeConverters;

namespace Miratia.WISCE.DTOs.Current
{
	[TypeConverter(typeof(DTOTypeConverter<CurrentSensing>))]
	public class CurrentSensing : BaseDTO
	{
		private CurrentSensingCoefficients[] m_coefficients;
		[XmlElement("Coefficients", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public CurrentSensingCoefficients[] Coefficients
		{
			get
			{
				return m_coefficients;
			}
			// Keeps the caller's array without copying it, so later edits to its items do not
			// raise this object's change flag.
			set
			{
				m_changeFlag = true;
				m_coefficients = value;
			}
		}
		
		private CurrentSensingChannel[] m_channel;
		[XmlElement("Channel", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public CurrentSensingChannel[] Channel
		{
			get
			{
				return m_channel;
			}
			set
			{
				m_changeFlag = true;
				m_channel = value;
			}
		}
	}
}
