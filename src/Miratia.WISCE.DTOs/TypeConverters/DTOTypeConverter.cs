using System;

using System.ComponentModel.Design.Serialization;
using System.ComponentModel;
using Miratia.WISCE.Common;

namespace Miratia.WISCE.DTOs.TypeConverters
{
    [LicenseProviderAttribute(typeof(Miratia.WISCE.Common.LicenseTypeConvertor))]
    public class DTOTypeConverter<T> : TypeConverter
	{
        static DTOTypeConverter()
        {
            if (Convert.ToBase64String(typeof(DTOTypeConverter<T>).Assembly.GetName().GetPublicKeyToken()) != LicenseTypeConvertor.PublicToken) { throw new Exception(); }
            LicenseManager.Validate(typeof(DTOTypeConverter<T>));
        } 
		/// <summary>
		/// The IDE must be told that this type has properties.
		/// </summary>
		/// <param name="context"></param>
		/// <returns>True</returns>
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			// The IDE must be told that this type has properties
			return true;
		}
		/// <summary>
		/// The properties of the value, filtered by the attributes.
		/// </summary>
		/// <param name="context">Not used.</param>
		/// <param name="value">The object whose properties are shown.</param>
		/// <param name="attributes">Filter, as TypeDescriptor takes it.</param>
		/// <returns>The value's properties</returns>
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context,
			object value,
			Attribute[] attributes)
		{
			return TypeDescriptor.GetProperties(value, attributes);
		}
	}
}
