namespace Miratia.WISCE.Common
{
    /// <summary>
    /// How a coefficient register field's value is written (named in a plug-in's coefficient table).
    /// </summary>
    public enum RegisterFieldFormatType
    {
    }

    /// <summary>
    /// One field of a coefficient register, as a plug-in's coefficient table lists it.
    /// </summary>
    public class RegisterField
    {
        public bool IsSigned { get; set; }
        public string Name { get; set; }
        public int Width { get; set; }
        public int Minimum { get; set; }
        public int Maximum { get; set; }
        public RegisterFieldFormatType Format { get; set; }
    }
}
