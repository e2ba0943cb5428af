using System;
using System.Xml;
using System.Collections.Generic;
using Miratia.WISCE.DTOs.Fields;
using System.Xml.Serialization;

namespace Miratia.WISCE.DTOs.Algorithms
{
    /// <summary>
    /// A structure field that groups other DSPFieldDef entries. It inherits the name, count and
    /// visibility of a single field.
    /// </summary>
    [Serializable()]
    public class DSPStructureDef : DSPFieldDef, IXmlSerializable
    {
        #region Member Variables

        string m_structureName;

        List<DSPFieldDef> m_fields;

        FieldControlType m_controlType;

        #endregion

        #region Construction / Destruction

        public DSPStructureDef()
        {
        }

        public DSPStructureDef(string type)
        {
        }

        public DSPStructureDef(string type, int count)
        {
        }

        public DSPStructureDef(DSPStructureDef copy)
        {
        }

        #endregion

        #region Public Properties

        public double FieldCount
        {
            get
            {
                return 0;
            }
        }

        public string TypeDef
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public DSPFieldDef this[int index]
        {
            get
            {
                return null;
            }
        }

        public List<DSPFieldDef> Fields
        {
            get
            {
                return null;
            }
        }

        [System.ComponentModel.TypeConverter(typeof(Miratia.WISCE.DTOs.TypeConverters.DTOTypeConverter<FieldControlType>))]
        public FieldControlType ControlType
        {
            get
            {
                return null;
            }
            set
            {
            }
        }
        #endregion

        #region Methods

        public DSPFieldDef GetField(int index)
        {
            return null;
        }

        public void AddField(DSPFieldDef field)
        {
        }

        #endregion

        #region IXmlSerialisable Members

        /// <summary>
        /// This hides the base method rather than overriding it. Because this class lists
        /// IXmlSerializable again, interface calls reach this version. A call made through a
        /// variable typed DSPFieldDef still runs the base WriteXml.
        /// </summary>
        public new void WriteXml(XmlWriter writer)
        {
        }

        /// <summary>
        /// The same hiding applies as for WriteXml. Calls through a DSPFieldDef reference reach the
        /// base ReadXml, not this one.
        /// </summary>
        public new void ReadXml(XmlReader reader)
        {
        }

        #endregion

        #region Equality Functions

        public bool Equals(DSPStructureDef other)
        {
            return true;
        }

        public override string ToString()
        {
            return null;
        }

        #endregion
    }
}
