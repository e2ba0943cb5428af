using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using Miratia.WISCE.Common;
using g = Miratia.WISCE.Common.Globals;
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.Licence.Welrotec;
using Miratia.WISCE.Plugins;
using System.ComponentModel;
using Miratia.WISCE.DTOs;
using System.Reflection;
using Miratia.WISCE.Licence.IntelliLock;
using Miratia.WISCE.Licence.Properties;
using System.Management;

namespace Miratia.WISCE.Licence
{
    public class LicenseManager
    {
        internal const string TrueString = "true";
        internal const string FalseString = "false";

        #region Public constants/static vars
        /// <summary>
        /// The name of the licence file
        /// </summary>
        public const string WISCELicenseFileName = "WISCE.license";

        /// <summary>
        /// The name of the trusted storage path
        /// </summary>
        public const string APP_DATA_WISCE_DIR = "Miratia Evaluation Software";

        public const string UNKNOWN_COMPANY_NAME = "UNKNOWN";


        /// <summary>
        /// The key used to decrypt the license file.
        /// This should never exist at runtime in a release version
        /// </summary>
        public const string INTERNAL_KEY = "INTERNAL";

        public const string CIRRUS_INTERNAL_COMPANY_NAME
            = "CirrusInternal";


        public static event DisplayProductExpiryInformation
            DisplayProductExpiryInformationForm;

        public static ProductExpiryInformationStatus ExpiredProductStatus { get; set; }
        #endregion

        #region Private constants
        private const string TIME_PATTERN_ERROR_MESSAGE
            = @"\d{4}-\d{2}-\d{2}-\d{2}-\d{2}-\d{2}";

        private const string TIME_STAMP_FORMAT
            = "yyyy-MM-dd-HH-mm-ss";

        private const string LICENSE_REQUEST = "licenseRequest";
        private const string LICENSE_RESPONSE = "licenseResponse";

        private const string LICENCE_VALIDATION_FAILURE =
            "License validation failure";

        private const string REMOVING_WISCE_LICENSE_FILE
            = "Removing WISCE.license file...";

        private const string PRODUCT_INFO_LOG_FORMAT
            = "Product: {0}\tOrganization: {1}\t Status: {2}\tExpiry: {3}";
        #endregion

        #region Private fields/singletons


        private static ProductExpiryInformationStatus s_productExpiryStatus
            = ProductExpiryInformationStatus.NOT_UPDATED;

        private static object updateSupportedLock = new object();

        private static string s_hostID;

        private static List<ProductInfo> s_allProducts = new List<ProductInfo>();

        private static List<ProductInfo> s_productsForDisplay;

        private static List<ProductInfo> s_expiredAndExpiringSoonProducts;
        #endregion
        #region Public properties
        /// <summary>
        /// The path to the trusted storage.  
        /// </summary>
        /// <remarks>This is set from the host application 
        /// using the ReInitializeWelrotecLicenseProvider method.</remarks>
        public static string TrustedStoragePath { get; private set; }
        /// <summary>
        /// The path to the entitlementsettings.xml
        /// </summary>
        /// <remarks>This is set from the host application 
        /// using the ReInitializeWelrotecLicenseProvider method.</remarks>
        public static string EntitlementSettingsPath { get; private set; }

        public static INotificationManager NotificationManager { get; set; }

        public static bool IsInternal
        {
            get
            {
#if !BUYER_BUILD
                return true;
#else
                return false;
#endif
            }
            set { s_isInternal = value; }
        }

        private static bool s_isInternal
            = false;

        public static bool? IsTestRun { get; set; }
        #endregion

        static LicenseManager()
        {
            TrustedStoragePath = Path.Combine(
                Environment.GetFolderPath(
                Environment.SpecialFolder.ApplicationData),
                APP_DATA_WISCE_DIR);

            EntitlementSettingsPath = TrustedStoragePath;

            IsTestRun = null;

            ExpiredProductStatus = ProductExpiryInformationStatus.NOT_UPDATED;

            EnsureWelrotecLicenseProvider();
        }

        #region Directly exposed Welrotec operations

        public static string LicenseFilePath
        {
            get
            {
                return Path.Combine(TrustedStoragePath,
                    WISCELicenseFileName);
            }
        }


        private static WelrotecLicenseProvider LicenceProvider { get; set; }

        private static IntelliLockLicenseProvider IlksLicenseProvider { get; set; }

        public static DateTime? LastSuccessfulUpdateTime
        {
            get
            {
                return null;
            }
        }

        public static string HostID
        {
            get { return s_hostID; }
        }

        public static List<ProductInfo> AllProducts
        {
            get { return s_allProducts; }
        }

        /// <summary>
        /// A list of all the products which are valid and not expiring soon
        /// </summary>
        /// <remarks>This should be used when deciding whether to create 
        /// a central licence server request</remarks>
        public static List<ProductInfo> ProductsForDisplay
        {
            get { return s_productsForDisplay; }
        }

        /// <summary>
        /// A list of the products that have expired or are expiring soon
        /// </summary>
        /// <remarks>This should be used when deciding whether to show the 
        /// license expiry form</remarks>
        public static List<ProductInfo> ExpiredAndExpiringSoonProducts
        {
            get { return s_expiredAndExpiringSoonProducts; }
        }

        private static void EnsureWelrotecLicenseProvider()
        {
            #region IlksLicense Attributes
            var intellLicense = Attribute.GetCustomAttribute(typeof(LicenseManager).Assembly, typeof(LicenseKeyAttribute)) as LicenseKeyAttribute;
            #endregion
            if (intellLicense != null)
            {
                IlksLicenseProvider = new IntelliLockLicenseProvider(intellLicense.Key, intellLicense.Module, intellLicense.KeyIndex);
            }
            LicenceProvider = new WelrotecLicenseProvider(TrustedStoragePath, EntitlementSettingsPath);
        }

        public static void ReInitializeWelrotecLicenseProvider(string trustedStoragePath,
            string entitlementSettingsPath)
        {
            if (!LogOutput.LogHandler.LogFileInitialized)
            {
                LogOutput.LogHandler.Initialize(new Common.Configuration.ConfigurationHandler(typeof(Common.Configuration.ConfigurationHandler).Namespace));
            }
            
            if (String.IsNullOrEmpty(trustedStoragePath))
            {
                LogOutput.LogHandler.Handler.Log(LogOutput.Level.Exception, "Cannot  initialize Welrotec licensing - the trusted storage path has not been set.  This should be set from the host application using the ReInitializeWelrotecLicenseProvider method.");
                return;
            }
            if (String.IsNullOrEmpty(entitlementSettingsPath))
            {
                LogOutput.LogHandler.Handler.Log(LogOutput.Level.Exception, "Cannot  initialize Welrotec licensing - the entitlementsettings.xml path has not been set.  This should be set from the host application using the ReInitializeWelrotecLicenseProvider method.");
                return;

            }
            bool pathsTheSame =
                trustedStoragePath.Equals(TrustedStoragePath)
                && entitlementSettingsPath.Equals(EntitlementSettingsPath);

            var msg = String.Format("Paths for license manager re-initialization\nTrusted storage path = {0}\nEntitlement settings path = {1}"
            , trustedStoragePath, entitlementSettingsPath);

            LogOutput.LogHandler.Handler.Log(LogOutput.Level.Trace,msg);

            if (!pathsTheSame)
            {
                TrustedStoragePath = trustedStoragePath;
                EntitlementSettingsPath = entitlementSettingsPath;
            }

            EnsureWelrotecLicenseProvider();
        }

        public static void TryLoadLicense(string[] paths)
        {
            if (LicenceProvider == null)
                EnsureWelrotecLicenseProvider();


            string dummy = String.Empty;
            UpdateAvailableProducts(ref dummy);
        }


        public static bool IsLicensePresent()
        {
            if (File.Exists(LicenseFilePath))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static bool IsLicenceValid()
        {
            if (IsInternal)
            {
                return true;
            }

            if (IsLicensePresent() == false)
            {
                // we dont have any license
                // so we are removing the licence file

                LogOutput.LogHandler.Handler.Log(LogOutput.Level.Trace, String.Format("No license file located at {0}", LicenseFilePath));
                string errorMessage = String.Empty;
                DeactivateFeatures(null, true, ref errorMessage);
                if (IlksLicenseProvider != null)
                {
                    IlksLicenseProvider.ClearKey();
                }
                foreach (var product in AllProducts)
                {
                    foreach (var entitlementInfo in product.Entitlements)
                    {
                        entitlementInfo.ValidationResult = new LicenseValidationResult(ValidationResult.DoesNotExist);
                    }
                }
                return false;
            }

            LicenseValidationResult result = LicenceProvider.ValidateLicense(Constants.CapabilityActivationFreeDSP);
            if (result.Result == ValidationResult.OK)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static LicenseValidationResult ValidatePluginLicence(ILicence licencedPlugin)
        {

            var result = LicenceProvider.ValidateLicense(licencedPlugin.Capability);

            return result;
        }

        public static string GetLicencedCompanyName()
        {
            EnsureWelrotecLicenseProvider();

            return LicenceProvider.GetLicensedCompanyName();
        }

        /// <summary>
        /// This is a core method so that version will be caught 
        /// but not expired etc.
        /// </summary>
        /// <param name="featureName"></param>
        /// <returns></returns>
        public static string GetLicencedCompanyName(string featureName)
        {
            var prod = AllProducts.Find((s) =>
                {
                    return s.Capabilities.Contains(featureName);
                });

            if (prod == null || prod.IsValid == false)
            {
                return UNKNOWN_COMPANY_NAME;
            }
            else
            {
                return prod.Name;
            }
        }

        public static string GetLicensedToInfoString()
        {
            try
            {
                if (IsInternal)
                {
                    return "This is an internal build.  This should only be used on Northwind development machines.";
                }

                string licensedTo = GetLicencedCompanyName();
                if (String.IsNullOrEmpty(licensedTo))
                {
                    licensedTo = "UNKNOWN";
                    LogOutput.LogHandler.Handler.Log(LogOutput.Level.Exception, String.Format("Failure to get license information"));
                }

                return string.Format("This WISCE instance is licensed to {0}.", licensedTo);
            }
            catch (System.Exception exc)
            {
                LogOutput.LogHandler.Handler.Log(LogOutput.Level.Exception, exc.Message);
            }
            return "";
        }

        public static string GetLicenseExpiryDateInfoString()
        {
            return Properties.Resources.LICENCE_EXPIRY_INFORMATION;
        }

        public static bool UpdateAvailableProducts(ref string errorMessage)
        {
            lock (updateSupportedLock)
            {
                EnsureWelrotecLicenseProvider();

                WelrotecLicenseValidationFailureCode code;
                errorMessage = String.Empty;

                string hostID = null;
                bool bRet = LicenceProvider.UpdateAvailableProducts(
                    out hostID,
                    out code,
                    ref errorMessage);

                if (String.IsNullOrEmpty(errorMessage))
                {
                    switch (code)
                    {
                        case WelrotecLicenseValidationFailureCode.Other:
                            errorMessage = Constants.HOST_ID_RETRIEVAL_FAILURE;
                            break;
                        default:
                            errorMessage
                                = Constants.OPERATION_VALIDATION_FAILED_OTHER_FAILURE;
                            break;
                    }
                }

                s_allProducts = LicenceProvider.AllProducts;
                s_hostID = hostID;

                s_productsForDisplay = new List<ProductInfo>();

                foreach (ProductInfo prod in AllProducts)
                {

                    if (prod.IsValid && !prod.IsExpiringSoon)
                    {
                        ProductsForDisplay.Add(prod);
                    }

                }

                s_expiredAndExpiringSoonProducts = new List<ProductInfo>();

                foreach (ProductInfo prod in AllProducts)
                {
                    if (prod.IsValid == true
                        && prod.IsExpiringSoon == false)
                    {
                        continue;
                    }

                    // we ve got our hands dirty and now will remove possible entries
                    // that are only there because of AnyCapability which 
                    // will result to a negative curiosity factor. We don want the
                    // user to see expiring/expired fake products though.
                    var index = prod.Entitlements.FindIndex((item) =>
                    {
                        return item.Name.Equals(Constants.AnyCapability);
                    });

                    if (index != -1)
                    {
                        prod.Entitlements.RemoveAt(index);
                    }

                    if (prod.Entitlements.Count > 0)
                    {
                        ExpiredAndExpiringSoonProducts.Add(prod);
                    }
                }

                return bRet;
            }
        }

        public static bool GenerateCapabilityRequest(string[] activationIDs,
            string fileName, ref string errorMessage)
        {
            EnsureWelrotecLicenseProvider();

            string hostID;

            bool bRet = LicenceProvider.GenerateCapabilityRequest(activationIDs,
                fileName, out hostID, ref errorMessage);

            s_hostID = hostID;

            return bRet;
        }

        public static bool GenerateCapabilityResponse(String requestFileName,
            String responseFileName, ref string errorMessage)

        {
            EnsureWelrotecLicenseProvider();
            return LicenceProvider.GenerateCapabilityResponse(requestFileName,
                responseFileName, ref errorMessage);
        }

        public static bool ProcessCapabilityResponse(String fileName,
            ref string errorMessage)
        {
            EnsureWelrotecLicenseProvider();
            return LicenceProvider.ProcessCapabilityResponse(fileName,
                ref errorMessage);
        }

        public static bool ActivateEntitlement(String entitlementID,
            ref string errorMessage)
        {
            EnsureWelrotecLicenseProvider();
            return LicenceProvider.ActivateEntitlement(entitlementID,
                ref errorMessage);
        }

        public static bool ActivateFeatures(String[] activationIDs,
            ref string errorMessage)
        {

            EnsureWelrotecLicenseProvider();
            LicenseChange lc = new LicenseChange();
            lc.Features = activationIDs.ToList();
            lc.Operation = LicenseChangeOperation.Add;

            NotificationManager?.SendMessage(LicenseChange.LicenseChangeTopic, lc);
            return LicenceProvider.ActivateFeatures(activationIDs,
                ref errorMessage);
        }

        public static bool DeactivateFeatures(String[] organizations,
            bool removeWISCELicense, ref string errorMessage)
        {
            EnsureWelrotecLicenseProvider();
            bool result = LicenceProvider.DeactivateFeatures(organizations, removeWISCELicense,
                ref errorMessage);

            if (IlksLicenseProvider != null)
            {
                IlksLicenseProvider.ClearKey();
            }
            LicenseChange lc = new LicenseChange();
            lc.Features = organizations != null ? organizations.ToList() : null;
            lc.Operation = LicenseChangeOperation.Remove;

            NotificationManager?.SendMessage(LicenseChange.LicenseChangeTopic, lc);

            return result;
        }

        public static List<String> GetOrganizationNames()
        {
            EnsureWelrotecLicenseProvider();

            return LicenceProvider.GetOrganizationNames();
        }

        public static String FormatResponseFileName(String filePath,
            DateTime dateTime)
        {
            EnsureWelrotecLicenseProvider();
            return LicenceProvider.FormatResponseFileName(filePath, dateTime);
        }

        public static void StoreEntitlementSettings()
        {
            EnsureWelrotecLicenseProvider();
            LicenceProvider.StoreEntitlementSettings();
        }


        public static void UpdateUserHiddenExpiryProducts()
        {
            bool doStoreEntitlements = false;
            foreach (ProductInfo prod in AllProducts)
            {

                if (prod.IsExpiringSoon &&
                    prod.UserHasClickedHide == null)
                {
                    prod.UserHasClickedHide = true;
                    foreach (EntitlementInfo ent in prod.Entitlements)
                    {
                        ent.UserHasClickedHide = true;
                    }
                    doStoreEntitlements = true;
                }
            }

            if (doStoreEntitlements)
            {
                StoreEntitlementSettings();
            }
        }

        public static void LogAllAvailableProducts()
        {
            foreach (ProductInfo prod in AllProducts)
            {
                LogMessage(string.Format(PRODUCT_INFO_LOG_FORMAT,
                    g.NEW_LINE_PLACEHOLDER_START +
                    prod.Name + g.NEW_LINE_PLACEHOLDER_END,
                    prod.LicenceServer + g.NEW_LINE_PLACEHOLDER_END,
                    prod.ValidationResult.ToString() + g.NEW_LINE_PLACEHOLDER_END,
                    prod.ExpirationDate.UtcDateTime.ToShortDateString() + g.NEW_LINE_PLACEHOLDER_END
                    ));
            }

        }


        #endregion
        #region Private methods
        internal static void LogMessage(string e)
        {
            LogOutput.LogHandler.Handler.Log(LogOutput.Level.Trace, e);
        }

        internal static void LogMessage(string e, int x)
        {
            LogOutput.LogHandler.Handler.Log(LogOutput.Level.Exception, e);
        }

        internal static void NotifyLicenseChange(LicenseChangeOperation e, List<string> features)
        {
            LicenseChange lc = new LicenseChange();
            lc.Features = features;
            lc.Operation = e;
            NotificationManager?.SendMessage(LicenseChange.LicenseChangeTopic, lc, NotificationManagerOptions.DispatchSync | NotificationManagerOptions.OmitExceptionHandling);
        }

        /// <summary>
        /// Trigger the license expiry message box and 
        /// hide the expiry notification.
        /// </summary>
        public static void DisplayProductExpiryInformation()
        {            
        }

        #endregion

        /// <summary>
        /// The program's licence provider: it grants a licence only while the product licence is valid.
        /// </summary>
        public class Provider : System.ComponentModel.LicenseProvider
        {
            public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
            {
                TryLoadLicense(null);
                if (IsLicenceValid())
                    return new ProductLicense(type.FullName);
                if (allowExceptions)
                    throw new LicenseException(type, instance, LICENCE_VALIDATION_FAILURE);
                return null;
            }

            private sealed class ProductLicense : License
            {
                private readonly string m_key;

                public ProductLicense(string key)
                {
                    m_key = key;
                }

                public override string LicenseKey
                {
                    get { return m_key; }
                }

                public override void Dispose()
                {
                }
            }
        }
    }

    public class LicenseValidationResult
    {
        public ValidationResult Result { get; set; }
        public string AdditionalMessage { get; set; }

        public LicenseValidationResult()
        {
        }
        public LicenseValidationResult(ValidationResult result)
        {
            this.Result = result;
        }
        public static bool Succeeded(LicenseValidationResult result)
        {
            return
                result.Result == ValidationResult.OK ||
            result.Result == ValidationResult.NotApplicable ||
            result.Result == ValidationResult.FloatFile;
        }
    }
}
