using System;
using System.ComponentModel;
using System.Windows.Forms;
using Miratia.WISCE.Plugins ;

namespace Miratia.WISCE.UIComponents
{
	public class SupportedAlgorithmCollectionConverter : System.ComponentModel.ArrayConverter
	{
		public override	bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return destinationType == typeof(string) ;
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			// Shows only a count, e.g. 4 entries give "4 supported algorithm(s)"; the value must
			// be a SupportedAlgorithm array.
			return String.Format("{0} supported algorithm(s)",((SupportedAlgorithm[])value).Length) ;
		}
	}
}
