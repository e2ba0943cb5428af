using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

namespace Miratia.WISCE.DTOs
{
    /// <summary>
    /// How the generated XML readers want an attribute value read; Empty reads it by the field's own type.
    /// </summary>
    public enum XmlTypeCode
    {
        Empty,
        String,
        Boolean,
        Int32,
    }

    /// <summary>
    /// Text forms of DTO values, as the generated XML readers and writers use them: enums by name,
    /// numbers in decimal or 0x hex, a DTO by its XML text, its enum property, or the names of its
    /// true flags (e.g. Access "Read,Write").
    /// </summary>
    public static class DTOExtensions
    {
        public static T Parse<T>(string value)
        {
            return (T)Parse(typeof(T), value);
        }

        private static object Parse(Type type, string value)
        {
            value = value.Trim();
            if (type == typeof(string))
                return value;
            if (type.IsEnum)
                return Enum.Parse(type, value, true);
            if (type == typeof(bool))
                return value == "1" || (value != "0" && bool.Parse(value));
            if (type.IsPrimitive)
                return value.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                    ? Convert.ChangeType(Convert.ToUInt64(value.Substring(2), 16), type, CultureInfo.InvariantCulture)
                    : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                list.Add(Parse(type.GetGenericArguments()[0], value));
                return list;
            }
            if (value.StartsWith("<"))
                return Serialization.Deserialize(type, XmlReader.Create(new StringReader(value)));
            object dto = Activator.CreateInstance(type);
            PropertyInfo text = TextProperty(type);
            if (text != null)
            {
                text.SetValue(dto, Parse(text.PropertyType, value), null);
                return dto;
            }
            foreach (string flag in value.Split(new char[] { ',', '|', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                type.GetProperty(flag, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase).SetValue(dto, true, null);
            return dto;
        }

        /// <summary>
        /// The property a DTO's plain text stands for: its [XmlText], else its first enum property.
        /// </summary>
        private static PropertyInfo TextProperty(Type type)
        {
            PropertyInfo first = null;
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanWrite || !property.CanRead)
                    continue;
                if (property.IsDefined(typeof(XmlTextAttribute), true))
                    return property;
                if (first == null && property.PropertyType.IsEnum)
                    first = property;
            }
            return first;
        }

        /// <summary>
        /// The plain text of a DTO whose only set property is its text one, else null.
        /// </summary>
        private static string TextForm(object dto)
        {
            PropertyInfo text = TextProperty(dto.GetType());
            if (text == null || dto is IList)
                return null;
            foreach (PropertyInfo property in dto.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property == text || !property.CanRead || !property.CanWrite || property.GetIndexParameters().Length > 0 || property.IsDefined(typeof(XmlIgnoreAttribute), true))
                    continue;
                object value = property.GetValue(dto, null);
                if (value != null && !value.Equals(false))
                    return null;
            }
            return Convert.ToString(text.GetValue(dto, null), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads the attribute the reader is on into field.
        /// </summary>
        public static void ParseAttribute<T>(this XmlReader reader, ref T field, XmlTypeCode typeCode)
        {
            field = Parse<T>(reader.Value);
        }

        /// <summary>
        /// Passes over an attribute this version does not know.
        /// </summary>
        public static void SkipAttribute(this XmlReader reader)
        {
        }

        public static uint ToUInt32(this string value)
        {
            return Parse<uint>(value);
        }

        /// <summary>
        /// Writes the top of a DTO's element: opens it unless the serializer already has, then
        /// writes its own simple properties as attributes and its DTO properties as child elements.
        /// </summary>
        public static void WriteXmlInternalTop(this object dto, XmlWriter writer, string elementName)
        {
            if (writer.WriteState != WriteState.Element)
                writer.WriteStartElement(elementName);
            List<PropertyInfo> children = new List<PropertyInfo>();
            foreach (PropertyInfo property in dto.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                if (!property.CanRead || !property.CanWrite || property.GetIndexParameters().Length > 0 || property.IsDefined(typeof(XmlIgnoreAttribute), true))
                    continue;
                object value = property.GetValue(dto, null);
                Type type = property.PropertyType;
                if (value == null || value.Equals(false) || type == dto.GetType())
                    continue;
                string text = type == typeof(string) || type.IsPrimitive || type.IsEnum ? Convert.ToString(value, CultureInfo.InvariantCulture) : TextForm(value);
                if (text != null)
                    writer.WriteAttributeString(property.Name, text);
                else
                    children.Add(property);
            }
            foreach (PropertyInfo property in children)
            {
                object value = property.GetValue(dto, null);
                foreach (object item in value is IList ? (IList)value : new object[] { value })
                    Serialization.Serialize(writer, item, property.Name);
            }
        }

        /// <summary>
        /// Writes an attribute when it has a value.
        /// </summary>
        public static void WriteAttributeBool(this object dto, XmlWriter writer, string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
                writer.WriteAttributeString(name, value);
        }
    }

    /// <summary>
    /// XmlSerializer use for DTO parts read under their own element names.
    /// </summary>
    public static class Serialization
    {
        private static readonly Dictionary<string, XmlSerializer> sm_serializers = new Dictionary<string, XmlSerializer>();
        private static readonly XmlSerializerNamespaces sm_noNamespaces = new XmlSerializerNamespaces(new XmlQualifiedName[] { new XmlQualifiedName(string.Empty, string.Empty) });

        private static XmlSerializer For(Type type, string elementName)
        {
            string key = type.FullName + "/" + elementName;
            lock (sm_serializers)
            {
                XmlSerializer serializer;
                if (!sm_serializers.TryGetValue(key, out serializer))
                    sm_serializers[key] = serializer = new XmlSerializer(type, new XmlRootAttribute(elementName));
                return serializer;
            }
        }

        internal static object Deserialize(Type type, XmlReader reader)
        {
            reader.MoveToContent();
            return For(type, reader.LocalName).Deserialize(reader);
        }

        /// <summary>
        /// Reads the element the reader is on, whatever its name, as a T.
        /// </summary>
        public static T Deserialize<T>(XmlReader reader)
        {
            return (T)Deserialize(typeof(T), reader);
        }

        public static T DeserializeText<T>(string text)
        {
            return DTOExtensions.Parse<T>(text);
        }

        public static void Serialize(XmlWriter writer, object value, string elementName)
        {
            For(value.GetType(), elementName).Serialize(writer, value, sm_noNamespaces);
        }
    }
}
