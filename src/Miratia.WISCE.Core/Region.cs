/*
 * Wraps a data region and a collection of regions in proxies bound to a caller and a parent
 * WISCECoreProxy, naming the interfaces by full namespace. Each Create passes its arguments to
 * CreateProxyForInstance and casts the result to the interface.
 */
using System.Runtime.Remoting.Messaging;

using Miratia.WISCE.Common;

namespace Miratia.WISCE.Core
{
    public class DataRegionCollectionProxy : BaseCollectionProxy<Miratia.WISCE.Common.ICore.IDataRegionCollection>
    {
        public static Miratia.WISCE.Common.ICore.IDataRegionCollection Create(Miratia.WISCE.Common.ICore.IDataRegionCollection instance, object caller, WISCECoreProxy parentProxy)
        {
            return (Miratia.WISCE.Common.ICore.IDataRegionCollection)CreateProxyForInstance(instance, caller, parentProxy);
        }
    }

    public class DataRegionProxy : BaseDataRegionProxy<Miratia.WISCE.Common.ICore.IDataRegion>
    {
        /// <summary>
        /// Returns true and leaves result as passed in, whatever methodCall holds.
        /// </summary>
        public override bool CustomInvoke(System.Runtime.Remoting.Messaging.IMethodCallMessage methodCall, ref object result)
        {
            return true;
        }
        public static Miratia.WISCE.Common.ICore.IDataRegion Create(Miratia.WISCE.Common.ICore.IDataRegion instance, object caller, WISCECoreProxy parentProxy)
        {
            return (Miratia.WISCE.Common.ICore.IDataRegion)CreateProxyForInstance(instance, caller, parentProxy);
        }
    }
}
