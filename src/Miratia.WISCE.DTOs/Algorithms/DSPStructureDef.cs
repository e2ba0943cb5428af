/*
 * Extends a field definition into a structure: an ordered list of child definitions, any of which
 * can itself be a structure, forming a tree. Fields added through AddField or AllFields get their
 * 1-based position as FieldIndex, while the raw Fields list changes the same storage without
 * numbering. The XML form adds a typeDef attribute, a ControlType element and one Field or
 * Structure element per child, in list order. It plugs into the base class's attribute and element
 * hooks, so nested structures are written and read recursively.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Miratia.WISCE.DTOs.Fields;
using System.Xml.Serialization;

namespace Miratia.WISCE.DTOs.Algorithms
{
    [Serializable()]
    public class DSPStructureDef : DSPFieldDef, IXmlSerializable
    {
        #region Member Variables

        string m_structureName;

        /// <summary>
        /// List order is field order, and the list is created here, so it is never null.
        /// </summary>
        List<DSPFieldDef> m_fields = new List<DSPFieldDef>();

        FieldControlType m_controlType;

        #endregion

        #region Construction / Destruction

        public DSPStructureDef()
        {
        }

        public DSPStructureDef(string type)
        {
            m_structureName = type;
        }

        public DSPStructureDef(string type, int count)
            : this(type)
        {
            Count = count;
        }

        /// <summary>
        /// Copies the definition; the fields themselves are shared.
        /// </summary>
        public DSPStructureDef(DSPStructureDef copy)
            : this(copy.m_structureName, copy.Count)
        {
            // Count comes through the chained constructor. Field, Type, FieldIndex, revisions and
            // writeability are not copied. The list is new, but its entries are the same objects,
            // so editing a child changes both copies.
            Name = copy.Name;
            ShortName = copy.ShortName;
            DataObjDefRef = copy.DataObjDefRef;
            DataObjDefDescription = copy.DataObjDefDescription;
            Visibility = copy.Visibility;
            m_controlType = copy.m_controlType;
            m_fields.AddRange(copy.m_fields);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Returns the same number as FieldDefnCount, but as a double.
        /// </summary>
        public double FieldCount
        {
            get
            {
                return m_fields.Count;
            }
        }

        public string TypeDef
        {
            get
            {
                return m_structureName;
            }
            set
            {
                m_structureName = value;
            }
        }

        /// <summary>
        /// An index outside 0 to count minus 1 throws ArgumentOutOfRangeException from the list.
        /// </summary>
        public DSPFieldDef this[int index]
        {
            get
            {
                return m_fields[index];
            }
        }

        /// <summary>
        /// Changes made through this live list do not set FieldIndex.
        /// </summary>
        public List<DSPFieldDef> Fields
        {
            get
            {
                return m_fields;
            }
        }

        /// <summary>
        /// The fields; a field added here gets its position (from 1) as FieldIndex.
        /// </summary>
        public Collection<DSPFieldDef> AllFields
        {
            get
            {
                // Each call wraps the same list without copying it, so items added through the
                // wrapper land in m_fields.
                return new FieldList(m_fields);
            }
        }

        private class FieldList : Collection<DSPFieldDef>
        {
            public FieldList(IList<DSPFieldDef> fields)
                : base(fields)
            {
            }

            /// <summary>
            /// Adding to a list of three fields inserts at index 3, so the new field gets
            /// FieldIndex 4; inserting in the middle does not renumber the fields after it.
            /// </summary>
            protected override void InsertItem(int index, DSPFieldDef item)
            {
                item.FieldIndex = index + 1;
                base.InsertItem(index, item);
            }
        }

        [System.ComponentModel.TypeConverter(typeof(Miratia.WISCE.DTOs.TypeConverters.DTOTypeConverter<FieldControlType>))]
        public FieldControlType ControlType
        {
            get
            {
                return m_controlType;
            }
            set
            {
                m_controlType = value;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Name of the field that holds the name of what the structure describes.
        /// </summary>
        public string NameFieldName
        {
            get { return "Name"; }
        }

        /// <summary>
        /// Name of the field that holds its description.
        /// </summary>
        public string DescriptionFieldName
        {
            get { return "Description"; }
        }

        public uint FieldDefnCount
        {
            get { return (uint)m_fields.Count; }
        }

        /// <summary>
        /// The index is cast to int; an index beyond the list throws as the indexer does.
        /// </summary>
        public DSPFieldDef FieldDefn(uint index)
        {
            return m_fields[(int)index];
        }

        /// <summary>
        /// The first field of a name, or null.
        /// </summary>
        public DSPFieldDef FieldDefn(string name)
        {
            // Matches by exact, case-sensitive name; a null name matches the first field whose
            // Name is null.
            return m_fields.Find(field => field.Name == name);
        }

        /// <summary>
        /// The algorithm definition that holds the structure as a configuration block.
        /// </summary>
        [XmlIgnore]
        public DSPAlgorithmDTO ParentDefnDTO { get; set; }

        public DSPFieldDef GetField(int index)
        {
            return m_fields[index];
        }

        public void AddField(DSPFieldDef field)
        {
            // Goes through the numbering wrapper, so the field's FieldIndex is set to its new
            // position.
            AllFields.Add(field);
        }

        #endregion

        #region IXmlSerialisable Members

        /// <summary>
        /// Because the class lists IXmlSerializable again, this hiding method is the one the
        /// interface calls. typeDef is written before the base attributes, and the base then calls
        /// the overridden WriteElements.
        /// </summary>
        public new void WriteXml(XmlWriter writer)
        {
            this.WriteAttributeBool(writer, "typeDef", m_structureName);
            base.WriteXml(writer);
        }

        /// <summary>
        /// Writes the base elements, the control type and each field as a Field or Structure.
        /// </summary>
        protected override void WriteElements(XmlWriter writer)
        {
            // Order on output is BitField, Visibility, ControlType, then the children. The element
            // name follows IsStructure, so ReadElement rebuilds each child with the right type.
            base.WriteElements(writer);
            if (m_controlType != null) Serialization.Serialize(writer, m_controlType, "ControlType");
            foreach (DSPFieldDef field in m_fields)
                Serialization.Serialize(writer, field, field.IsStructure() ? "Structure" : "Field");
        }

        public new void ReadXml(XmlReader reader)
        {
            // typeDef must be read while the reader is on the start element. Clearing first stops
            // a second read from appending to fields already present.
            reader.MoveToContent();
            m_structureName = reader.GetAttribute("typeDef");
            m_fields.Clear();
            base.ReadXml(reader);
        }

        protected override void ReadElement(XmlReader reader)
        {
            // Children are appended in document order; their FieldIndex comes from each one's
            // index attribute, not from its position.
            if (reader.LocalName == "Field")
                m_fields.Add(Serialization.Deserialize<DSPFieldDef>(reader));
            else if (reader.LocalName == "Structure")
                m_fields.Add(Serialization.Deserialize<DSPStructureDef>(reader));
            else if (reader.LocalName == "ControlType")
                m_controlType = Serialization.Deserialize<FieldControlType>(reader);
            else
                base.ReadElement(reader);
        }

        #endregion

        #region Equality Functions

        public bool Equals(DSPStructureDef other)
        {
            // A null other fails the base check first, so its members are never touched. The count
            // test is needed because Zip stops at the shorter list, which would let a shorter list
            // compare equal.
            return base.Equals(other) && m_structureName == other.m_structureName && m_fields.Count == other.m_fields.Count
                && System.Linq.Enumerable.All(System.Linq.Enumerable.Zip(m_fields, other.m_fields, (a, b) => a.Equals(b)), equal => equal);
        }

        public override string ToString()
        {
            // Falls back to the type name only when both Name and DataObjDefRef are null.
            return base.ToString() ?? m_structureName;
        }

        #endregion
    }
}
