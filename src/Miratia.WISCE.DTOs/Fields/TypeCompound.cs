using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Text;
using Convert = System.Convert;
namespace Miratia.WISCE.DTOs.Fields
{
    /// <summary>
    /// Range or enumeration type for a bit field: Start, End and Value attributes with an optional
    /// list of CompoundValue children.
    /// </summary>
    [Serializable]
    public class TypeCompound : BaseDTO, IXmlSerializable
    {
        #region Private Member Variables
        List<CompoundValue> m_compoundValues;
        string m_startField;
        string m_endField;
        string m_valueField;
        bool m_isEnumerationField;

        #endregion

        #region Public Members and Properties

        /// <summary>
        /// The compound value starting value;
        /// </summary>
        public string Start
        {
            get { return m_startField; }
            set { m_startField = value; }
        }

        /// <summary>
        /// The compound value ending value;
        /// Gets compound value ending bit
        /// </summary>
        public string End
        {
            get { return m_endField; }
            set { m_endField = value; }
        }

        /// <summary>
        /// Gets or sets the Value of Bit Base or Register Type
        /// </summary>
        public string Value
        {
            get { return m_valueField; }
            set { m_valueField = value; }
        }

        /// <summary>
        /// Determines whether the compound value represents a numerical range or enumeration
        /// Gets boolean indication of whether this compound value is an enumeration or a bit/data range
        /// </summary>
        [XmlIgnore]
        public bool IsEnumeration
        {
            get { return m_isEnumerationField; }
            set { m_isEnumerationField = value; }
        }

        /// <summary>
        /// Gets or sets a list of compound values for register bit fields
        /// </summary>
        public List<CompoundValue> CompoundValues
        {
            get { return m_compoundValues; }
            set { m_compoundValues = value; }
        }

        #endregion

        #region Comparison

        /// <summary>
        /// Orders values as signed base-10 integers, e.g. "-1" before "2" before "10", where a
        /// string sort would put "10" before "2"; a null Value counts as 0, and a hex or otherwise
        /// non-decimal Value throws during the sort.
        /// </summary>
        private int CompareByValue(CompoundValue elementA, CompoundValue elementB)
        {
            Int64 value1 = Convert.ToInt64(elementA.Value, 10);
            Int64 value2 = Convert.ToInt64(elementB.Value, 10);
            return value1.CompareTo(value2);
        }

        #endregion

        #region IXmlSerializable Members

        public void ReadXml(XmlReader reader)
        {
            this.m_startField = reader.GetAttribute("Start");
            this.m_endField = reader.GetAttribute("End");
            this.m_valueField = reader.GetAttribute("Value");

            // Cleared first so that an element with no CompoundValue children reads back with a
            // null list, not an empty one.
            m_compoundValues = null;
            // Returns to the element node after attribute reads so that the empty-element check
            // applies to this element.
            reader.MoveToElement();

            // Self-closing element: there is no content or end tag to consume.
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }

            reader.ReadStartElement();

            // Children are read up to this element's own end tag.

            while (reader.MoveToContent() != XmlNodeType.EndElement && reader.EOF != true)
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case "CompoundValue":
                        {
                            if (m_compoundValues == null)
                                m_compoundValues = new List<CompoundValue>();
                            XmlSerializer deserializer = new XmlSerializer(typeof(CompoundValue));
                            m_compoundValues.Add((CompoundValue)deserializer.Deserialize(reader));
                            break;
                        }
                        // Elements this version does not know are skipped whole, so newer files
                        // still load, but those elements are lost when the file is saved again.
                        default://Skip this node as it is unknown to the current version of the application
                        {
                            reader.Skip();
                            break;
                        }
                    }
                }
                else if (reader.NodeType == XmlNodeType.Whitespace || reader.NodeType == XmlNodeType.None)//Ignore it.
                    reader.Read();
                else
                    throw new InvalidOperationException("Deserialization sequence error. Tag name containing text '" + reader.Value.ToString() + "' and of type " + reader.NodeType.ToString() + " was not expected.");
            }
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            // Null attributes are left out, so a missing Start, End or Value reads back as null.
            if (this.m_startField != null) writer.WriteAttributeString("Start", m_startField);
            if (this.m_endField != null) writer.WriteAttributeString("End", m_endField);
            if (this.m_valueField != null) writer.WriteAttributeString("Value", m_valueField);
            if (m_compoundValues != null)
            {
                // Sorting is in place and only when SortTypes is set, so the live list is
                // reordered as a side effect of saving.
                if (Settings.Default.SortTypes)
                    m_compoundValues.Sort(CompareByValue);
                XmlSerializer serializer = new XmlSerializer(typeof(CompoundValue));
                foreach (CompoundValue compoundValue in m_compoundValues)
                    serializer.Serialize(writer, compoundValue, s_namespace);
            }
        }

        public System.Xml.Schema.XmlSchema GetSchema() { return (null); }

        #endregion

        #region Public Implementations

        /// <summary>
        /// Lists only the non-null attributes in braces, e.g. {Start: 0, End: 3}; with all three
        /// null the result is an empty string. The ", " prefix on End and Value stays even when
        /// Start is null.
        /// </summary>
        public override string ToString()
        {
            //Format the output
            StringBuilder output = new StringBuilder();
            // blank out start end and value fields so they don't appear
            if ((m_startField != null) ||
                (m_endField != null) ||
                (m_valueField != null))
            {
                output.Append("{");
                if (m_startField != null) output.Append("Start: " + m_startField);
                if (m_endField != null) output.Append(", End: " + m_endField);
                if (m_valueField != null) output.Append(", Value: " + m_valueField);

                output.Append("}");
            }

            return output.ToString();

        }

        #endregion
    }
}
