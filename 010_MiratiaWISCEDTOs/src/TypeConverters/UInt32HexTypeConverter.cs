using System;
using System.ComponentModel;
using System.Globalization;

namespace Miratia.WISCE.DTOs.TypeConverters
{
    /// <summary>
    /// Claims every conversion in both directions, so callers are never turned away up front and
    /// each ConvertTo and ConvertFrom call returns null.
    /// </summary>
    public class UInt32HexTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return true;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return true;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            return null;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return null;
        }
    }
}
