using System;
using System.ComponentModel;
using System.Reflection;

namespace Miratia.WISCE.Common
{
    /// <summary>
    /// The public-key token of this program's own assemblies (Base64; empty for an unsigned build).
    /// The type converters also name it as their per-type licence provider.
    /// </summary>
    public class LicenseTypeConvertor : AssemblyLicenseProvider
    {
        public static readonly string PublicToken = TokenOf(typeof(LicenseTypeConvertor).Assembly);

        public static string TokenOf(Assembly assembly)
        {
            return Convert.ToBase64String(assembly.GetName().GetPublicKeyToken() ?? new byte[0]);
        }
    }

    /// <summary>
    /// Per-type runtime licence: granted only to types whose assembly carries this program's
    /// public-key token, so the program's classes are used from the program's own assemblies.
    /// It never consults the product licence. Every per-type provider name derives from it.
    /// </summary>
    public class AssemblyLicenseProvider : LicenseProvider
    {
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            if (type != null && LicenseTypeConvertor.TokenOf(type.Assembly) == LicenseTypeConvertor.PublicToken)
                return new AssemblyLicense(type.FullName);
            if (allowExceptions)
                throw new LicenseException(type, instance);
            return null;
        }

        private sealed class AssemblyLicense : License
        {
            private readonly string m_key;

            public AssemblyLicense(string key)
            {
                m_key = key;
            }

            public override string LicenseKey
            {
                get { return m_key; }
            }

            public override void Dispose()
            {
            }
        }
    }
}
