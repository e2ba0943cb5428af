namespace Miratia.WISCE.ClangParseInfo
{
    /// <summary>
    /// One comment of a parsed header: a // line comment or a /* */ block.
    /// </summary>
    public class CommentInfo
    {
        public CommentInfo(string text, bool isSingleLine, string filename, long line, long offset)
        {
            TrimmedText = text.Trim();
            IsSingleLine = isSingleLine;
            Filename = filename;
            Line = line;
            Offset = offset;
        }

        public bool IsSingleLine { get; private set; }

        public string TrimmedText { get; private set; }

        public string Filename { get; private set; }

        public long Line { get; private set; }

        public long Offset { get; private set; }
    }
}
