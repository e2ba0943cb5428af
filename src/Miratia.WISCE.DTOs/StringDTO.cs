using System.Globalization;
using Miratia.WISCE.Common;

namespace Miratia.WISCE.DTOs
{
    /// <summary>
    /// Number tests and conversions of DTO value text ("0x1F", "31", "-1.5").
    /// </summary>
    public static class StringDTO
    {
        public static bool IsHexNumberString(string text)
        {
            uint value;
            return text != null && text.Trim().StartsWith("0x", System.StringComparison.OrdinalIgnoreCase) && StringUtils.ParseHex32(text.Trim(), out value);
        }

        public static uint HexToUINT(string text)
        {
            uint value;
            StringUtils.ParseHex32(text.Trim(), out value);
            return value;
        }

        public static bool IsNumberString(string text)
        {
            double value;
            return text != null && double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        public static uint ToUINT(string text)
        {
            return (uint)ToDouble(text);
        }

        public static double ToDouble(string text)
        {
            return double.Parse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}
