using System;
using System.ComponentModel;
using System.Windows.Forms;
using Miratia.WISCE.Plugins ;

namespace Miratia.WISCE.UIComponents
{
	public class LicenceKeyCollectionConverter : System.ComponentModel.ArrayConverter
	{
		public override	bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return destinationType == typeof(string) ;
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			// Shows only a count, e.g. 2 entries give "2 licence key(s)"; the value must be a
			// string array.
			return String.Format("{0} licence key(s)",((string[])value).Length) ;
		}
	}
}
