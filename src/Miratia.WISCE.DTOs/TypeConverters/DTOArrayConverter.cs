using System;
using System.ComponentModel;
using System.Linq;
using System.ComponentModel.Design.Serialization;
using Miratia.WISCE.Common;
 
namespace Miratia.WISCE.DTOs.TypeConverters
{
    [LicenseProviderAttribute(typeof(Miratia.WISCE.Common.LicenseTypeConvertor))]
    public abstract class DTOArrayConverter : ArrayConverter
    {
        static DTOArrayConverter()
        {
            if (Convert.ToBase64String(typeof(DTOArrayConverter).Assembly.GetName().GetPublicKeyToken()) != LicenseTypeConvertor.PublicToken) { throw new Exception(); }
            LicenseManager.Validate(typeof(DTOArrayConverter));
        } 

		/// <summary>
		/// Gets the title of the array converter editor window.
		/// </summary>
		abstract public String Title
		{ get; }

        #region ConvertTo

		/// <summary>
		/// Parses an arrays public properties and converts them to a string that is
		/// shows the array's contents in a one-line, readable format.
		/// </summary>
		/// <param name="context">Not used.</param>
		/// <param name="culture">Not used.</param>
		/// <param name="value">The object whose properties are evaluated.</param>
		/// <param name="destinationType">Not used.</param>
		/// <returns>Text containing intelligent information about the array
		/// for display as a string in the properties field.</returns>
		public override object ConvertTo(ITypeDescriptorContext context,
			System.Globalization.CultureInfo culture,
			object value, Type destinationType)
		{
			if (destinationType != typeof(string))
			{
				return base.ConvertTo(context, culture, value, destinationType);
			}

            object[] array = (object[])value;
            if (array.Length > 1)
            {
                return String.Concat(array.Length, " items");
            }

            string def = (array.Length > 0 && array[0] != null) ? array[0].ToString() : "";
            return def;
			
		}
		#endregion
    }
}
