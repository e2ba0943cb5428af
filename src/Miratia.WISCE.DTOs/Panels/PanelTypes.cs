using System;
using System.Xml.Serialization;

namespace Miratia.WISCE.DTOs.Panels
{
    /// <summary>
    /// How a panel item's location is given.
    /// </summary>
    public enum Locations
    {
        Absolute,
        Relative,
        Grouped,
    }

    /// <summary>
    /// What a panel button does.
    /// </summary>
    public enum ButtonActions
    {
        None,
        Read,
        Write,
        Reset,
        Apply,
    }

    /// <summary>
    /// A field control on a panel.
    /// </summary>
    [Serializable]
    public class ControlsControl : BaseDTO
    {
        [XmlAttribute]
        public string uniqueid { get; set; }

        [XmlAttribute]
        public string field { get; set; }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Location Location { get; set; }
    }

    /// <summary>
    /// A button on a panel.
    /// </summary>
    [Serializable]
    public class ControlsButton : BaseDTO
    {
        [XmlAttribute]
        public string uniqueid { get; set; }

        [XmlAttribute]
        public string text { get; set; }

        [XmlAttribute]
        public ButtonActions action { get; set; }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Location Location { get; set; }
    }
}
