/*
 * Holds a colour as red, green, blue and value strings, and derives a System.Drawing.Color from
 * the value string for display, falling back to a fixed grey when there is no value.
 */
using System;
using Miratia.WISCE.DTOs.TypeConverters;
using System.ComponentModel;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Drawing;
using System.Runtime;

namespace Miratia.WISCE.DTOs.Panels
{
    [Serializable]
    [TypeConverter(typeof(DTOTypeConverter<Colour>))]
    public class Colour: BaseDTO, IXmlSerializable
    {
        public Colour()
        {}

        public Colour(string red, string green, string blue, string value)
        {}

        private string m_redField;

        public string Red
        {
            get { return this.m_redField; }
            set { this.m_redField = value; }
        }

        private string m_greenField;

        public string Green
        {
            get { return this.m_greenField; }
            set { this.m_greenField = value; }
        }

        private string m_blueField;

        public string Blue
        {
            get { return this.m_blueField; }
            set { this.m_blueField = value; }
        }

        private string m_value;

        public string Value
        {
            get { return this.m_value; }
            set { this.m_value = value; }
        }


        public Color Col
        {
            get
            {
                // A null Value gives DimGray instead of being parsed.
                if (null != this.m_value)
                {
                    // Replace is ordinal and case-sensitive and changes every occurrence, not only
                    // a prefix: "#FF336699" becomes "#336699", which FromHtml reads as red 0x33,
                    // green 0x66, blue 0x99, while "#ff336699" is left unchanged.
                    string StrippedFullOpacity = this.m_value.Replace("#FF", "#");
                    // This runs after the first replace, so "#80336699" also becomes "#336699";
                    // any other leading pair keeps all eight digits.
                    string StrippedReducedOpacity = StrippedFullOpacity.Replace("#80", "#");
                    return ColorTranslator.FromHtml(StrippedReducedOpacity);
                }
                return System.Drawing.Color.FromKnownColor(KnownColor.DimGray);
            }
            set
            {
            }
        }

        /// <summary>
        /// Fields print as they are, so a null shows as nothing after its label; Value is printed
        /// under the label A.
        /// </summary>
        public override string ToString()
        {
            return "R: " + this.m_redField
                   + "\nG: " + this.m_greenField
                   + "\nB: " + this.m_blueField
                   + "\nA: " + this.m_value;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {}
        public void WriteXml(System.Xml.XmlWriter writer)
        {}
        public XmlSchema GetSchema()
        {
            return null;
        }
    }
}
