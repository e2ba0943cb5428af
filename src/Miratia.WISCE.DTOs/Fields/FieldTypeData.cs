/*
 * Keeps a field type's settings exactly as the strings given, and parses them into numbers only
 * when a Value* property is read. Start and End become unsigned bounds, read as hex or decimal.
 * Base, Multiplier and Shift become doubles. Null or unparseable text reads as 0, never as an
 * exception. The derived properties carry XmlIgnore, so only the string forms are serialized.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Xml.Schema;

using Miratia.WISCE.Common;


namespace Miratia.WISCE.DTOs.Fields
{
	[Serializable]
	[System.ComponentModel.LicenseProvider(typeof(ProtectedLicenseProvider))]
	public class FieldTypeData : BaseDTO
	{
		/// <summary>
		/// Field Type 
		/// </summary>
		protected FieldTypes m_fieldType;

		/// <summary>
		/// Start Element
		/// </summary>
		protected string m_startField;

		/// <summary>
		/// End Element
		/// </summary>
		protected string m_endField;

		/// <summary>
		/// Value Element
		/// </summary>
		protected string m_valueField;

		/// <summary>
		/// Base Element
		/// </summary>
		protected string m_baseField;

		/// <summary>
		/// Multiplier Element
		/// </summary>
		protected string m_multiplierField;

		/// <summary>
		/// Shift element
		/// </summary>
		protected string m_shiftField;

		/// <summary>
		/// IWS Formatted Label
		/// </summary>
		protected string m_labelField;

		#region Construction
		/// <summary>
		/// Default Construction
		/// </summary>
		public FieldTypeData()
		{
		}
		
		/// <summary>
		/// Overloaded Construction
		/// </summary>
		public FieldTypeData(	FieldTypes type,
		                       	string start,
		                       	string end,
		                       	string value,
		                       	string label,
		                       	string baseValue,
		                       	string multiplier,
		                       	string shift)
		{
			// Strings are stored unchecked; bad text only shows up later as a 0 from the matching
			// Value* property.
			m_fieldType = type;
			m_startField = start;
			m_endField = end;
			m_valueField = value;
			m_labelField = label;
			m_baseField = baseValue;
			m_multiplierField = multiplier;
			m_shiftField = shift;
		}
		#endregion

		#region Accessors/Modifiers
		/// <summary>
		/// Field of Type
		/// </summary>
		public FieldTypes TypeOfField
		{
			get { return m_fieldType; }
			set { m_fieldType = value; }
		}

		public string Start
		{
			get { return m_startField; }
			set { m_startField = value; }
		}

		[XmlIgnore()]
		public uint ValueMin
		{
			get
			{
				uint valueUINT;

				// The hex check comes before the decimal one, so text accepted by
				// IsHexNumberString is always converted with HexToUINT.
				if (m_startField != null)
				{
					// Parse the string
					//
					if (StringDTO.IsHexNumberString(m_startField) == true)
					{
						valueUINT = StringDTO.HexToUINT(m_startField);
					}
					else if (StringDTO.IsNumberString(m_startField) == true)
					{
						valueUINT = StringDTO.ToUINT(m_startField);
					}
					else
					{
						valueUINT = 0;
					}
					
					return valueUINT;
				}
				else
				{
					return 0;
				}
			}
		}

		public string End
		{
			get { return m_endField; }
			set { m_endField = value; }
		}

		[XmlIgnore()]
		public uint ValueMax
		{
			get
			{
				uint valueUINT;

				// ValueMax drives FieldType.ByteLength. If End parses to 511, then 511 >> 8 is 1,
				// which gives 2 bytes, and 1 >> 8 is 0, which stops the loop. An End that is null
				// or unparseable gives 0 and so 1 byte.
				if (m_endField != null)
				{
					// Parse the string
					//
					if (StringDTO.IsHexNumberString(m_endField) == true)
					{
						valueUINT = StringDTO.HexToUINT(m_endField);
					}
					else if (StringDTO.IsNumberString(m_endField) == true)
					{
						valueUINT = StringDTO.ToUINT(m_endField);
					}
					else
					{
						valueUINT = 0;
					}
					
					return valueUINT;
				}
				else
				{
					return 0;
				}
			}
		}

		public string Value
		{
			get { return m_valueField; }
			set { m_valueField = value; }
		}

		public string Base
		{
			get { return m_baseField; }
			set { m_baseField = value; }
		}

		[XmlIgnore()]
		public double ValueBase
		{
			get
			{
				double valueDouble;
				// Unlike ValueMin and ValueMax, there is no hex branch here, so a hex string fails
				// IsNumberString and gives 0.
				if (m_baseField != null)
				{ 
					if (StringDTO.IsNumberString(m_baseField) == true)
					{
						valueDouble = StringDTO.ToDouble(m_baseField);
					}
					else
					{
						valueDouble = 0;
					}

					return valueDouble;
				}
				else
				{
					return 0;
				}
			}
		}

		public string Multiplier
		{
			get { return m_multiplierField; }
			set { m_multiplierField = value; }
		}

		[XmlIgnore()]
		public double ValueMultiplier
		{
			get
			{
				double valueDouble;
				// A missing multiplier reads as 0, not 1, so a caller that scales by
				// ValueMultiplier gets zero unless the attribute is set.
				if (m_multiplierField != null)
				{ 
					if (StringDTO.IsNumberString(m_multiplierField) == true)
					{
						valueDouble = StringDTO.ToDouble(m_multiplierField);
					}
					else
					{
						valueDouble = 0;
					}

					return valueDouble;
				}
				else
				{
					return 0;
				}
			}
		}

		public string Shift
		{
			get { return m_shiftField; }
			set { m_shiftField = value; }
		}

		[XmlIgnore()]
		public double ValueShift
		{
			get
			{
				double valueDouble;
				// Uses the same decimal-only rule as ValueBase and returns a double, even though
				// the name suggests a shift count.
				if (m_shiftField != null)
				{ 
					if (StringDTO.IsNumberString(m_shiftField) == true)
					{
						valueDouble = StringDTO.ToDouble(m_shiftField);
					}
					else
					{
						valueDouble = 0;
					}

					return valueDouble;
				}
				else
				{
					return 0;
				}
			}
		}

		public string Label
		{
			get { return m_labelField; }
			set { m_labelField = value; }
		}

		#endregion
	}
}
