/*
 * Describes where something is placed: a position kind from the Locations enum, optional X and Y
 * values that may each be flagged as percentages, and an optional group name. The percent flags
 * travel with the numbers through XString and YString, through the hand-written XML form and into
 * equality, so 50 and 50% are different locations. ReadXml accepts the layout WriteXml produces: a
 * type attribute, then optional x, y and group child elements in that order.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Xml.Schema;
using Miratia.WISCE.DTOs.TypeConverters;

namespace Miratia.WISCE.DTOs.Panels
{
    [TypeConverter(typeof(DTOTypeConverter<Location>))]
    public class Location : BaseDTO, IXmlSerializable
    {
        #region Private Members
        private Locations m_position;
        private float? m_x;
        private bool m_xIsPercent;
        private float? m_y;
        private bool m_yIsPercent;
        private string m_group;
        #endregion

        #region Constructor
        public Location() { }

        /// <summary>
        /// Leaves both percent flags false and Position at the enum's default value.
        /// </summary>
        public Location(float? x, float? y)
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// The percent flags are set on the fields directly because the X and Y setters leave them
        /// untouched.
        /// </summary>
        public Location(float? x, bool xIsPercent, float? y, bool yIsPercent, string group, Locations location)
        {
            Position = location;
            X = x;
            m_xIsPercent = xIsPercent;
            Y = y;
            m_yIsPercent = yIsPercent;
            Group = group;
        }
        #endregion

        #region Public Methods
        public Locations Position { get { return m_position; } set { m_position = value; } }

        public float? X { get { return m_x; } set { m_x = value; } }

        public float? Y { get { return m_y; } set { m_y = value; } }

        /// <summary>
        /// A value with "%" marks the coordinate as a percentage, so "50%" gives X 50 and percent
        /// true. A null X formats as "" and setting "" or null sets X back to null.
        /// </summary>
        public string XString { get { return m_x == null ? "" : m_x + (m_xIsPercent ? "%" : ""); } set {
            if (string.IsNullOrEmpty(value))
            {
                m_xIsPercent = false;
                X = null;
                return;
            }
            if (value.Contains("%"))
            {
                m_xIsPercent = true;
                X = Convert.ToSingle(value.Replace("%", ""));

            }
            else
            {
                m_xIsPercent = false;
                X = Convert.ToSingle(value);
            }
        } }

        /// <summary>
        /// Mirrors XString for the Y coordinate: "" or null clears Y and its flag, a value
        /// containing % sets the flag, and Convert.ToSingle uses the current culture and throws on
        /// text that is not a number once % is removed.
        /// </summary>
        public string YString { get { return m_y == null ? "" : m_y + (m_yIsPercent ? "%" : ""); } set {
            if (string.IsNullOrEmpty(value))
            {
                m_yIsPercent = false;
                Y = null;
                return;
            }
            if (value.Contains("%"))
            {
                m_yIsPercent = true;
                Y = Convert.ToSingle(value.Replace("%", ""));

            }
            else
            {
                m_yIsPercent = false;
                Y = Convert.ToSingle(value);
            }
        } }

        public string Group { get { return m_group; } set { m_group = value; } }
        #endregion

        #region IXmlSerializable Members
        //we implement this manually, as it provides for getting the position as an enum, since hex mapping will provide the name as such
        //and this allows us to easily extend positioning systems.
        public void ReadXml(System.Xml.XmlReader reader)
        {
            // The type attribute must hold a Locations member name; Enum.Parse throws on any other
            // text.
            reader.MoveToAttribute("type");
            Position = (Locations)Enum.Parse(typeof(Locations), reader.Value);

            reader.MoveToElement();
            // Captured before ReadStartElement, since the reader moves on after it; a self-closing
            // element is fully consumed here and leaves X, Y and Group unset.
            bool isEmpty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (isEmpty) return;

            if (reader.Name == "x")
            {
                // Read moves to the text node, the second Read to the closing tag, and
                // ReadEndElement consumes it, leaving the reader on the next sibling; <x>50%</x>
                // sets X to 50 with the percent flag on. Only trailing % signs are trimmed here,
                // whereas XString removes every %.
                if (reader.Read())
                {
                    string Xvalue = reader.Value;
                    if(Xvalue.EndsWith("%"))
                    {
                        m_xIsPercent = true;
                        Xvalue = Xvalue.TrimEnd(new char[] { '%' });
                    }

                    X = Convert.ToSingle(Xvalue);
                    reader.Read();
                    reader.ReadEndElement();
                }
            }

            if(reader.Name == "y")
            {
                if(reader.Read()) {
                    string Yvalue = reader.Value;
                    if(Yvalue.EndsWith("%"))
                    {
                        m_yIsPercent = true;
                        Yvalue = Yvalue.TrimEnd(new char[] { '%' });
                    }

                    Y = Convert.ToSingle(Yvalue);
                    reader.Read();
                    reader.ReadEndElement();
                }
            }

            if (reader.Name == "group")
            {
                if (reader.Read())
                {
                    Group = reader.Value;
                    reader.Read();
                    reader.ReadEndElement();
                }
            }

            // Consumes the closing tag of the element itself, as IXmlSerializable requires.
            reader.ReadEndElement();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteAttributeString("type", Position.ToString());
            // Null coordinates are skipped entirely, and ReadXml reads them back as null because
            // it sets X or Y only when their elements are present.
            if(X != null)
            {
                string Xvalue = X.ToString();
                if (m_xIsPercent)
                    Xvalue += "%";

                writer.WriteElementString("x", Xvalue);
            }
             
            if(Y != null)
            {
                string Yvalue = Y.ToString();
                if (m_yIsPercent)
                    Yvalue += "%";

                writer.WriteElementString("y", Yvalue);
            }

            if (Group != "" && Group != null)
                writer.WriteElementString("group", Group);
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        #endregion

        #region Overriden Functions
        
        public override string ToString()
        {
            if (IsEmpty) return "Not Associated";

            // With X 10 and Y 50 percent this yields the position name followed by "=10,50%"; a
            // missing coordinate shows as an empty string, such as "=10,".
            return m_position.ToString() + "="+XString+","+YString;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is Location)) return false;

            Location L = obj as Location;

            if (m_position != L.m_position) return false;
            if (m_x != L.m_x) return false;
            if (m_xIsPercent != L.m_xIsPercent) return false;
            if (m_y != L.m_y) return false;
            if (m_yIsPercent != L.m_yIsPercent) return false;

            return (m_group == L.m_group);

        }

        /// <summary>
        /// Percent flags are mixed in only when their coordinate has a value; objects equal under
        /// Equals have identical fields and so still hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            int hashResult = 0;

            hashResult ^= m_position.GetHashCode();
            
            if(m_x != null){
                hashResult ^= m_x.GetHashCode();
                hashResult ^= m_xIsPercent.GetHashCode();
            }

            if(m_y != null){
                hashResult ^= m_y.GetHashCode();
                hashResult ^= m_yIsPercent.GetHashCode();
            }

            if(m_group != null)
                hashResult ^= m_group.GetHashCode();

            return hashResult;
        }
        #endregion
    }
}
