/*
 * Turns a string property into a closed drop-down of picture names; the write-only Pictures
 * property must be set before the grid asks GetStandardValues for choices.
 */
using System;
using System.ComponentModel;
 
using Miratia.WISCE.Common;
using System.Windows.Forms;

namespace Miratia.WISCE.DTOs.TypeConverters
{
    [LicenseProviderAttribute(typeof(Miratia.WISCE.Common.LicenseTypeConvertor))]
    public class PanelPictureTypeConverter : StringConverter
	{
        static PanelPictureTypeConverter()
        {
            if (Convert.ToBase64String(typeof(PanelPictureTypeConverter).Assembly.GetName().GetPublicKeyToken()) != LicenseTypeConvertor.PublicToken) { throw new Exception(); }
            LicenseManager.Validate(typeof(PanelPictureTypeConverter));
        } 
	
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true; 
		}
 
		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			// Wraps whatever array Pictures last stored, so a later assignment changes the choices
			// offered the next time.
			return new StandardValuesCollection(pictures);
		}

        private static string[] pictures;

        public static string[] Pictures { set { pictures = value; } }

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			// Exclusive, so only listed names can be picked.
			return true;
		}

	}
}
