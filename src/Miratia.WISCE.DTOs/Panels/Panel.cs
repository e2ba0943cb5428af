/*
 * Describes a panel as a diagram block with a reference code, group, text fields, a set of
 * controls and a list of actions, all read from XML elements. Setup bridges the loaded data to the
 * BlockDTO base: it adopts ReferenceCode as the block ID and passes each action to the base. It
 * reads both values at the moment it is called, so it has to follow loading of ReferenceCode and
 * Actions.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Xml.Schema;
using Miratia.WISCE.DTOs.Diagramming;
using Miratia.WISCE.DTOs.TypeConverters;

namespace Miratia.WISCE.DTOs.Panels
{
    [Serializable]
    public class Panel : BlockDTO
    {
        #region Constants
        public const string DMC_PANEL_NAME = "Digital Mixing Core";
        #endregion

        #region Private Members
        private string m_referenceCodeField;
        private string m_groupField;
        private string m_descriptionField;
        private string m_instructionsField;
        private PanelControls m_controlsField;
        private ActionDTO[] m_actionsField;
        #endregion

        #region Constructor
        public Panel() { }
        #endregion

        #region Public Methods
        /// <summary>
        /// Serialized as an Actions wrapper holding one Action element per entry; when null, Setup
        /// adds no actions.
        /// </summary>
        [XmlArrayItem("Action")]
        [XmlArray("Actions")]
        public ActionDTO[] Actions
        {
            get
            {
                return this.m_actionsField;
            }
            set
            {
                this.m_actionsField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ReferenceCode {
            get { return this.m_referenceCodeField; }
            set { this.m_referenceCodeField = value; }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        [TypeConverter(typeof(PanelGroupTypeConverter))]
        public string Group {
            get { return this.m_groupField; }
            set { this.m_groupField = value; }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string Description {
            get { return this.m_descriptionField; }
            set { this.m_descriptionField = value; }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string Instructions {
            get { return m_instructionsField; }
            set { m_instructionsField = value; }
        }

        [Browsable(false)]
        [XmlElement("Controls",Form = XmlSchemaForm.Unqualified )]
        public PanelControls Controls {
            get { return this.m_controlsField; }
            set { this.m_controlsField = value; }
        }
        #endregion

        /// <summary>
        /// Calling Setup again hands every action to AddAction once more, and a null ReferenceCode
        /// assigns null to the base ID.
        /// </summary>
        public override void Setup()
        {
            base.ID = this.ReferenceCode;

            if(null != this.Actions)
                foreach (ActionDTO item in this.Actions)
                    base.AddAction(item);
        }

    }
}
