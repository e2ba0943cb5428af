/*
 * Wraps a data element and a collection of them in proxies bound to a caller and a parent
 * WISCECoreProxy; the collection proxy overrides nothing, so it keeps the base CustomInvoke
 * behaviour.
 */
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.DTOs;
using Miratia.WISCE.IDeviceAccess;

namespace Miratia.WISCE.Core
{
    public class DataElementProxy : WISCEProxy<IDataElement>
    {
        /// <summary>
        /// Returns true and never assigns result, so the by-ref value reaches the caller unchanged.
        /// </summary>
        public override bool CustomInvoke(System.Runtime.Remoting.Messaging.IMethodCallMessage methodCall, ref object result)
        {
            return true;
        }
        public static IDataElement Create(IDataElement instance, object caller, WISCECoreProxy parentProxy)
        {
            return (IDataElement)CreateProxyForInstance(instance, caller, parentProxy);
        }
    }

    public class DataElementCollectionProxy : BaseCollectionProxy<IDataElementCollection>
    {
        public static IDataElementCollection Create(IDataElementCollection instance, object caller, WISCECoreProxy parentProxy)
        {
            return (IDataElementCollection)CreateProxyForInstance(instance, caller, parentProxy);
        }
    }
}
