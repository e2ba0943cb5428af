using System;

namespace Miratia.WISCE.MVVM.Bindings.Converters
{
    /// <summary>
    /// Converts a value to text with a composite format string such as "{0:F2}", and text back
    /// to a value with the SystemConverter.
    /// </summary>
    public class FormattingConverter : IConverter
    {
        string format;

        public FormattingConverter(string format)
        {
            this.format = format;
        }

        public object Convert(object value, Type destType)
        {
            return string.Format(format, value);
        }

        public object ConvertBack(object value, Type destType)
        {
            return SystemConverter.Default.ConvertBack(value, destType);
        }
    }
}
