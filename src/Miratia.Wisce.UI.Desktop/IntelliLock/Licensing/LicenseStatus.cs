/*
 * Lists the outcomes of a license check, starting with NotChecked; members take implicit values
 * from zero in the order declared.
 */
namespace IntelliLock.Licensing
{
	internal enum LicenseStatus
	{
		NotChecked,
		Licensed,
		EvaluationMode,
		EvaluationExpired,
		LicenseFileNotFound,
		HardwareNotMatched,
		InvalidSignature,
		ServerValidationFailed,
		Deactivated,
		Reactivated,
		FloatingLicenseUserExceeded,
		FloatingLicenseServerError,
		FullVersionExpired,
		FloatingLicenseServerTimeout
	}
}
