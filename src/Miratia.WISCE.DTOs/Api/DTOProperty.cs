using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Linq;

namespace Miratia.WISCE.DTOs.Api
{
    /// <summary>
    /// One saved property value: its text, the name of its type and its options.
    /// </summary>
    public class DTOProperty
    {
        public string Type { get; set; }
        public string Value { get; set; }
        public string[] Options { get; set; }

        /// <summary>
        /// The value converted to the given type
        /// </summary>
        public object GetValue(Type type)
        {
            return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(Value);
        }

        /// <summary>
        /// Reads a &lt;Value type="..."&gt;text&lt;/Value&gt; element; null when there is none.
        /// </summary>
        public static explicit operator DTOProperty(XElement element)
        {
            if (element == null)
                return null;
            return new DTOProperty { Type = (string)element.Attribute("type"), Value = element.Value };
        }
    }

    /// <summary>
    /// The saved property values of an object, by property name.
    /// </summary>
    public class DTOBase
    {
        private readonly Dictionary<string, DTOProperty> properties = new Dictionary<string, DTOProperty>();

        public IDictionary<string, DTOProperty> Properties
        {
            get { return properties; }
        }

        public void ReadXml(XElement root)
        {
            foreach (XElement element in root.Elements())
            {
                DTOProperty property = (DTOProperty)element.Element("Value");
                if (property != null)
                    properties[element.Name.LocalName] = property;
            }
        }
    }
}
