namespace Miratia.WISCE.Common
{
    /// <summary>
    /// Per-type licence provider named by the entity classes; grants a type's runtime licence only
    /// when it comes from this program's own assemblies (see AssemblyLicenseProvider).
    /// </summary>
    public class KeyedLicenceProvider : AssemblyLicenseProvider { }
}
