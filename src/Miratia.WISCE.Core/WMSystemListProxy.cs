/*
 * Proxies an IWMSystemList through the BaseCollectionProxy base, using the same start-up gate as
 * the memory region proxy: a public key token check, then license validation in the static
 * constructor. CustomInvoke overrides the base hook for intercepted method calls and reports true
 * without assigning result. Create ignores its arguments and returns null, so callers get no proxy
 * from it.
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
    using System.Runtime.InteropServices;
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
    public class WMSystemListProxy : BaseCollectionProxy<IWMSystemList>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool CustomInvoke(IMethodCallMessage methodCall, ref object result)
        {
            // Result is left untouched, so the caller gets back whatever value it passed by ref.
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IWMSystemList Create(IWMSystemList instance, object caller, WISCECoreProxy parentProxy)
        {
            // The instance, caller and parentProxy are not read. Calling this static method still
            // triggers the static constructor first.
            return null;
        }

        static WMSystemListProxy()
        {
            Protection.RuntimeGuard.Initialize();
            // The comparison matches the other proxies but uses its own key and expected value, so
            // each type checks on its own first use.
            if (Protection.RuntimeGuard.Transform(Convert.ToBase64String(typeof(WMSystemListProxy).Assembly.GetName().GetPublicKeyToken()), "XCa") != "okx79Z0Pe4Vqcq1ggeuW4cP+Ae9cuem8BtuifYXn6R8=")
            {
                // There is no exit from this loop, so initialization of this type never completes
                // when the check fails.
                while (true)
                {
                    Protection.RuntimeGuard.Stall();
                }
            }
            // Throws LicenseException when no valid license is granted, and later access then
            // fails with TypeInitializationException.
            LicenseManager.Validate(typeof(WMSystemListProxy));
        }
    }
}
