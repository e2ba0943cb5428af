using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;

namespace Miratia.WISCE.Plugins
{
    #region Custom StringType converter for WMRevision
    /// <summary>
	/// Custom StringType converter for WMRevision
	/// </summary>
    public class WMRevisionConverter : TypeConverter
	{
        /// <summary>
        /// Serializes this instance to a string or defined internal type for debugging
        /// </summary>
        /// <param name="context">Provides a format context.</param>
        /// <param name="destinationType">A <see cref="T:System.Type"/> that represents the type you want to convert to. </param>
        /// <returns>
        /// true if this converter can perform the conversion; otherwise, false.
        /// </returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			bool canConvert = false;
			if(typeof(string) == destinationType)
			{
				canConvert = true;
			}
			else if(typeof(InstanceDescriptor) == destinationType)
			{
				canConvert = true;
			}
			return canConvert;
		}

        /// <summary>
        /// Serializes this instance to a string or defined internal type for debugging
        /// </summary>
        /// <param name="context">Provides a format context.</param>
        /// <param name="culture">The <see cref="T:System.Globalization.CultureInfo"/> to use as the current culture.</param>
        /// <param name="value">The <see cref="T:System.Object"/> to convert.</param>
        /// <param name="destinationType">The <see cref="T:System.Type"/> to convert the value parameter to.</param>
        /// <returns>
        /// An <see cref="T:System.Object"/> that represents the converted value.
        /// </returns>
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			object converted = null;
			if(value is WMRevision)
			{
				WMRevision revision = value as WMRevision;
				if(typeof(string) == destinationType)
				{
					if(null != revision)
					{
						converted = (revision.Major).ToString() + "." + (revision.Minor).ToString() + "." + (revision.PatchLevel).ToString();
					}
					else { converted = "(none)"; }
				}
				else if(typeof(InstanceDescriptor) == destinationType)
				{
					ConstructorInfo cInfo = typeof(WMRevision).GetConstructor( new Type[] { typeof(byte), typeof(byte), typeof(byte) } );
					if(null != cInfo)
					{
						converted = new InstanceDescriptor(cInfo, new object[] { revision.Major, revision.Minor, revision.PatchLevel });
					}
				}
			}
			return converted;
		}

        /// <summary>
        /// Unserializes this instance from a string
        /// </summary>
        /// <param name="context">Provides a format context.</param>
        /// <param name="sourceType">A <see cref="T:System.Type"/> that represents the type you are converting from.</param>
        /// <returns>
        /// true if this converter can perform the conversion; otherwise, false.
        /// </returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return typeof(string) == sourceType;
        }

        /// <summary>
        /// Unserializes this instance from a string
        /// </summary>
        /// <param name="context">Provides a format context.</param>
        /// <param name="culture">The <see cref="T:System.Globalization.CultureInfo"/> to use as the current culture.</param>
        /// <param name="value">The <see cref="T:System.Object"/> to convert.</param>
        /// <returns>
        /// An <see cref="T:System.Object"/> that represents the converted value.
        /// </returns>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            WMRevision revision = null;
            if (typeof(string) == value.GetType())
            {
                string[] components = (value as string).Split(new Char[] { '.' });
                byte majorVersion = 0;
                byte minorVersion = 0;
                byte patchLevel = 0;
                if ((0 != components.Length) && byte.TryParse(components[0], out majorVersion) && (1 < components.Length) && byte.TryParse(components[1], out minorVersion) && (2 < components.Length))
                {
                    byte.TryParse(components[2], out patchLevel);   // Last revision level is optional
                }
                revision = new WMRevision(majorVersion, minorVersion, patchLevel);
            }
            return revision;
        }

        /// <summary>
        /// Creates a revision from the specified property values, using the specified context.
        /// </summary>
        /// <param name="context">Information about the environment of the revision in which it is unserialized</param>
        /// <param name="propertyValues">The Major, Minor and PatchLevel values of the revision</param>
        /// <returns>The new revision, or null if no property values were given.</returns>
        public override object CreateInstance(ITypeDescriptorContext context, System.Collections.IDictionary propertyValues)
        {
            WMRevision revision = null;
            if (null != propertyValues)
            {
                byte majorVersion = 0;
                byte minorVersion = 0;
                byte patchLevel = 0;
                if (propertyValues.Contains("Major"))
                {
                    majorVersion = (byte)propertyValues["Major"];
                }
                if (propertyValues.Contains("Minor"))
                {
                    minorVersion = (byte)propertyValues["Minor"];
                }
                if (propertyValues.Contains("PatchLevel"))
                {
                    patchLevel = (byte)propertyValues["PatchLevel"];
                }
                revision = new WMRevision(majorVersion, minorVersion, patchLevel);
            }
            return revision;
        }

        /// <summary>
        /// Returns whether changing a value on this object requires a call to 
        /// <see cref="System.ComponentModel.TypeConverter.CreateInstance"/> to create a new value.
        /// </summary>
        /// <param name="context">The object thta provides a format context.</param>
        /// <returns>True</returns>
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Returns a collection of properties for the revision specified by the value parameter, using
        /// the specified context and attributes.
        /// </summary>
        /// <param name="context">Information about the environment of the revision in which it is unserialized</param>
        /// <param name="value">The revision whose properties are required.</param>
        /// <param name="attributes">An array of <see cref="T:System.Attribute"/> that will be used as a filter.</param>
        /// <returns>Any properties that exist in the object</returns>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return TypeDescriptor.GetProperties(value, attributes);
        }

        /// <summary>
        /// Returns whether this object supports properties, using the specified context.
        /// </summary>
        /// <param name="context">Information about the environment of the revision in which it is unserialized</param>
        /// <returns>True</returns>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
	}
	#endregion
}
