using Miratia.WISCE.Common;

namespace Miratia.WISCE.DTOs
{
    /// <summary>
    /// Per-type licence providers named by the DTO classes; each grants a type's runtime licence
    /// only when it comes from this program's own assemblies (see AssemblyLicenseProvider).
    /// </summary>
    public class DTOLicenseProvider : AssemblyLicenseProvider { }

    public class DTOLicenceProvider : AssemblyLicenseProvider { }

    public class ProtectedLicenseProvider : AssemblyLicenseProvider { }
}

namespace Miratia.WISCE.DTOs.Licensing
{
    public class DTOLicenseProvider : AssemblyLicenseProvider { }
}

namespace Miratia.WISCE.DTOs.eCore.License
{
    public class DeviceLicenseProvider : AssemblyLicenseProvider { }
}
