using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Miratia.WISCE.DTOs.Diagramming.Templates
{
    /// <summary>
    /// Represents a standard WISCE Templates file.
    /// </summary>
    [XmlRoot]
    public class TemplateFile
    {
        #region Fields

        /// <summary>
        /// Starts as null; an empty or newly created TemplateFile has no list until one is assigned
        /// or deserialized.
        /// </summary>
        private List<DiagrammingBaseDTO> _definitions;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the definitions.
        /// </summary>
        /// <value>The definitions.</value>
        [XmlElement(typeof(BlockDTO))]
        [XmlElement(typeof(PortDTO))]
        public List<DiagrammingBaseDTO> Definitions
        {
            get { return _definitions; }
            set { _definitions = value; }
        }

        #endregion
    }
}
