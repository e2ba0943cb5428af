/*
 * Describes one entry of field type data: start and end, value, label, and the base, multiplier
 * and shift, all kept as strings in fields inherited from FieldTypeData. An instance can be built
 * from strings or from numbers, read from a CompoundValue XML element and written back as
 * attributes. ReadXml takes every property from attributes and, for a non-empty element, replaces
 * Value with the element's text. WriteXml opens the element through WriteXmlInternalTop and then
 * emits each attribute, and ToString renders the entry as a formula line.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

using Miratia.WISCE.Common;
using Miratia.WISCE.DTOs.TypeConverters;


namespace Miratia.WISCE.DTOs.Fields
{
    [Serializable]
	[LicenseProvider(typeof(DTOLicenceProvider))]
    public class CompoundValue : FieldTypeData, IXmlSerializable
    {
        /// <summary>
        /// The licence check runs before first use; a failed check appears as a
        /// TypeInitializationException on the first touch of CompoundValue.
        /// </summary>
        static CompoundValue()
        {
            LicenseManager.Validate(typeof(CompoundValue));
        }

        public CompoundValue()
        {
        }

        /// <summary>
        /// Stores every argument exactly as given, with no parsing or checking.
        /// </summary>
        public CompoundValue(Miratia.WISCE.Common.FieldTypes type, string start, string end, string value, string label, string baseValue, string multiplier, string shift)
        {
            this.TypeOfField = type;
            this.Start = start;
            this.End = end;
            this.Value = value;
            this.Label = label;
            this.Base = baseValue;
            this.Multiplier = multiplier;
            this.Shift = shift;
        }

        /// <summary>
        /// Numbers become strings through ToString under the current culture, so start 3 becomes
        /// "3", while a base of 0.5 becomes "0,5" in a culture that uses comma decimals.
        /// </summary>
        public CompoundValue(Miratia.WISCE.Common.FieldTypes type, uint start, uint end, string value, string label, double baseValue, double multiplier, double shift)
        {
            this.TypeOfField = type;
            this.Start = start.ToString();
            this.End = end.ToString();
            this.Value = value;
            this.Label = label;
            this.Base = baseValue.ToString();
            this.Multiplier = multiplier.ToString();
            this.Shift = shift.ToString();
        }

        /// <summary>
        /// Reads attributes into the inherited string fields, then any text content of a non-empty
        /// element; fields missing from the XML keep their previous values.
        /// </summary>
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
                // Other node types are accepted only before reading starts; once reading has begun
                // they throw.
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
                // Attributes are matched by qualified Name, so prefixed attributes fall to the
                // default case and are skipped.
                case "Start":
                {reader.ParseAttribute(ref m_startField, XmlTypeCode.Empty);}
                    break;
                case "End":
                {reader.ParseAttribute(ref m_endField, XmlTypeCode.Empty);}
                    break;
                case "Value":
                {reader.ParseAttribute(ref m_valueField, XmlTypeCode.Empty);}
                    break;
				case "Label":
				{ reader.ParseAttribute(ref m_labelField, XmlTypeCode.Empty); }
					break;
				case "Base":
				{reader.ParseAttribute(ref m_baseField, XmlTypeCode.Empty);}
                    break;
                case "Multiplier":
                {reader.ParseAttribute(ref m_multiplierField, XmlTypeCode.Empty);}
                    break;
                case "Shift":
                {reader.ParseAttribute(ref m_shiftField, XmlTypeCode.Empty);}
                    break;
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
        // Text content replaces any Value attribute, and with several text nodes the last one
        // wins: an element with Value attribute a and text b ends with Value b.
        while (reader.NodeType == XmlNodeType.Text)
        {
            m_valueField = reader.Value; 
            reader.Read();
        }
        // Steps past the node that stopped the loop, expected to be the closing CompoundValue tag.
        reader.Read();
    }
    else
    {
        //Emit empty attribute fields
        while(reader.MoveToNextAttribute())
        {
            // Empty element: same attribute handling as the non-empty branch, so both switches
            // have to change together.
            switch(reader.Name)
            {
                case "Start":
                {reader.ParseAttribute(ref m_startField, XmlTypeCode.Empty);}
                    break;
                case "End":
                {reader.ParseAttribute(ref m_endField, XmlTypeCode.Empty);}
                    break;
                case "Value":
                {reader.ParseAttribute(ref m_valueField, XmlTypeCode.Empty);}
                    break;
                case "Label":
				{ reader.ParseAttribute(ref m_labelField, XmlTypeCode.Empty); }
                    break;
                case "Base":
                {reader.ParseAttribute(ref m_baseField, XmlTypeCode.Empty);}
                    break;
                case "Multiplier":
                {reader.ParseAttribute(ref m_multiplierField, XmlTypeCode.Empty);}
                    break;
                case "Shift":
                {reader.ParseAttribute(ref m_shiftField, XmlTypeCode.Empty);}
                    break;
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

        /// <summary>
        /// Value is written through the WriteAttributeBool extension, while every other attribute
        /// uses WriteAttributeString.
        /// </summary>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
//BitFieldSchema OutputXmlWriter...
        // Element container.
        this.WriteXmlInternalTop(writer, "CompoundValue");
        // Output attributes if present.
        writer.WriteAttributeString("Start", m_startField);
        writer.WriteAttributeString("End", m_endField);
        this.WriteAttributeBool(writer, "Value", m_valueField);
        writer.WriteAttributeString("Label", m_labelField);
        writer.WriteAttributeString("Base", m_baseField);
        writer.WriteAttributeString("Multiplier", m_multiplierField);
        writer.WriteAttributeString("Shift", m_shiftField);
//End
        }

        /// <summary>
        /// No schema is provided; null is the usual IXmlSerializable answer.
        /// </summary>
        public XmlSchema GetSchema()
        {
              return(null);
        }

        public override string ToString()
        {
            // The last slot is "i" only for VARIABLE fields and empty otherwise; with VARIABLE,
            // Start 0, End 7, Value x, Base 1, Multiplier 2 and Shift 3 the result is "VARIABLE: 0
            // (7) >>> [ x ( 1 + ( 2 * 3^(i ) ) ) ]".
            return String.Format("{0}: {1} ({2}) >>> [ {3} ( {4} + ( {5} * {6}^({7} ) ) ) ]", TypeOfField, Start, End, Value, Base, Multiplier, Shift, TypeOfField == FieldTypes.VARIABLE ? "i" : "");
        }
    }
}
