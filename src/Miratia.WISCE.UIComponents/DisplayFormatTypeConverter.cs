/*
 * Derives from NullableConverter, whose constructor takes a Nullable<T> type and throws
 * ArgumentException for any other type. Its overrides claim every conversion is possible and
 * return null from both ConvertTo and ConvertFrom, whatever the value or culture.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using Miratia.WISCE.Common;
using System.Windows.Forms;

#endregion

namespace Miratia.WISCE.UIComponents
{
	public class DisplayFormatTypeConverter : NullableConverter
	{
		public DisplayFormatTypeConverter(Type type) : base(type) { }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// Text input is not parsed; every source value, including an empty string, yields
			// null.
			return null;
		}
	}
}
