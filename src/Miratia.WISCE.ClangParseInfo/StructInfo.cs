namespace Miratia.WISCE.ClangParseInfo
{
    using System.Collections.Generic;

    /// <summary>
    /// A struct parsed from a header. Name is the struct tag ("_" + typedef name when untagged),
    /// ShortName the typedef name and LongName the header it came from.
    /// </summary>
    public class StructInfo
    {
        public StructInfo()
        {
            Fields = new List<FieldInfo>();
        }

        public string Name { get; set; }

        public string ShortName { get; set; }

        public string LongName { get; set; }

        /// <summary>
        /// Text of the block comment just before the struct.
        /// </summary>
        public string Description { get; set; }

        public List<FieldInfo> Fields { get; private set; }

        public string Filename { get; set; }

        public long StartOffset { get; set; }

        public long EndOffset { get; set; }

        /// <summary>
        /// Size in bits, padded to whole words.
        /// </summary>
        public int SizeBits { get; set; }
    }
}
