namespace Miratia.WISCE.DTOs.Fields
{
    /// <summary>
    /// A device field placed by the bits it spans.
    /// </summary>
    [System.Serializable]
    public abstract class Field : WMField
    {
        /// <summary>Lowest bit of the field.</summary>
        public abstract int StartBit { get; }

        /// <summary>Highest bit of the field.</summary>
        public abstract int EndBit { get; }
    }
}
