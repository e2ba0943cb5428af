namespace Miratia.WISCE.AlgorithmPackager
{
    using System;
    using System.Globalization;

    public partial class CountParser
    {
        /// <summary>
        /// Value of a decimal or 0x-prefixed hex literal, or -1 if the text is no number
        /// </summary>
        private int CountCommonTestParse(string text)
        {
            int value;
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                return int.TryParse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value) ? value : -1;
            return int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out value) ? value : -1;
        }
    }
}
