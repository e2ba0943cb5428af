/*
 * Restricts a string property to a drop-down of group names that the static Groups setter
 * supplies; every instance reads the same list.
 */
using System;
using System.ComponentModel;
 
using Miratia.WISCE.Common;

namespace Miratia.WISCE.DTOs.TypeConverters
{
    [LicenseProviderAttribute(typeof(Miratia.WISCE.Common.LicenseTypeConvertor))]
    public class PanelGroupTypeConverter : StringConverter
	{
        static PanelGroupTypeConverter()
        {
            if (Convert.ToBase64String(typeof(PanelGroupTypeConverter).Assembly.GetName().GetPublicKeyToken()) != LicenseTypeConvertor.PublicToken) { throw new Exception(); }
            LicenseManager.Validate(typeof(PanelGroupTypeConverter));
        } 
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true; 
		}
 
		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new StandardValuesCollection(groups);
		}

        /// <summary>
        /// Null until Groups is assigned; each assignment replaces the whole list for all
        /// instances.
        /// </summary>
        private static string[] groups;

        public static string[] Groups { set { groups = value; } }
 
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			// True limits the property to the listed names instead of free text.
			return true;
		}

	}
}
