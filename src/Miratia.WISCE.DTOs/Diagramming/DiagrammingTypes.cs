using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Miratia.WISCE.DTOs.Diagramming
{
    /// <summary>
    /// What a panel action does to its target.
    /// </summary>
    public enum ActionType
    {
        None,
        Configure,
        Show,
        Hide,
        Enable,
        Disable,
    }

    /// <summary>
    /// Where on a block's outline an item sits: the edge first, then the place along it.
    /// </summary>
    public enum Side
    {
        LeftTop,
        LeftCenter,
        LeftBottom,
        RightTop,
        RightCenter,
        RightBottom,
        TopLeft,
        TopCenter,
        TopRight,
        BottomLeft,
        BottomCenter,
        BottomRight,
    }

    /// <summary>
    /// Width and height of a diagram block.
    /// </summary>
    [Serializable]
    public struct Dimensions
    {
        public Dimensions(uint width, uint height)
            : this()
        {
            Width = width;
            Height = height;
        }

        [XmlAttribute("width")]
        public uint Width { get; set; }

        [XmlAttribute("height")]
        public uint Height { get; set; }
    }

    /// <summary>
    /// A signature a diagram item matches templates by.
    /// </summary>
    [Serializable]
    public class SignatureDTO
    {
        [XmlAttribute]
        public string Type { get; set; }

        [XmlAttribute]
        public string Domain { get; set; }

        [XmlAttribute]
        public string Channel { get; set; }

        [XmlAttribute]
        public string Prefix { get; set; }

        [XmlAttribute]
        public string FieldName { get; set; }

        [XmlAttribute]
        public string FieldValue { get; set; }
    }

    /// <summary>
    /// A connection point of a block.
    /// </summary>
    [Serializable]
    public class PortDTO : DiagrammingBaseDTO
    {
        private List<string> m_connections = new List<string>();
        private Dictionary<string, ulong> m_sources = new Dictionary<string, ulong>();

        public PortDTO()
        {
        }

        public PortDTO(string name, string title)
        {
            Name = name;
            Title = title;
        }

        public bool IsShared { get; set; }

        /// <summary>
        /// Names of the ports this port is connected to.
        /// </summary>
        [XmlArrayItem("Connection")]
        public List<string> Connections
        {
            get { return m_connections; }
            set { m_connections = value; }
        }

        /// <summary>
        /// Source name to value of the signals that can drive this port.
        /// </summary>
        [XmlIgnore]
        public Dictionary<string, ulong> Sources
        {
            get { return m_sources; }
        }

        /// <summary>
        /// The name of the data element the port reads and writes.
        /// </summary>
        [XmlAttribute]
        public string Region { get; set; }

        protected override DiagrammingBaseDTO CloneElement()
        {
            PortDTO copy = (PortDTO)base.CloneElement();
            copy.m_connections = new List<string>(m_connections);
            copy.m_sources = new Dictionary<string, ulong>(m_sources);
            return copy;
        }
    }

    /// <summary>
    /// A block attached to (docked onto) another block.
    /// </summary>
    [Serializable]
    public class AttachmentDTO : BlockDTO
    {
    }
}
