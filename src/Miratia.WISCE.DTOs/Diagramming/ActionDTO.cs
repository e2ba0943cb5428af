/*
 * Carries an action type and an optional target name on top of the diagramming base DTO, and
 * ToString joins them with the base class's m_backingField into one label.
 */
using System.Xml.Schema;
using System.Xml.Serialization;
namespace Miratia.WISCE.DTOs.Diagramming
{
    public class ActionDTO : Diagramming.DiagrammingBaseDTO
    {
        ActionType m_actionTypeField;
        string m_targetNameField;
        public ActionType ActionType
        {
            get { return this.m_actionTypeField; }
            set { this.m_actionTypeField = value; }
        }

        public string TargetName
        {
            get { return this.m_targetNameField; }
            set { this.m_targetNameField = value; }
        }

        public override string ToString()
        {
            string targetName = "";
            // A null or empty target adds nothing, while a target T adds "T." so the label reads
            // "...AreaInstanceT." followed by the backing value.
            if (m_targetNameField != null && m_targetNameField.Length>0)
                targetName = this.m_targetNameField + ".";

            return this.m_actionTypeField.ToString() + "AreaInstance"+ targetName + this.m_backingField.ToString();
        }
    }
}
