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
            return 0;
        }

        public Object ConvertBack(Object value)
        {
            return null;
        }
    }

    public class UInt64Converter : IFieldConverter<UInt64>, IValueConverter
    {

        public UInt64 Convert(Object value)
        {
            return 0;
        }

        public Object ConvertBack(Object value)
        {
            return null;
        }

    }
    public class UInt64ToBoolConverter : IFieldConverter<bool?>, IValueConverter
    {

        public bool? Convert(Object value)
        {
            return null;
        }

        public Object ConvertBack(Object value)
        {
            return null;
        }
    }

    public class UInt64ToDoubleConverter : IFieldConverter<double>, IValueConverter
    {

        public double Convert(Object value)
        {
            return 0;
        }

        public Object ConvertBack(Object value)
        {
            return null;
        }
    }
    public class UInt64ToInt32Converter : IFieldConverter<Int32>, IValueConverter
    {

        public Int32 Convert(Object value)
        {
            return 0;
        }

        public Object ConvertBack(Object value)
        {
            return null;
        }
    }
    /// <summary>
    /// Implements four interfaces. Conversion changes and display-format changes are raised as two
    /// separate events, so a client must subscribe to both.
    /// </summary>
    public class UInt64ToStringConverter : IFieldConverter<string>, IValueConverter, IDynamicValueConverter, IValueDisplayProvider
    {

        /// <summary>
        /// Nullable, so an instance can hold no display format of its own.
        /// </summary>
        private DisplayFormat? mValueDisplayFormat;


        /// <summary>
        /// The static constructor runs once, before the first instance is created or any static
        /// member is used, so DefaultDisplayFormat is already set when any instance code reads it.
        /// </summary>
        static UInt64ToStringConverter() { initDefaultDisplayFormat(); }
        /// <summary>
        /// Shared by every instance of this converter; it is assigned only through
        /// initDefaultDisplayFormat.
        /// </summary>
        static DisplayFormat DefaultDisplayFormat;
        static void initDefaultDisplayFormat()
        {
            DefaultDisplayFormat = DisplayFormat.DisplayDecimal;
        }

        public UInt64ToStringConverter()
        {
        }

        /// <summary>
        /// The argument is nullable, so a null display format can be passed.
        /// </summary>
        public UInt64ToStringConverter(DisplayFormat? valueDisplayFormat)
        {
        }

        #region IValueConverter
        public string Convert(Object value)
        {
            return null;
        }

        public Object ConvertBack(Object value)
        {
            return null;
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
                return null;
            }
            set
            {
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
            return 0;
        }

        public Object ConvertBack(Object value)
        {
            return null;
        }
    }

}
