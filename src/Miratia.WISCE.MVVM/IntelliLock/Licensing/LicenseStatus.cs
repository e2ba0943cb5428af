/*
 * Enumerates fourteen license states with explicit int values from 0 to 13, so each name keeps a
 * fixed number.
 */
namespace IntelliLock.Licensing
{
    internal enum LicenseStatus:int
    {
        /// <summary>
        /// NotChecked is zero, so a default-initialized status reads as not yet checked.
        /// </summary>
        NotChecked = 0,
        Licensed = 1,
        EvaluationMode = 2,
        EvaluationExpired = 3,
        LicenseFileNotFound = 4,
        HardwareNotMatched = 5,
        InvalidSignature = 6,
        ServerValidationFailed = 7,
        Deactivated = 8,
        Reactivated = 9,
        FloatingLicenseUserExceeded = 10,
        FloatingLicenseServerError = 11,
        FullVersionExpired = 12,
        FloatingLicenseServerTimeout = 13
    }
}
