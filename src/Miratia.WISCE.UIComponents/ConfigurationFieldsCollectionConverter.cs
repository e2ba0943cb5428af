using System;
using System.ComponentModel;
using System.Globalization;

namespace Miratia.WISCE.UIComponents
{
    /// <summary>
    /// A class for converting between Design and Visual Studio Designer
    /// </summary>
    public class ConfigurationFieldsCollectionConverter : ArrayConverter
    {
        /// <summary>
        /// Determines if we can convert
        /// </summary>
        /// <param name="context">Context</param>
        /// <param name="destinationType">Type to convert to</param>
        /// <returns>True</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // This claims every destination type, so the designer will always try ConvertTo rather
            // than falling back to the base ArrayConverter check.
            return true;
        }

        /// <summary>
        /// Attempts to convert the value type
        /// </summary>
        /// <param name="context">Context</param>
        /// <param name="culture">Culture</param>
        /// <param name="value">Value</param>
        /// <param name="destinationType">Type to convert to</param>
        /// <returns>Converted type</returns>
        public override object ConvertTo(ITypeDescriptorContext context,
           System.Globalization.CultureInfo culture,
           object value, System.Type destinationType)
        {
			if (destinationType == typeof(string))
				return String.Format("{0} configuration(s)", value == null ? 0 : ((Array)value).Length);
			return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
