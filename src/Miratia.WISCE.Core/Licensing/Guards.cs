// Tamper guards and the per-type runtime licence check the core's classes call: the hash of the
// assembly's public-key token must match a fixed value; in an unsigned build it never does.
using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace Licensing
{
    public static class IntegrityGuard
    {
        public static void Initialize() { }

        public static string ComputeHash(string token, string salt)
        {
            using (SHA256 sha = SHA256.Create())
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(token + salt)));
        }

        public static void Fail() { Thread.Sleep(1000); }
        public static void Halt() { Thread.Sleep(1000); }
    }

    public static class RuntimeState
    {
        public static bool IsEnabled { get { return true; } }
    }

    /// <summary>
    /// The per-type runtime licence check: validates the instance's type with its licence provider.
    /// </summary>
    [System.ComponentModel.LicenseProvider(typeof(Miratia.WISCE.Core.CoreLicenseProvider))]
    public static class WISCELicenceManager
    {
        public static void CheckLicence(object instance)
        {
            System.ComponentModel.LicenseManager.Validate(instance.GetType());
        }

        public static void CheckLicence()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(WISCELicenceManager));
        }
    }
}

namespace Miratia.WISCE.Core
{
    public static class LicenceBase
    {
        public static void Initialise() { }
        public static string GetHash(string token, string salt) { return global::Licensing.IntegrityGuard.ComputeHash(token, salt); }
        public static void Stall() { Thread.Sleep(1000); }
    }
}

namespace Protection
{
    public static class RuntimeGuard
    {
        public static void Initialize() { }
        public static string ComputeHash(string token, string salt) { return global::Licensing.IntegrityGuard.ComputeHash(token, salt); }
        public static string Transform(string token, string salt) { return ComputeHash(token, salt); }
        public static void Halt() { Thread.Sleep(1000); }
        public static void Stall() { Thread.Sleep(1000); }
    }
}
