/*
 * Declares an EnumConverter subclass whose overrides accept every conversion direction but produce
 * no value. CanConvertTo and CanConvertFrom return true for any type, while ConvertTo and
 * ConvertFrom return null whatever the input.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Miratia.WISCE.UIComponents.Converters
{
    class DisplayEnumConverter : EnumConverter
    {
        /// <summary>
        /// Passes the enum type to EnumConverter, which keeps it for its own conversion logic; the
        /// overrides below never call the base.
        /// </summary>
        public DisplayEnumConverter(Type type) : base(type) { }

		#region Methods
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
		public override Object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destinationType)
        {
            // Returns null for any value and destination type, including string.
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
		public override Object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, Object value)
        {
            return null;
        }
		#endregion
    }
}
