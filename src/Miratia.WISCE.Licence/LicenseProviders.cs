// Per-type licence provider names in Miratia.WISCE.Licence, used by the core (DataRegionDef) and the
// UI (UIAsyncCommand, WelrotecOperation, WaveForm, the UI resources). Each derives from the program's
// one per-type provider (Miratia.WISCE.Common.AssemblyLicenseProvider); they never consult the
// product licence.
using Miratia.WISCE.Common;

namespace Miratia.WISCE.Licence
{
    public class LicenseProvider : AssemblyLicenseProvider { }

    public class WISCELicensingProvider : AssemblyLicenseProvider { }
}

namespace Miratia.WISCE.Licence
{
    public class LicenceProvider : AssemblyLicenseProvider { }

    public class WFTLIC : AssemblyLicenseProvider { }

    public class WMLicenceProvider : AssemblyLicenseProvider { }

    public class WMLicenseProvider : AssemblyLicenseProvider { }
}
