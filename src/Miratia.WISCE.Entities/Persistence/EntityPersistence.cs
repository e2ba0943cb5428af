using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using Miratia.WISCE.DTOs.Api;
using Miratia.WISCE.Entities.Persistence;

namespace Miratia.WISCE.Entities
{
    /// <summary>
    /// What a use case file keeps about an entity besides its persistable properties, and the
    /// record of which properties changed since it was loaded.
    /// </summary>
    public abstract partial class Entity
    {
        private readonly HashSet<string> _changedProperties = new HashSet<string>();

        public Guid Id { get; set; }
        public int Version { get; set; }
        public string TemplateFileName { get; set; }
        public System.Type TemplateType { get; set; }
        public string ClientIdentifier { get; set; }
        public string OldSchemaPath { get; set; }
        public string MultiVariatePath { get; set; }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            _changedProperties.Add(e.PropertyName);
            base.OnPropertyChanged(e);
        }

        public void EmptyHasChanged()
        {
            _changedProperties.Clear();
        }

        public bool ValueChanged(string propertyName)
        {
            return _changedProperties.Contains(propertyName);
        }

        public bool CanTypeBeSet(System.Type type)
        {
            return type != null;
        }

        /// <summary>
        /// Finds a type by its assembly-qualified or full name among the loaded assemblies
        /// </summary>
        public System.Type FindType(string typeName)
        {
            return System.Type.GetType(typeName) ?? AppDomain.CurrentDomain.GetAssemblies()
                .Select(assembly => assembly.GetType(typeName)).FirstOrDefault(type => type != null);
        }

        /// <summary>
        /// Writes the persistable properties, each as &lt;Name&gt;&lt;Value type="..."&gt;text&lt;/Value&gt;&lt;/Name&gt;
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            foreach (PersistablePropertyInfo property in new PersistableTypeInfo(GetType()).Properties.Where(p => !p.Attribute.IsID && !p.IsList))
            {
                object value = property.PropInfo.GetValue(this, null);
                writer.WriteStartElement(property.PropInfo.Name);
                writer.WriteStartElement("Value");
                writer.WriteAttributeString("type", property.PropInfo.PropertyType.AssemblyQualifiedName);
                writer.WriteString(TypeDescriptor.GetConverter(property.PropInfo.PropertyType).ConvertToInvariantString(value));
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Sets the persistable properties from saved values
        /// </summary>
        public void SetProperties(DTOBase values)
        {
            foreach (PersistablePropertyInfo property in new PersistableTypeInfo(GetType()).Properties)
            {
                DTOProperty saved;
                if (property.PropInfo.CanWrite && values.Properties.TryGetValue(property.PropInfo.Name, out saved))
                    property.PropInfo.SetValue(this, saved.GetValue(property.PropInfo.PropertyType), null);
            }
        }

        public static explicit operator DTOBase(Entity entity)
        {
            return new DTOBase();
        }
    }
}
