/*
 * Captions the array editor "MPU Region Banks", with the one-line text coming from
 * DTOArrayConverter: a single element shows itself, and a null first element shows nothing.
 */
using System;
using System.ComponentModel;
 
using System.ComponentModel.Design.Serialization;
using System.ComponentModel;
using Miratia.WISCE.Common;

namespace Miratia.WISCE.DTOs.TypeConverters
{
    [LicenseProviderAttribute(typeof(Miratia.WISCE.Common.LicenseTypeConvertor))]
    public class MPURegionBanksConverter : DTOArrayConverter
	{
        static MPURegionBanksConverter()
        {
            // The static constructor runs once per application domain, so this check and the
            // license validation below are not repeated for each instance.
            if (Convert.ToBase64String(typeof(MPURegionBanksConverter).Assembly.GetName().GetPublicKeyToken()) != LicenseTypeConvertor.PublicToken) { throw new Exception(); }
            LicenseManager.Validate(typeof(MPURegionBanksConverter));
        } 
		/// <summary>
		/// Gets the title of the dialog box.
		/// </summary>
		/// <value>Title of the dialog box.</value>
		public override string Title { get { return "MPU Region Banks"; } }
	}
}
