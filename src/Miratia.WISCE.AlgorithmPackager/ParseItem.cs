namespace Miratia.WISCE.AlgorithmPackager
{
    /// <summary>
    /// A helper structure to avoid having to parse items twice.
    /// </summary>
    public struct ParseItem
    {
        /// <summary>
        /// The type of item this object returned
        /// </summary>
        public ItemTypes type;

        /// <summary>
        /// The raw data for this item, which may contain extra whitespace
        /// </summary>
        public string data;

        /// <summary>
        /// The cleaned version of this data
        /// </summary>
        public string cleanData;
    }

}
