/*
 * Groups a panel's controls and buttons; each list maps to repeated Control or Button elements
 * placed directly inside the Controls element, with no extra wrapper.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;
using Miratia.WISCE.DTOs.TypeConverters;

namespace Miratia.WISCE.DTOs.Panels
{
    public class PanelControls : BaseDTO
    {
        #region Private Members
        /// <summary>
        /// Both lists start out null, since the constructor creates neither, until they are
        /// assigned or filled by deserialization.
        /// </summary>
        private List<ControlsControl> m_controlField;
        private List<ControlsButton> m_buttonField;
        #endregion

        #region Public Methods
        [XmlElement("Control", Form=XmlSchemaForm.Unqualified)]
        public List<ControlsControl> Control {
            get { return this.m_controlField; }
            set { this.m_controlField = value; }
        }

        [XmlElement("Button", Form=XmlSchemaForm.Unqualified)]
        public List<ControlsButton> Button {
            get { return this.m_buttonField; }
            set { this.m_buttonField = value; }
        } 
        #endregion

        #region Constructor
        public PanelControls() { }
        #endregion
    }
}
