// Per-type licence provider names used by the views of this part. Each derives from the program's one
// per-type provider (Miratia.WISCE.Common.AssemblyLicenseProvider), in the namespace its users name.
using Miratia.WISCE.Common;

namespace Miratia.WISCE.Extensions
{
    public class ProcessingCoreLicenseProvider : AssemblyLicenseProvider { }
}

namespace Miratia.WISCE.UI.Views.Diagram
{
    public class Copyright2007LicenseManager : AssemblyLicenseProvider { }
}

namespace Miratia.WISCE.UI.Views.Panels
{
    /// <summary>
    /// Named by DRC as typeof(Licence); declared here so the name does not resolve to the
    /// Miratia.WISCE.Licence namespace.
    /// </summary>
    public class Licence : AssemblyLicenseProvider { }
}
