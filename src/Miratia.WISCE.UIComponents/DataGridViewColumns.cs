/*
 * Conversion pairs that turn a raw field value into the type a grid column shows, and turn an
 * edited value back into the stored form. Each class has Convert for the displayed value and
 * ConvertBack for the stored value, and most of them store the value as UInt64.
 * UInt64ToStringConverter also keeps its own display format, which falls back to a shared decimal
 * default. Setting that format raises events so that listeners can redraw.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using Miratia.WISCE.Common;


namespace Miratia.WISCE.UIComponents
{
    public class SignedToAbsoluteConverter : IFieldConverter<double>, IValueConverter
    {
        public double Convert(Object value)
        {
            // Only the magnitude is shown, for example -2.5 shows as 2.5. ConvertBack hands the
            // value back unchanged, so it does not restore the sign.
            return Math.Abs(System.Convert.ToDouble(value));
        }

        public Object ConvertBack(Object value)
        {
            return value;
        }
    }

    public class UInt64Converter : IFieldConverter<UInt64>, IValueConverter
    {

        public UInt64 Convert(Object value)
        {
            return System.Convert.ToUInt64(value);
        }

        public Object ConvertBack(Object value)
        {
            return System.Convert.ToUInt64(value);
        }

    }
    public class UInt64ToBoolConverter : IFieldConverter<bool?>, IValueConverter
    {

        public bool? Convert(Object value)
        {
            // Null stays null so that an empty cell is kept, and any nonzero value counts as true,
            // for example 5 gives true.
            return value == null ? (bool?)null : System.Convert.ToUInt64(value) != 0;
        }

        public Object ConvertBack(Object value)
        {
            // True always goes back as 1UL, so a stored 5 that was shown as true becomes 1 after a
            // round trip.
            return value == null ? null : (Object)(System.Convert.ToBoolean(value) ? 1UL : 0UL);
        }
    }

    public class UInt64ToDoubleConverter : IFieldConverter<double>, IValueConverter
    {

        public double Convert(Object value)
        {
            return System.Convert.ToDouble(value);
        }

        public Object ConvertBack(Object value)
        {
            return System.Convert.ToUInt64(value);
        }
    }
    public class UInt64ToInt32Converter : IFieldConverter<Int32>, IValueConverter
    {

        public Int32 Convert(Object value)
        {
            // The unchecked cast keeps only the low 32 bits, read as a signed number, so
            // 0xFFFFFFFF shows as -1.
            return unchecked((Int32)System.Convert.ToUInt64(value));
        }

        public Object ConvertBack(Object value)
        {
            // Going through UInt32 avoids sign extension, so -1 is stored as 4294967295 and not as
            // a 64-bit all-ones value.
            return (UInt64)unchecked((UInt32)System.Convert.ToInt32(value));
        }
    }
    public class UInt64ToStringConverter : IFieldConverter<string>, IValueConverter, IDynamicValueConverter, IValueDisplayProvider
    {

        private DisplayFormat? mValueDisplayFormat;


        /// <summary>
        /// The static constructor sets the shared default to decimal before any instance can read
        /// it.
        /// </summary>
        static UInt64ToStringConverter() { initDefaultDisplayFormat(); }
        static DisplayFormat DefaultDisplayFormat;
        static void initDefaultDisplayFormat()
        {
            DefaultDisplayFormat = DisplayFormat.DisplayDecimal;
        }

        public UInt64ToStringConverter()
        {
        }

        /// <summary>
        /// A null format means the instance follows the shared default.
        /// </summary>
        public UInt64ToStringConverter(DisplayFormat? valueDisplayFormat)
        {
            mValueDisplayFormat = valueDisplayFormat;
        }

        /// <summary>
        /// Formats a value as hex ('1Ah'), decimal ('26') or binary ('1_1010').
        /// </summary>
        internal static string Format(UInt64 value, DisplayFormat format)
        {
            if (format == DisplayFormat.DisplayDecimal)
                return value.ToString();
            if (format == DisplayFormat.DisplayBinary)
                return System.Text.RegularExpressions.Regex.Replace(System.Convert.ToString((long)value, 2), "(?<=.)(?=(.{4})+$)", "_");
            // Any other format is treated as hex, so 26 gives 1Ah.
            return value.ToString("X") + "h";
        }

        #region IValueConverter
        public string Convert(Object value)
        {
            return value == null ? null : Format(System.Convert.ToUInt64(value), mValueDisplayFormat ?? DefaultDisplayFormat);
        }

        public Object ConvertBack(Object value)
        {
            // Underscores are removed so that the grouped binary text from Format parses again.
            string text = System.Convert.ToString(value).Trim().Replace("_", "");
            DisplayFormat format = mValueDisplayFormat ?? DefaultDisplayFormat;
            // A 0x prefix is rewritten as an h suffix, so 0x1A and 1Ah both take the hex path
            // whatever format is selected.
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                text = text.Substring(2) + "h";
            if (text.EndsWith("h", StringComparison.OrdinalIgnoreCase))
                return UInt64.Parse(text.Substring(0, text.Length - 1), System.Globalization.NumberStyles.HexNumber);
            // With no hex marker the selected format picks the base: 1_1010 in binary gives 26.
            if (format == DisplayFormat.DisplayBinary)
                return System.Convert.ToUInt64(text, 2);
            return format == DisplayFormat.DisplayHex ? UInt64.Parse(text, System.Globalization.NumberStyles.HexNumber) : UInt64.Parse(text);
        }
        #endregion

        #region IDynamicValueConverter

        /// <summary>
        /// Fires when the conversion function is updated
        /// </summary>
        public event EventHandler ConverterUpdated;

        #endregion

        #region IValueDisplayProvider

        /// <summary>
        /// Gets/sets the display format (decimal/Hex/ e.t.c) to be shown in the client
        /// </summary>
        public DisplayFormat? ValueDisplayFormat
        {
            get
            {
                return mValueDisplayFormat;
            }
            set
            {
                // Only this setter raises the events, first DisplayFormatUpdated and then
                // ConverterUpdated. Setting the format through the constructor raises neither.
                mValueDisplayFormat = value;
                if (DisplayFormatUpdated != null)
                    DisplayFormatUpdated(this, EventArgs.Empty);
                if (ConverterUpdated != null)
                    ConverterUpdated(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Fires when the display format is updated
        /// </summary>
        public event EventHandler DisplayFormatUpdated;

        #endregion
    }
    
    public class UInt64ToUInt32Converter : IFieldConverter<UInt32>, IValueConverter
    {

        public UInt32 Convert(Object value)
        {
            // The upper 32 bits are dropped without any overflow check.
            return unchecked((UInt32)System.Convert.ToUInt64(value));
        }

        public Object ConvertBack(Object value)
        {
            return (UInt64)System.Convert.ToUInt32(value);
        }
    }

}
