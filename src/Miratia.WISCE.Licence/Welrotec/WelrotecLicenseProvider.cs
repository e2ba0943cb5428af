namespace Miratia.WISCE.Licence.Welrotec
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Threading;
    using Miratia.WISCE.Common;
    using Miratia.WISCE.Licence;
    using VelriVia;

    /// <summary>
    /// Wrapper for .NET Welrotec licensing
    /// </summary>
    public class WelrotecLicenseProvider : IDisposable
    {
        /// <summary>
        /// The default device-services address. Being a const, it is fixed at build time, so
        /// pointing at another server needs a rebuild.
        /// </summary>
        private const string WebS_URL_Default = "https://cirrus.flexnetoperations.com/flexnet/deviceservices";

        /// <summary>
        /// ElvavelStart mode value for lazy checkout.
        /// </summary>
        private const int ElvavelStart_LazyCheckout_Mode = 1;

        /// <summary>
        /// Wait time parameter value for lazy checkout.
        /// </summary>
        private const int ElvavelStart_LazyCheckout_WaitTime_Ms = 0;

        /// <summary>
        /// Telemetry reporting boolean value.
        /// </summary>
        private const bool ElvavelStart_LazyCheckout_TelemetryApproved = true;

        /// <summary>
        /// Lazy checkout timeout [ms].
        /// </summary>
        private const int ElvavelStart_LazyCheckout_Timeout_Ms = 3000;

        /// <summary>
        /// Periodic checkout activation time interval [ms].
        /// </summary>
        private const int ElvavelStart_Periodic_CheckOut_Activation_Interval_Ms = 5000;

        /// <summary>
        /// ACTIVATION - boolean value indicating the call is for activation.
        /// </summary>
        public const bool ACTIVATION = true;

        /// <summary>
        /// DEACTIVATION - boolean value indicating the call is for deactivation.
        /// </summary>
        public const bool DEACTIVATION = false;

        /// <summary>
        /// ID of license item stored in Welrotec cloud associated with activation.
        /// </summary>
        private const string EntitlementKey_ActivationID = "ACTIVATION_ID";

        /// <summary>
        /// Name of the subscribed product.
        /// </summary>
        private const string EntitlementKey_ProductName = "PRODUCT_NAME";

        /// <summary>
        /// User name.
        /// </summary>
        private const string EntitlementKey_LicensedTo = "LICENSED_TO";

        /// <summary>
        /// Product Version.
        /// </summary>
        internal const string EntitlementKey_ProductVersion = "PRODUCT_VERSION";

        private const string LaunchLicenceActivation = "Start-up";

        /// <summary>
        /// Default value of product expiration warning days.
        /// </summary>
        private const int DefaultExpirationWarningDays = 30;

        /// <summary>
        /// Default value of product expiration warning days if expiry
        /// info is not available (evaluation licences).
        /// </summary>
        private const int DefaultExpirationWarningDaysWithNoExpiry = 3;

        private const int stupidCorporateFirewallFileWriteCheckSeconds = 30000;

        /// <summary>
        /// File containing structure of <see cref="EntitlementSettings"/> class.
        /// </summary>
        private const string EntitlementSettingsXmlFile = "EntitlementSettings.bin";

        /// <summary>
        /// Unknown placeholder.
        /// </summary>
        private const string Unknown = "Unknown";

        /// <summary>
        /// Container for storing entitlements data. Serializable.
        /// </summary>
        protected EntitlementSettings m_entitlementSettings;

        /// <summary>
        /// Asynchronous communication between activation/deactivation server and client.
        /// </summary>
        private BackgroundWorker backgroundWorkerCommunication;

        /// <summary>
        /// The user code GUID identifying the distribution, e.g. for public.
        /// </summary>
        private static string userCode;

        /// <summary>
        /// List of recently used user codes.
        /// </summary>
        private static string rememberedUserCodes;

        /// <summary>
        /// This is one static lock object shared by every instance, so it serialises work across
        /// all providers in the process. Because it is readonly, the reference never changes and a
        /// lock taken on it stays meaningful.
        /// </summary>
        private static readonly object syncObjForceUpdateCurrentOptions = new object();

        /// <summary>
        /// Status message before sending activation request.
        /// </summary>
        internal const string ActivationRequestStatus = "Creating license activation request...";

        /// <summary>
        /// Status message before deactivation request.
        /// </summary>
        private const string CreatingDeactivationRequestMessage = "Creating license deactivation request...";

        /// <summary>
        /// Status message after data preparation for license activation.
        /// </summary>
        internal const string ActivationServerStatus = "Communicating with license activation server...";

        /// <summary>
        /// Retry attempted.
        /// </summary>
        private const string CommunicatingWithActivationServerRetryMessage = "Communication with license activation server failed. Retry {0} of {1}...";

        /// <summary>
        /// Status message for process of activation.
        /// </summary>
        private const string ProcessingActivationResponseMessage = "Processing license activation response...";

        private const string ProcessingDeactivationResponseMessage = "Processing license deactivation response...";

        /// <summary>
        /// The {0} in this and the next two messages takes the organisation name through
        /// string.Format. Formatting any of them without an argument throws FormatException.
        /// </summary>
        private const string AvailableProductsUpdateCreatingMessage = "Updating entitlement for organization {0}: Preparing update request...";
        private const string AvailableProductsUpdateCommunicatingMessage = "Updating entitlement for organization {0}: Communicating with license server...";
        private const string AvailableProductsUpdateProcessingMessage = "Updating entitlement for organization {0}: Processing update response...";

        /// <summary>
        /// Unlike the messages above, this one has no placeholder and is shown as is.
        /// </summary>
        private const string AcquiringEntitlementSettingsFileAccessMessage = "Waiting for EntitlementSettings file access.";

        /// <summary>
        /// Maximum of product names to be be displayed.
        /// </summary>
        private const int ProductsForDisplayLimit = 50;

        /// <summary>
        /// State of a deployed entitlement.
        /// </summary>
        public const string DEPLOYED_STATE = "DEPLOYED";

        /// <summary>
        /// Connection to the Welrotec server.
        /// </summary>
        private static ILicensing elvavelSystem;

        /// <summary>
        /// Licence features structure.
        /// </summary>
        private static IFeatureCollection activeFeatures;

        /// <summary>
        /// Lock to prevent two different processes from accessing information
        /// on server or in the local file simultenously.
        /// </summary>
        private FileStream entitlementSettingsFile;

        /// <summary>
        /// Null means no entitlement load has been recorded yet. Callers must check HasValue before
        /// reading the time.
        /// </summary>
        private DateTime? currentEntitlementsLoadTime = null;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public WelrotecLicenseProvider()
        {
        }

        /// <summary>
        /// Constructor with the trusted storage and entitlement settings paths.
        /// </summary>
        public WelrotecLicenseProvider(string trustedStoragePath, string entitlementSettingsPath)
        {
            SetSettingsPath(entitlementSettingsPath);
        }

        /// <summary>
        /// All products known to the licence runtime: a new list each time. The runtime stand-in
        /// (stubs/Welrotec) knows none.
        /// </summary>
        public List<ProductInfo> AllProducts
        {
            get { return new List<ProductInfo>(); }
        }

        /// <summary>
        /// Global connection to the Welrotec server.
        /// </summary>
        private static ILicensing ElvavelSystem
        {
            // The getter always returns null, whatever was last assigned through the setter.
            get { return null; }
            // The assigned value is discarded and not stored in the elvavelSystem field.
            set { }
        }

        /// <summary>
        /// Global active features database.
        /// </summary>
        private static IFeatureCollection ActiveFeatures
        {
            // The getter always returns null, independent of activeFeatures.
            get { return null; }
            // The assigned value is discarded.
            set { }
        }

        /// <summary>
        /// Lock to prevent two different processes from accessing information
        /// on server or in the local file simultenously.
        /// </summary>
        private FileStream EntitlementSettingsFile
        {
            // The getter always returns null, so no FileStream is handed out through this
            // property.
            get { return null; }
            // The assigned stream is not kept, and nothing here disposes it.
            set { }
        }

        /// <summary>
        /// Gets list of activated products.
        /// </summary>
        /// <value>List of entitlements.</value>
        protected internal List<EntitlementInfo> Entitlements
        {
            get
            {
                // Callers receive null, not an empty list, and must check before enumerating.
                return null;
            }
        }

        /// <summary>
        /// Products whose expiry is hidden by the user.
        /// </summary>
        protected internal List<ProductInfo> UserHiddenExpiryProducts
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// Products sorted by expiry date in already existing sorted products dictionary.
        /// </summary>
        protected internal List<ProductInfo> ExpiredAndExpiringSoonProducts
        {
            // The getter returns null, not an empty list.
            get { return null; }
        }

        /// <summary>
        /// Gets a snapshot of the products.
        /// </summary>
        /// <returns>List of products.</returns>
        internal List<ProductInfo> GetProductsSnapshot()
        {
            // The snapshot is null, so callers must guard before iterating.
            return null;
        }

        /// <summary>
        /// Products available to for display in applications.
        /// </summary>
        public List<ProductInfo> ProductsForDisplay
        {
            get
            {
                // The getter returns null, so ProductsForDisplayLimit is never applied to anything
                // here.
                return null;
            }
        }

        /// <summary>
        /// Gets UTC time of the successful update.
        /// </summary>
        protected internal DateTime? LastSuccessfulUpdateTime
        {
            // This reads straight through to m_entitlementSettings, which must be assigned before
            // use. The constructor leaves it null, so earlier access throws
            // NullReferenceException.
            get { return this.m_entitlementSettings.LastSuccessfulUpdateTime; }
            // The value is written straight to the settings object, with the same precondition as
            // the getter.
            set { this.m_entitlementSettings.LastSuccessfulUpdateTime = value; }
        }

        /// <summary>
        /// Gets or sets UTC time of last access to entitlement settings online or from local file.
        /// </summary>
        protected internal DateTime? LastAccessTime
        {
            // This needs m_entitlementSettings to be non-null, exactly as LastSuccessfulUpdateTime
            // does.
            get { return this.m_entitlementSettings.LastAccessTime; }
            set { this.m_entitlementSettings.LastAccessTime = value; }
        }

        /// <summary>
        /// Gets the path of the settings.
        /// </summary>
        /// <returns>Settings path.</returns>
        internal static string GetSettingsPath()
        {
            // The returned path is null, so any Path.Combine with it throws ArgumentNullException.
            return null;
        }

        /// <summary>
        /// Sets the path of the settings.
        /// </summary>
        /// <param name="value">Settings path.</param>
        private static void SetSettingsPath(string value)
        {
        }

        /// <summary>
        /// Gets a value indicating whether an update is allowed.
        /// </summary>
        private bool IsUpdateAllowed
        {
            // This always returns true, so no update path gated on it is ever blocked.
            get { return true; }
        }

        /// <summary>
        /// Captures license key from the data string.
        /// </summary>
        /// <param name="data">Data line.</param>
        /// <param name="key">Key to activation data.</param>
        /// <returns>Value coresponding to the key.</returns>
        public static string GetValueFromDataString(string data, string key)
        {
            // This returns null for every data and key, including empty or missing keys.
            return null;
        }

        /// <summary>
        /// Stores entitlement settings (including all features).
        /// </summary>
        public void StoreEntitlementSettings()
        {
        }

        /// <summary>
        /// Removes products that are no longer recently expired.
        /// </summary>
        protected void RemoveNotRecentlyExpiredProducts()
        {
        }

        /// <summary>
        /// Encrypt features list.
        /// </summary>
        /// <param name="features">Features list.</param>
        /// <returns>Encrypted list.</returns>
        protected List<string> EncryptFeaturesList(List<string> features)
        {
            // The result is null, not an encrypted copy of the input.
            return null;
        }

        /// <summary>
        /// Get active features list.
        /// </summary>
        /// <returns>Features list.</returns>
        protected List<string> GetActiveFeaturesList()
        {
            return null;
        }

        /// <summary>
        /// Get active features list filtered by entitlements.
        /// </summary>
        /// <param name="entitlements">Entitlements to filter on.</param>
        /// <returns>Features list.</returns>
        protected List<string> GetActiveFeaturesList(List<EntitlementInfo> entitlements)
        {
            return null;
        }

        /// <summary>
        /// Get list of license items stored in Welrotec cloud from activation IDs.
        /// </summary>
        /// <param name="activationIDs">Array of activations.</param>
        /// <returns>List of feature IDs.</returns>
        protected List<string> GetFeaturesList(string[] activationIDs)
        {
            return null;
        }

        /// <summary>
        /// Dispose of license items obtained from Welrotec cloud.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Phases communication with activation/deactivation server.
        /// </summary>
        private void CreateRequest()
        {
        }

        /// <summary>
        /// Phases communication with activation/deactivation server.
        /// </summary>
        private void CreateRequestForDeactivation()
        {
        }

        /// <summary>
        /// Phases communication with activation/deactivation server.
        /// </summary>
        private void SendRequest()
        {
        }

        /// <summary>
        /// Validates reloaded entitlements against the current ones.
        /// </summary>
        /// <param name="currentEntitlements">Current entitlements.</param>
        /// <param name="reloadedEntitlements">Reloaded entitlements.</param>
        protected void ValidateEntitlements(List<EntitlementInfo> currentEntitlements, List<EntitlementInfo> reloadedEntitlements)
        {
        }

        /// <summary>
        /// Phases communication with activation/deactivation server.
        /// </summary>
        private void CreateRequestForAvailableProducts()
        {
        }

        /// <summary>
        /// Background communication work.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Work arguments.</param>
        private void BackgroundWorkerCommunication_DoWork(object sender, DoWorkEventArgs e)
        {
        }

        /// <summary>
        /// Reports progress message.
        /// </summary>
        /// <param name="message">Progress message.</param>
        internal void LogProgress(string message)
        {
        }

        /// <summary>
        /// Validates organizations.
        /// </summary>
        /// <param name="organizations">Organizations.</param>
        /// <param name="organizationName">Organization name.</param>
        /// <param name="errorMessage">Error message.</param>
        /// <returns>A value indicating whether the validation is successful.</returns>
        internal bool TryValidateOrganizations(string[] organizations, string organizationName, ref string errorMessage)
        {
            // This always reports success and leaves errorMessage as passed in. The caller must
            // assign errorMessage before the call, because it is a ref parameter.
            return true;
        }

        /// <summary>
        /// Creates capability request.
        /// </summary>
        /// <param name="activationIDs">Activation IDs.</param>
        /// <param name="activation">Activation (true) or deactivation (false).</param>
        /// <param name="availableProducts">Request of available products.</param>
        /// <param name="errorMessage">Error message.</param>
        /// <returns>Capability request data.</returns>
        private ICapabilityRequestData CreateCapabilityRequest(IEnumerable<string> activationIDs, bool activation, bool availableProducts, ref string errorMessage)
        {
            // A null request is returned, and errorMessage is left unchanged.
            return null;
        }

        /// <summary>
        /// Loads entitlement.
        /// </summary>
        /// <param name="activationID">Activation ID.</param>
        /// <param name="organization">Organization.</param>
        /// <param name="errorMessage">Error message.</param>
        /// <returns>A value indicating whether the load is successful.</returns>
        internal bool TryLoadEntitlement(string activationID, string organization, ref string errorMessage)
        {
            // This reports success for any activationID or organization, including null.
            return true;
        }

        /// <summary>
        /// Serializes capability request.
        /// </summary>
        /// <param name="requestData">Request data.</param>
        /// <param name="errorMessage">Error message.</param>
        /// <returns>Request bytes.</returns>
        private static byte[] SerializeRequest(ICapabilityRequestData requestData, ref string errorMessage)
        {
            // The result is null, and errorMessage is left unchanged.
            return null;
        }

        /// <summary>
        /// Sends request to the server.
        /// </summary>
        /// <param name="request">Request bytes.</param>
        /// <param name="errorMessage">Error message.</param>
        /// <returns>Response bytes.</returns>
        private static byte[] SendToServer(byte[] request, ref string errorMessage)
        {
            // The response is null, and no request is sent to WebS_URL_Default.
            return null;
        }

        /// <summary>
        /// Decodes response.
        /// </summary>
        /// <param name="response">Response.</param>
        /// <param name="errorMessage">Error message.</param>
        /// <returns>A value indicating whether the decoding is successful.</returns>
        internal bool TryDecodeResponse(string response, ref string errorMessage)
        {
            // This always succeeds, whatever the content of the response.
            return true;
        }

        /// <summary>
        /// Gets response bytes.
        /// </summary>
        /// <param name="response">Response.</param>
        /// <returns>Response bytes.</returns>
        private byte[] GetResponseBytes(string response)
        {
            return null;
        }

        /// <summary>
        /// Decodes response bytes.
        /// </summary>
        /// <param name="data">Response bytes.</param>
        /// <returns>Decoded bytes.</returns>
        private byte[] DecodeResponseBytes(byte[] data)
        {
            return null;
        }

        /// <summary>
        /// Parses response.
        /// </summary>
        /// <param name="response">Response bytes.</param>
        /// <param name="errorMessage">Error message.</param>
        /// <returns>A value indicating whether the parsing is successful.</returns>
        internal bool TryParseResponse(byte[] response, ref string errorMessage)
        {
            // This returns true even for a null or empty byte array.
            return true;
        }

        /// <summary>
        /// Updates entitlement settings.
        /// </summary>
        /// <param name="featureCollection">License item obtained from Welrotec cloud.</param>
        protected void UpdateEntitlementSettings(IEnumerable<IFeature> featureCollection)
        {
        }

        /// <summary>
        /// Provides fixed product names and corresponding lower cases.
        /// </summary>
        /// <param name="newProduct">Product known from Welrotec side.</param>
        /// <param name="addedOrUpdated">True indicates that product was added or updated, i.e. 
        /// false indicates that product was removed.</param>
        protected void UpdateProductDisplayNames(ProductInfo newProduct, bool addedOrUpdated)
        {
        }

        /// <summary>
        /// Updates entitlement settings.
        /// </summary>
        /// <param name="entitlement">Entitlement obtained from Welrotec cloud.</param>
        /// <returns>List of entitlements requests for removal.</returns>
        protected List<string> UpdateEntitlementSettings(EntitlementInfo entitlement)
        {
            // Callers receive null instead of a removal list and must guard before enumerating.
            return null;
        }

        /// <summary>
        /// Activates <see cref="EntitlementInfo"/>.
        /// </summary>
        /// <param name="entitlementID">Entitlement ID.</param>
        /// <param name="errorMessage">Activation error message.</param>
        /// <returns>A value indicating whether the activation is successful.</returns>
        public bool ActivateEntitlement(string entitlementID, ref string errorMessage)
        {
            return Refuse(ref errorMessage);
        }

        /// <summary>
        /// Update license features based on  activation IDs.
        /// </summary>
        /// <param name="activationIDs">Array of activation IDs.</param>
        /// <param name="activation">
        /// <para>True indicates activation.</para>
        /// <para>False indicates deactivation.</para>
        /// </param>
        /// <param name="errorMessage">Error message which is output if update fails.</param>
        /// <returns>A value indicating whether the update is successful.</returns>
        internal bool TryApplyEntitlements(string[] activationIDs, bool activation, ref string errorMessage)
        {
            // This returns true for activation and deactivation alike, and for a null or empty
            // activationIDs.
            return true;
        }

        /// <summary>
        /// Updates products <seealso cref="ProductInfo"/> of available products.
        /// </summary>
        /// <param name="errorMessage">Error message which is output if update fails.</param>
        /// <returns>A value indicating whether the update is successful</returns>
        protected internal bool UpdateAvailableProducts(ref string errorMessage)
        {
            // This always reports success, so LastSuccessfulUpdateTime is not touched on this
            // path.
            return true;
        }

        /// <summary>
        /// Deactivate entitlements <seealso cref="EntitlementInfo"/> relevant to organizations.
        /// </summary>
        /// <param name="organizations">Organizations to filter on.</param>
        /// <param name="errorMessage">Error during deactivation.</param>
        /// <returns>A value indicating whether the deactivation is successful.</returns>
        protected internal bool DeactivateFeatures(string[] organizations, ref string errorMessage)
        {
            // This returns true for any organizations array, including null.
            return true;
        }

        /// <summary>
        /// Validates licence for given entitlement.
        /// </summary>
        /// <param name="activationID">Activation ID for validation.</param>
        /// <returns>Validation result.</returns>
        internal LicenseValidationResult ValidateLicense(string activationID)
        {
            // No licence runtime stands behind this provider (stand-in: stubs/Welrotec), so no
            // feature is licensed.
            return new LicenseValidationResult(ValidationResult.DoesNotExist);
        }

        /// <summary>
        /// Fails every request that needs the licence runtime or server: neither can be had.
        /// </summary>
        private static bool Refuse(ref string errorMessage)
        {
            errorMessage = "No licence runtime is available.";
            return false;
        }

        public bool UpdateAvailableProducts(out string hostID, out WelrotecLicenseValidationFailureCode code, ref string errorMessage)
        {
            hostID = null;
            code = WelrotecLicenseValidationFailureCode.Other;
            return Refuse(ref errorMessage);
        }

        public bool GenerateCapabilityRequest(string[] activationIDs, string fileName, out string hostID, ref string errorMessage)
        {
            hostID = null;
            return Refuse(ref errorMessage);
        }

        public bool GenerateCapabilityResponse(string requestFileName, string responseFileName, ref string errorMessage)
        {
            return Refuse(ref errorMessage);
        }

        public bool ProcessCapabilityResponse(string fileName, ref string errorMessage)
        {
            return Refuse(ref errorMessage);
        }

        public bool ActivateFeatures(string[] activationIDs, ref string errorMessage)
        {
            return Refuse(ref errorMessage);
        }

        public bool DeactivateFeatures(string[] organizations, bool removeWISCELicense, ref string errorMessage)
        {
            return DeactivateFeatures(organizations, ref errorMessage);
        }

        public string GetLicensedCompanyName()
        {
            ProductInfo prod = AllProducts.Find(p => p.IsValid);
            return prod == null ? null : prod.Name;
        }

        public List<string> GetOrganizationNames()
        {
            return AllProducts.Select(p => p.LicenceServer).Distinct().ToList();
        }

        public string FormatResponseFileName(string filePath, DateTime dateTime)
        {
            return Path.Combine(Path.GetDirectoryName(filePath), Path.GetFileNameWithoutExtension(filePath)
                + dateTime.ToString("-yyyy-MM-dd-HH-mm-ss") + Path.GetExtension(filePath));
        }

        /// <summary>
        /// Checks whether license for feature is valid.
        /// </summary>
        /// <param name="activationID">Activation ID for validation.</param>
        /// <returns>A value indicating whether license has been obained.</returns>
        private bool IsLicenseValidForFeature(string activationID)
        {
            // This starts as valid and nothing below changes it, so every activationID, including
            // null, counts as valid.
            bool licValid = true;

            return licValid;
        }

        /// <summary>
        /// Updates user attribute <see cref="UserHiddenExpiryProducts"/>.
        /// </summary>
        protected internal void UpdateUserHiddenExpiryProducts()
        {
        }

        /// <summary>
        /// Saves entitlement settings.
        /// </summary>
        private void SaveEntitlementSettings()
        {
        }

        /// <summary>
        /// Reloads entitlement settings.
        /// </summary>
        private void ReloadEntitlementSettings()
        {
        }
    }
}
