/*
 * Wraps a DSP algorithm and a collection of them in proxies bound to a caller and a parent
 * WISCECoreProxy, each built by CreateProxyForInstance and cast back to its interface.
 */
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.DTOs;
using Miratia.WISCE.IDeviceAccess;

namespace Miratia.WISCE.Core
{
    public class DSPAlgorithmProxy : WISCEProxy<IDSPAlgorithm>
    {
        /// <summary>
        /// Returns true without reading methodCall or assigning result, so result keeps the value
        /// passed in.
        /// </summary>
        public override bool CustomInvoke(System.Runtime.Remoting.Messaging.IMethodCallMessage methodCall, ref object result)
        {
            return true;
        }
        public static IDSPAlgorithm Create(IDSPAlgorithm instance, object caller, WISCECoreProxy parentProxy)
        {
            return (IDSPAlgorithm)CreateProxyForInstance(instance, caller, parentProxy);
        }
    }

    public class DSPAlgorithmCollectionProxy : BaseCollectionProxy<IDSPAlgorithmCollection>
    {
        public static IDSPAlgorithmCollection Create(IDSPAlgorithmCollection instance, object caller, WISCECoreProxy parentProxy)
        {
            return (IDSPAlgorithmCollection)CreateProxyForInstance(instance, caller, parentProxy);
        }
    }
}
