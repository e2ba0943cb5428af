/*
 * Proxies an IWMSystem through the generic WISCEProxy base, and blocks first use of the type until
 * the assembly's public key token passes a guard comparison and the core license validates.
 * CustomInvoke, the hook for intercepted calls, answers true and leaves result as it was passed
 * in. Create returns null for any input, so it yields no proxy. The static constructor runs once
 * per application domain, before either method executes.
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
    public class WMSystemProxy : WISCEProxy<IWMSystem>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool CustomInvoke(IMethodCallMessage methodCall, ref object result)
        {
            // The ref result is never assigned here, so the value supplied by the caller stays in
            // place.
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IWMSystem Create(IWMSystem instance, object caller, WISCECoreProxy parentProxy)
        {
            // None of the three parameters is used. The type's static guard has already run by the
            // time this line executes.
            return null;
        }

        static WMSystemProxy()
        {
            Protection.RuntimeGuard.Initialize();
            // Uses its own key and expected value, distinct from the sibling proxies, and
            // RuntimeGuard.Initialize must precede the Transform call.
            if (Protection.RuntimeGuard.Transform(Convert.ToBase64String(typeof(WMSystemProxy).Assembly.GetName().GetPublicKeyToken()), "GCb") != "d15AZLQR9/Unpa21mGB8sf2Tdgrhqk4c3S2CQ//SaZw=")
            {
                // A failed comparison loops on Stall without end, so the static constructor never
                // returns.
                while (true)
                {
                    Protection.RuntimeGuard.Stall();
                }
            }
            // Runs only after a matching token. A license failure throws, and the type then
            // becomes permanently unusable through TypeInitializationException.
            LicenseManager.Validate(typeof(WMSystemProxy));
        }
    }
}
