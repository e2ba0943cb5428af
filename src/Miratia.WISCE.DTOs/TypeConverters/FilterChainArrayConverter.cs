/*
 * Labels the editor for filter-chain arrays "Filter Chain Value:" and inherits the one-line
 * display, where a five-element array reads "5 items".
 */
using System;
using System.ComponentModel;
 
using System.ComponentModel.Design.Serialization;
using System.ComponentModel;
using Miratia.WISCE.Common;

namespace Miratia.WISCE.DTOs.TypeConverters
{
    [LicenseProviderAttribute(typeof(Miratia.WISCE.Common.LicenseTypeConvertor))]
    public class FilterChainArrayConverter : DTOArrayConverter
	{
        static FilterChainArrayConverter()
        {
            // Compares the Base64 form of this assembly's public key token with
            // LicenseTypeConvertor.PublicToken before any other member of the type runs.
            if (Convert.ToBase64String(typeof(FilterChainArrayConverter).Assembly.GetName().GetPublicKeyToken()) != LicenseTypeConvertor.PublicToken) { throw new Exception(); }
            LicenseManager.Validate(typeof(FilterChainArrayConverter));
        } 
		/// <summary>
		/// Gets the title of the dialog box.
		/// </summary>
		/// <value>Title of the dialog box.</value>
		public override string Title { get { return "Filter Chain Value:"; } }
	}
}
