// The entitlement data the Welrotec wrapper keeps: products, their entitlements and the stored settings.
using System;
using System.Collections.Generic;

namespace Miratia.WISCE.Licence.Welrotec
{
    public enum ValidationResult
    {
        OK,
        NotApplicable,
        FloatFile,
        DoesNotExist
    }

    public enum WelrotecLicenseValidationFailureCode
    {
        None,
        Other
    }

    /// <summary>
    /// A licensed product: its organisation name, licence server, capabilities and entitlements.
    /// </summary>
    public class ProductInfo
    {
        public string Name { get; set; }
        public string LicenceServer { get; set; }
        public bool IsValid { get; set; }
        public bool IsExpiringSoon { get; set; }
        public bool? UserHasClickedHide { get; set; }
        public ValidationResult ValidationResult { get; set; }
        public DateTimeOffset ExpirationDate { get; set; }
        public List<string> Capabilities { get; } = new List<string>();
        public List<EntitlementInfo> Entitlements { get; } = new List<EntitlementInfo>();
    }

    public class EntitlementInfo
    {
        public string Name { get; set; }
        public bool? UserHasClickedHide { get; set; }
        public LicenseValidationResult ValidationResult { get; set; }
    }

    [Serializable]
    public class EntitlementSettings
    {
        public DateTime? LastSuccessfulUpdateTime { get; set; }
        public DateTime? LastAccessTime { get; set; }
    }
}
