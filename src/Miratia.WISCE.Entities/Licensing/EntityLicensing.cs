using System;
using Miratia.WISCE.Common;

namespace Miratia.WISCE.Entities
{
    /// <summary>
    /// Per-type licence provider named by the entity classes; grants a type's runtime licence only
    /// when it comes from this program's own assemblies (see AssemblyLicenseProvider).
    /// </summary>
    public class LicenseProvider : AssemblyLicenseProvider { }

    /// <summary>
    /// Marks an entity class as a licensed feature.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class LicensedAttribute : Attribute { }
}
