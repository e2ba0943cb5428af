namespace Miratia.WISCE.Common
{
    public static class Globals
    {
        /// <summary>
        /// Marks where a log entry's value starts and ends on a line of its own.
        /// </summary>
        public const string NEW_LINE_PLACEHOLDER_START = "\n\t";
        public const string NEW_LINE_PLACEHOLDER_END = "\t";
    }
}
