// Per-type licence provider names used by the core's classes. Each derives from the program's one
// per-type provider (Miratia.WISCE.Common.AssemblyLicenseProvider), in the namespace its users name.
using System.ComponentModel;
using Miratia.WISCE.Common;

namespace Miratia.WISCE.Core
{
    public class CoreLicenseProvider : AssemblyLicenseProvider { }
    public class ComponentLicenseProvider : AssemblyLicenseProvider { }
    public class ComponentLicence : AssemblyLicenseProvider { }
    public class ReliseLicenseProvider : AssemblyLicenseProvider { }

    /// <summary>
    /// Named by typeof(Miratia.WISCE.Core.Licence). Inside Miratia.WISCE.Core this class hides the
    /// Miratia.WISCE.Licence namespace for the name "Licence", so the provider that Firmware,
    /// HeaderBlock and MemoryRegion name as Licence.WISCE3Licence.WISCE3LicenceProvider is nested here.
    /// </summary>
    public class Licence : AssemblyLicenseProvider
    {
        public class WISCE3Licence
        {
            public class WISCE3LicenceProvider : AssemblyLicenseProvider { }
        }
    }
}

namespace Miratia.WISCE.Core.Licensing
{
    public class LicenceProvider : AssemblyLicenseProvider { }
    public class CoreLicenseProvider : AssemblyLicenseProvider { }
    public class WisceLicenseProvider : AssemblyLicenseProvider { }
}

namespace Miratia.WISCE.Core.LicenceProviders
{
    public class WISCELicenceProvider : AssemblyLicenseProvider { }
}

namespace Miratia.Licenses.LicenseProviders
{
    public class CoreLicenseProvider : AssemblyLicenseProvider { }
}

namespace Miratia.Licenses.LicensedComponents
{
    [LicenseProvider(typeof(LicenseProviders.CoreLicenseProvider))]
    public class CoreComponent { }
}

namespace BADCPGJKAACBDIILLBLJELPPBOAGKJDOODIL
{
    public class JOCMPCGFDFNBLDDGEJCMANEGLMDIJIMEHGIO : AssemblyLicenseProvider { }
}
