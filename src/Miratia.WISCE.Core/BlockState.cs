namespace Miratia.WISCE.Core
{
    /// <summary>
    /// What has happened to a diagram block or port since it was loaded
    /// </summary>
    public enum BlockState
    {
        UNCHANGED,
        BLOCKADDED,
        PORTCHANGED
    }

    /// <summary>
    /// The object a diagram DTO's Tag holds (its Block or Port), with its change state
    /// </summary>
    public class Payload
    {
        public BlockState BlockState { get; set; }
    }

    public partial class Block : Payload { }

    public partial class Port : Payload { }
}
