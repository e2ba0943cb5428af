// Per-type licence provider names used by the filter views and controls. Each derives from the
// program's one per-type provider (Miratia.WISCE.Common.AssemblyLicenseProvider), in the namespace
// its users name; they never consult the product licence.
using Miratia.WISCE.Common;

namespace Miratia.Wisce.UI.Desktop
{
	public class LicenseProviderImpl : AssemblyLicenseProvider { }
}

namespace Miratia.Wisce.Licensing
{
	public class WisceLicenseProvider : AssemblyLicenseProvider { }
	public class ComponentLicenseProvider : AssemblyLicenseProvider { }
	public class VerySimpleLicenseProvider : AssemblyLicenseProvider { }
}
