namespace Miratia.WISCE.ClangParseInfo
{
    /// <summary>
    /// A header line that could not be used, with the reason.
    /// </summary>
    public class InvalidLine
    {
        public InvalidLine(string message, string filename, long line)
        {
            Message = message;
            Filename = filename;
            Line = line;
        }

        public string Message { get; private set; }

        public string Filename { get; private set; }

        public long Line { get; private set; }

        public override string ToString()
        {
            return string.Format("{0}({1}): {2}", Filename, Line, Message);
        }
    }
}
