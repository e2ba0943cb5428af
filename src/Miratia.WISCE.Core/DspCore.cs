/*
 * Wraps a DSP core and a collection of cores in proxies bound to a caller and a parent
 * WISCECoreProxy; the core proxy builds on BaseDataRegionProxy, as DataRegionProxy does.
 */
using Miratia.WISCE.Common;
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.DTOs;

namespace Miratia.WISCE.Core
{
    public class DSPCoreProxy : BaseDataRegionProxy<IDSPCore>
    {
        /// <summary>
        /// Returns true for every call without reading methodCall or touching result.
        /// </summary>
        public override bool CustomInvoke(System.Runtime.Remoting.Messaging.IMethodCallMessage methodCall, ref object result)
        {
            return true;
        }

        public static IDSPCore Create(IDSPCore instance, object caller, WISCECoreProxy parentProxy)
        {
            return (IDSPCore)CreateProxyForInstance(instance, caller, parentProxy);
        }
    }

    public class DSPCoreCollectionProxy : BaseCollectionProxy<IDSPCoreCollection>
    {
        public static IDSPCoreCollection Create(IDSPCoreCollection instance, object caller, WISCECoreProxy parentProxy)
        {
            return (IDSPCoreCollection)CreateProxyForInstance(instance, caller, parentProxy);
        }
    }
}
