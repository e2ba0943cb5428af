/*
 * Specializes WISCEProxy for IWMSystem, overriding CustomInvoke and adding a static Create that
 * takes the wrapped instance, the caller and a parent WISCECoreProxy.
 */
using System;
using Miratia.WISCE.Common;
using Miratia.WISCE.Common.ICore;

namespace Miratia.WISCE.Core
{
    public class WMSystemProxy : WISCEProxy<IWMSystem>
    {
        public override Boolean CustomInvoke(System.Runtime.Remoting.Messaging.IMethodCallMessage methodCall, ref Object result)
        {
            // The result argument is left unassigned here.
            return true;
        }

        public static IWMSystem Create(IWMSystem instance, Object caller, WISCECoreProxy parentProxy)
        {
            return null;
        }
    }
}
