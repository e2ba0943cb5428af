namespace Miratia.WISCE.AlgorithmPackager
{
    using Miratia.WISCE.Common;

    /// <summary>
    /// Per-type licence provider of the algorithm packager form.
    /// </summary>
    public class HeaderLicenseProvider : AssemblyLicenseProvider { }
}
