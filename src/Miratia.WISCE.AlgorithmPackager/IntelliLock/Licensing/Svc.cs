/*
 * Declares two enums, LicenseLocation and LicenseStatus, whose members carry no explicit values.
 */
using System.Runtime.CompilerServices;

namespace IntelliLock.Licensing
{
  internal enum LicenseLocation
  {
    Inbuilt,
    ExternalAssembly,
    HDD,
  }

  internal enum LicenseStatus
  {
    /// <summary>
    /// As the first member it has value 0, so an unassigned LicenseStatus reads as NotChecked.
    /// </summary>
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
    FloatingLicenseServerTimeout,
  }
}
