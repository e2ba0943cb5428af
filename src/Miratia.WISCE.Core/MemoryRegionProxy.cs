/*
 * Wraps an IMemoryRegion in a proxy built by the BaseDataRegionProxy machinery, and holds back
 * first use of the type until a check of the assembly's public key token and license validation
 * both pass. Create hands the instance, caller and parent proxy to CreateProxyForInstance and
 * casts the result back to IMemoryRegion. The static constructor runs once before Create or any
 * other static access, so every caller of Create goes through the guard and license check first.
 */
namespace Miratia.WISCE.Core
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.ComponentModel.Design.Serialization;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Linq.Expressions;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.Remoting;
    using System.Runtime.Remoting.Activation;
    using System.Runtime.Remoting.Channels;
    using System.Runtime.Remoting.Lifetime;
    using System.Runtime.Remoting.Messaging;
    using System.Runtime.Remoting.Proxies;
    using System.Runtime.Versioning;
    using System.Security;
    using System.Security.Authentication.ExtendedProtection;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Configuration;
    using System.ServiceModel.Description;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Discovery;
    using System.Web.Services.Protocols;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using Miratia.WISCE.Common;
    using Miratia.WISCE.Common.ICore;

    [LicenseProvider(typeof(Licensing.CoreLicenseProvider))]
    public class MemoryRegionProxy : BaseDataRegionProxy<IMemoryRegion>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IMemoryRegion Create(IMemoryRegion instance, object caller, WISCECoreProxy parentProxy)
        {
            // The cast assumes CreateProxyForInstance returns an object implementing
            // IMemoryRegion, and throws InvalidCastException otherwise.
            return (IMemoryRegion)CreateProxyForInstance(instance, caller, parentProxy);
        }

        static MemoryRegionProxy()
        {
            Protection.RuntimeGuard.Initialize();
            // RuntimeGuard.Transform is applied to the Base64 public key token with a fixed key,
            // and the output is compared to a stored value. Initialize has to run before this.
            if (Protection.RuntimeGuard.Transform(Convert.ToBase64String(typeof(MemoryRegionProxy).Assembly.GetName().GetPublicKeyToken()), "QC3") != "sqTdRbnE8AZlOnunJhonzhR/V/zN6PjXg6Ng6uzBJg4=")
            {
                // On a mismatch the loop never exits, so the static constructor never finishes and
                // the type stays unusable on that thread.
                while (true)
                {
                    Protection.RuntimeGuard.Stall();
                }
            }
            // Reached only when the token matched. Validate throws LicenseException if
            // CoreLicenseProvider grants no valid license, and that surfaces as
            // TypeInitializationException for this and every later use of the type.
            LicenseManager.Validate(typeof(MemoryRegionProxy));
        }
    }
}
