using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Reflection;
using System.IO;
using System.Xml;
using System.Collections;
using System.Xml.Linq;
using Miratia.WISCE.Common;
using Miratia.WISCE.DTOs.Api;

namespace Miratia.WISCE.Entities.Persistence
{
    public class UseCase
    {
        #region --- Private Fields -----------------------

        // store the persistable type infos
        Dictionary<System.Type, PersistableTypeInfo> typeListings;

        // Store SchemaNamespace
        private string XMLSchemaNamespace = @"http://www.w3.org/2001/XMLSchema";

        // track changes
        private bool internalChangeUpdate = false;


        #endregion

        public bool HasDifferences
        {
            get;
            set;
        }

        #region --- Save Logic ---------------------------

        public void Save(string file, Entity entity)
        {
            // Create a setting to use indenting
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.NewLineHandling = NewLineHandling.Entitize;

            // Create a memory stream
            MemoryStream stream = new MemoryStream();

			// Create an xml writer to the stream
            XmlWriter writer;
			writer = XmlWriter.Create (stream,settings);
			
			// Get the type
            System.Type type = entity.GetType();

            // Get the type info
            PersistableTypeInfo info = GetTypeInfo(type);

            // get the root element
            writer.WriteStartElement(type.Name);
            
            // write the internal details
            WriteSchema(entity,writer);
            
            // Go through all the properties
            foreach (PersistablePropertyInfo property in info.Properties)
            {
                // Check if we should ignore this item
                if (property.Attribute.IsID == true || property.Attribute.Order == int.MaxValue
                    || property.Attribute.Order == int.MinValue)
                    continue;

                // Write the start element
                writer.WriteStartElement(property.PropInfo.Name);

                // Create internal variable
                object value = null;
                
                // see if the property is a list
                if (property.IsList)
                {
                    // Create list, cast to iterator
                    IEnumerable list = (IEnumerable)property.PropInfo.GetValue(entity, null);

                    // Write values
                    writer.WriteStartElement("Values");

                    // write attributes
                    writer.WriteAttributeString("type", typeof(List<>).GetGenericTypeDefinition().FullName.Replace("`1", ""));
                    writer.WriteAttributeString("subType", property.PropInfo.PropertyType.GetGenericArguments()[0].AssemblyQualifiedName);

                    // Go through the entries
                    foreach (object entry in list)
                    {
                        // Write add
                        writer.WriteStartElement("Value");
                        writer.WriteAttributeString("type", entry.GetType().AssemblyQualifiedName);

                        // See if the class is serializable
                        if (entry.GetType().GetInterface("IXmlSerializable") != null)
                            // Use the write to string to store it
                            writer.WriteValue(entry.ToString());
                        else if (entry is IXmlSerializable)
                            // Otherwise write recursively
                            ((IXmlSerializable)entry).WriteXml(writer);

                        writer.WriteEndElement();
                    }

                    writer.WriteEndElement();
                }
                else
                {
                    // get the values
					value = property.PropInfo.GetValue(entity, null);

					// Written as a Value element with its type, as Load reads it
					writer.WriteStartElement("Value");
					writer.WriteAttributeString("type", property.PropInfo.PropertyType.AssemblyQualifiedName);

					if (property.IsIXmlSerializable) 
						// Call the writexml function
						((IXmlSerializable)value).WriteXml (writer);
					else if (value != null)
						writer.WriteValue (value);

					writer.WriteEndElement();
                }

                // End the element
                writer.WriteEndElement();
            }

            // End the root element
            writer.WriteEndElement();

            // Close the writer
            writer.Flush();
            writer.Close();

            // Write the memory stream to the file
            FileStream filestream = File.Create(file);
            stream.WriteTo(filestream);
            filestream.Flush();
            filestream.Close();
        }
        #endregion
        #region --- Private Functions (Save) --- 

        private PersistableTypeInfo GetTypeInfo(System.Type type)
        {
            // See if we have one in memory
            if (typeListings != null && typeListings.ContainsKey(type) == true)
                return typeListings[type];

            // see if the type is of subtype Entity, if not skip
            if (type.IsSubclassOf(typeof(Entity)) == false)
                return null;

            // Create a type info
            PersistableTypeInfo info = new PersistableTypeInfo(type);

            // add to the type listings
            if (typeListings == null)
                typeListings = new Dictionary<System.Type, PersistableTypeInfo>();

            // add to the type listings
            typeListings[type] = info;

            // return the info
            return info;
        }
        private void WriteSchema(Entity entity, XmlWriter writer)
        {
            // Start element
            writer.WriteStartElement("SchemaDefinition");
            
            // Write ID
            writer.WriteElementString("ID", entity.Id.ToString());
            writer.WriteElementString("Version", entity.Version.ToString());

            // Only the client will know the true identifier
            writer.WriteElementString("TemplateFileName", entity.TemplateFileName);
            writer.WriteElementString("TemplateType", entity.TemplateType == null ? null : entity.TemplateType.AssemblyQualifiedName);
            writer.WriteElementString("ClientIdentifier", entity.ClientIdentifier);
            
            // Copy OldSchemaPath
            writer.WriteElementString("OldSchemaPath", entity.OldSchemaPath);

            // Also copy the MultiVariatePath if available
            if (entity.MultiVariatePath != null && entity.MultiVariatePath.Length > 0)
                writer.WriteElementString("MultiVariatePath", entity.MultiVariatePath);
            
            // close element
            writer.WriteEndElement();
        }
        #endregion

        #region --- Load Logic ---------------------------

        public void Load(string file, Entity entity)
        {
            // Create xml reader for the file
            XDocument doc;
            using (XmlReader reader = XmlReader.Create(file, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit }))
			    doc = XDocument.Load(reader);
			
			// Get the element
			XElement root = doc.Element (entity.GetType().Name);

			// Get the type info
            PersistableTypeInfo info = GetTypeInfo(entity.GetType());

            // Only load the schema definition
            XElement schema = root.Element("SchemaDefinition");

            // Load the schema
            LoadEntity(entity, schema);

            // Zero the entity changed flag
            entity.EmptyHasChanged();

            // go through each of the element
            foreach (XElement elem in root.Elements())
            {
                // check is this is an attribute
                PersistablePropertyInfo prop = info.Properties.Where(key =>
                    key.PropInfo.Name == elem.Name.LocalName).FirstOrDefault();

                // skip if not found
                if (prop == null)
                    continue;

                // get the element value
                DTOProperty property = (DTOProperty)elem.Element("Value");
                
                // see if the attribute has xml options
                if (property != null && elem.Attribute(XName.Get("options", XMLSchemaNamespace)) != null)
                {
                    // get the options string
                    string options = null;
					options = elem.Attribute (XName.Get ("options", XMLSchemaNamespace)).Value;

					// set the options
                	property.Options = options.Split(',');
				}

				// See if the value is null
				if (property == null) 
				{
					XElement element = elem.Element("Values");

					// Make sure we found it
					if (element == null) 
						continue;

					// Create the list from the sub type attribute
					prop.PropInfo.SetValue(entity,
						Activator.CreateInstance(typeof(List<>).MakeGenericType(entity.FindType(element.Attribute("subType").Value))), null);

					// Get the type
					System.Type geneqtype = entity.FindType(element.Attribute("subType").Value);

					// Get the Listing
					IEnumerable enumerator = (IEnumerable) prop.PropInfo.GetValue(entity, null);

					// Convert to collection
					ICollection collection = enumerator as ICollection;

					// Go through the values
					foreach (XElement value in element.Elements()) 
					{
						// Create the entity
						object oentity = null;

						if (value.Attribute("type") == null)
							continue;

						// Try and see if we can just create an instance
						oentity = Activator.CreateInstance (entity.FindType (value.Attribute ("type").Value));

						// Load the entity if necessary
						if (oentity as Entity != null) 
							LoadEntity ((Entity)oentity, value);

						// add entity to list
						collection.GetType ().GetMethod ("Add").Invoke (collection, new object[] { oentity });
					}
				} 
				else 
				// Set the type
				prop.PropInfo.SetValue(entity, property.GetValue(entity.FindType(property.Type)), null);
            }
		}
        #endregion

        #region --- Private Functions (Load) -------------

        private void LoadEntity(Entity entity, XElement element)
        {
			// Make sure descriptor is not null
        	if (element == null)
        		return;
            
			// Get the id node
            XElement nodeID = element.Element("ID");

            // If we have the node then create the id
            if (nodeID != null)
            {
                // See if we need to get the old value
                if (entity.Id != Guid.Empty)
                {
                    // flag the internal change
                    internalChangeUpdate = true;
                    
                    // set the id based on to string
                    entity.Id = new Guid(nodeID.Value);
                }
                else
                    entity.Id = new Guid(nodeID.Value);
            }

            // If we have the node then set the version
            XElement nodeVersion = element.Element("Version");
            if (nodeVersion != null)
            {
                // flag the internal change
                internalChangeUpdate = true;

                // set the version
                entity.Version = Convert.ToInt32(nodeVersion.Value);
            }


            // Get the template file name node
            XElement nodeTemplate = element.Element("TemplateFileName");

            // If we have the node then set the template file name
            if (nodeTemplate != null)
            {
                // See if we need to get the old value
                if (entity.TemplateFileName != null && entity.TemplateFileName.Length > 0)
                {
                    // See if we need to retrieve the old value
                    if (entity.ValueChanged("TemplateFileName") == false)
                    {
                        // flag the internal change
                        internalChangeUpdate = true;

                        // set the template file name
                        entity.TemplateFileName = nodeTemplate.Value;
                    }
                }
                else
                    entity.TemplateFileName = nodeTemplate.Value;

            }

            // Set the ClientIdentifier
            XElement nodeName = element.Element("ClientIdentifier");

            // Actual version
            if (nodeName != null)
            {
                // See if we need to get the old value
                if (entity.ClientIdentifier != null && entity.ClientIdentifier.Length > 0)
                {
                    // See if we need to retrieve the old value
                    if (entity.ValueChanged("ClientIdentifier") == false)
                    {
                        // flag the internal change
                        internalChangeUpdate = true;

                        // set the client identifier
                        entity.ClientIdentifier = nodeName.Value;
                    }
                }
                else
                    entity.ClientIdentifier = nodeName.Value;
            }

            // Get the template type node
            XElement templateType = element.Element("TemplateType");

            // See if class?
            if (templateType != null)
            {
                // Set the value
                System.Type type = System.Type.GetType(templateType.Value);

                // Check if we can set
                if (entity.CanTypeBeSet(type))
                    entity.TemplateType = type;
            }

            // Copy OldSchemaPath
            XElement nodeOldSchemaPath = element.Element("OldSchemaPath");

            // Actual version
            if (nodeOldSchemaPath != null)
            {
                // See if we need to get the old value
                if (entity.OldSchemaPath != null && entity.OldSchemaPath.Length > 0)
                {
                    // See if we need to retrieve the old value
                    if (entity.ValueChanged("OldSchemaPath") == false)
                    {
                        // flag the internal change
                        internalChangeUpdate = true;

                        // set the old schema path
                        entity.OldSchemaPath = nodeOldSchemaPath.Value;
                    }
                }
                else
                    entity.OldSchemaPath = nodeOldSchemaPath.Value;
            }

            // Also copy the MultiVariatePath if available
            XElement nodeMulti = element.Element("MultiVariatePath");

            if (nodeMulti != null && nodeMulti.Value != null && nodeMulti.Value.Length > 0)
            {
                // Check if we have an old chip
                if (entity.MultiVariatePath != null && entity.MultiVariatePath.Length > 0)
                {
                    // See if we need to retrieve the old value
                    if (entity.ValueChanged("MultiVariatePath") == false)
                    {
                        // copy the new value directly
                        entity.MultiVariatePath = nodeMulti.Value;

                        // no need to store the old value
                        internalChangeUpdate = true;
                    }
                }
                else
                    entity.MultiVariatePath = nodeMulti.Value;
            }
        }

        #endregion

        #region --- Public Functions --------------------

        /// <summary>
        /// This function saves chip 'state' to a memory stream that can be 
        /// referenced later.
        /// </summary>
        public MemoryStream SaveCurrentState(Entity entity)
        {
            // Create a setting to use indenting
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.NewLineHandling = NewLineHandling.Entitize;

            // Create a memory stream
            MemoryStream stream = new MemoryStream();
			
			// Create an xml writer to the stream
            XmlWriter writer; 
			writer = XmlWriter.Create (stream,settings);
			
			// get the root element
            writer.WriteStartElement(entity.GetType().Name);
            
            // write the internal details
            WriteSchema(entity, writer);

            // write all the class data
            entity.WriteXml(writer);

            // End the root element
            writer.WriteEndElement();

            // Close the writer
            writer.Flush();
            writer.Close();

            // return the stream
            return stream;
        }


        /// <summary>
        /// Loads the current state into the Entity
        /// </summary>
        public void LoadCurrentState(MemoryStream BackedUpState, Entity entity)
        {
            // make sure backup steam is object
            if (BackedUpState == null)
                return;
            
			// Create xml reader for current stream
			BackedUpState.Seek(0, SeekOrigin.Begin);
			XDocument doc = XDocument.Load (BackedUpState);
			XElement root = doc.Element (entity.GetType ().Name);

        	// skip if root is null
        	if (root == null)
        		return;

        	// read the schema definition
            XElement nodeSchemaDefinition = root.Element("SchemaDefinition");
        	if (nodeSchemaDefinition != null)
	            LoadEntity(entity, nodeSchemaDefinition);

            // Get the stream position
            long streampos = BackedUpState.Position;

            // Make sure the reader is defferent
            if (BackedUpState.Position > 0 && BackedUpState.Position < BackedUpState.Length)
                BackedUpState.Seek(0, SeekOrigin.Begin);

            // get internal details
            DTOBase oentity = (DTOBase) entity;

			// read from the xml
            oentity.ReadXml(root);

            // copy it over
            entity.SetProperties(oentity);

            // Zero the entity changed flag
            entity.EmptyHasChanged();

            // Set the position back
            BackedUpState.Position = streampos;
        }
        #endregion
    }
}
