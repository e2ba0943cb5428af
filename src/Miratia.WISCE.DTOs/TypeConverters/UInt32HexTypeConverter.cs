/*
 * Converts between uint values and hex strings for TypeDescriptor users such as property grids.
 * Only string is handled here in either direction, and every other type goes to the base
 * TypeConverter, so the CanConvert checks match what the Convert methods accept.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Miratia.WISCE.DTOs.TypeConverters
{
    /// <summary>
    /// Shows a uint as hex text ("0x1F") and reads it back from hex ("0x1F", "1F") text.
    /// </summary>
    public class UInt32HexTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // A non-uint value falls through to the base conversion even when string is requested.
            if (destinationType == typeof(string) && value is uint)
            {
                // Uppercase with no padding, so 31 becomes "0x1F" and 0 becomes "0x0".
                return "0x" + ((uint)value).ToString("X");
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            uint parsed;
            if (value is string)
            {
                // A false result from ParseHex32 becomes an exception that carries the rejected
                // text, instead of a silent 0.
                if (!Miratia.WISCE.Common.StringUtils.ParseHex32((string)value, out parsed))
                {
                    throw new FormatException("Not a hex number: " + value);
                }
                return parsed;
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
