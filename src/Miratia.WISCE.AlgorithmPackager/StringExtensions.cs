namespace Miratia.WISCE.AlgorithmPackager
{
    public static class StringExtensions
    {
        /// <summary>
        /// Removes the first occurrence of part, if any.
        /// </summary>
        public static string RemoveFirst(this string text, string part)
        {
            int index = text.IndexOf(part, System.StringComparison.Ordinal);
            return index < 0 ? text : text.Remove(index, part.Length);
        }
    }
}
