namespace Miratia.WISCE.DTOs.CGTypeHelpers
{
    /// <summary>
    /// Kinds of message block field that need a C type name of their own.
    /// </summary>
    public enum MessageBlockFieldType
    {
        BitField
    }

    public static class MessageBlockTypeInfo
    {
        /// <summary>
        /// The type name a parsed field of this kind carries (a bit field: "bitfield").
        /// </summary>
        public static string GetCTypeName(MessageBlockFieldType fieldType)
        {
            return fieldType.ToString().ToLowerInvariant();
        }
    }
}
