/*
 * Shows a uint array in a property grid as a count of device IDs and offers no expandable child
 * entries.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Miratia.WISCE.Plugins;

namespace Miratia.WISCE.UIComponents
{
	public partial class DeviceIDCollectionConverter : System.ComponentModel.ArrayConverter
	{
		public override	bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return destinationType == typeof(string) ;
		}

		/// <summary>
		/// The value must be a uint array; three IDs give "3 device ID(s)".
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			return String.Format("{0} device ID(s)",((uint[])value).Length) ;
		}
		/// <summary>
		/// An empty collection means the grid lists no sub-properties.
		/// </summary>
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			return new PropertyDescriptorCollection(null) ;
		}
	}
}
