/*
 * Turns Base64 text back into a string stored as UTF-16 little-endian bytes.
 */
namespace UIComponentsText
{
    internal partial class StringDecoder
    {
        internal static string Decode(string e)
        {
            // Input that is not valid Base64 throws FormatException, and null throws
            // ArgumentNullException.
            return System.Text.Encoding.Unicode.GetString(System.Convert.FromBase64String(e));
        }
    }
}
