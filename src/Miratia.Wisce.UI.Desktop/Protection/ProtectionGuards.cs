// The tamper guards and per-type licence providers the filter views and states name as
// Protection.* and ProtectionRuntime.*. They are the program's one guard (Licensing.IntegrityGuard)
// and its one per-type provider (Miratia.WISCE.Common.AssemblyLicenseProvider) under these names.
using Miratia.WISCE.Common;

namespace Protection
{
    public static class IntegrityGuard
    {
        public static void Initialize() { global::Licensing.IntegrityGuard.Initialize(); }
        public static string ComputeHash(string token, string tag) { return global::Licensing.IntegrityGuard.ComputeHash(token, tag); }
        public static void Halt() { global::Licensing.IntegrityGuard.Halt(); }
    }

    public class ProtectionLicenseProvider : AssemblyLicenseProvider { }
}

namespace ProtectionRuntime
{
    public static class Guard
    {
        public static void Initialize() { global::Licensing.IntegrityGuard.Initialize(); }
        public static string HashToken(string token, string tag) { return global::Licensing.IntegrityGuard.ComputeHash(token, tag); }
        public static void Halt() { global::Licensing.IntegrityGuard.Halt(); }
    }

    public static class Loader
    {
        public static void Initialize() { }
    }

    public class ComponentLicenseProvider : AssemblyLicenseProvider { }
}
