/*
 * Wraps a memory region collection in a proxy bound to a caller and a parent WISCECoreProxy,
 * keeping the base collection proxy's call handling.
 */
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.DTOs;
using Miratia.WISCE.IDeviceAccess;


namespace Miratia.WISCE.Core
{
    public class MemoryRegionCollectionProxy : BaseCollectionProxy<IMemoryRegionCollection>
    {
        public static IMemoryRegionCollection Create(IMemoryRegionCollection instance, object caller, WISCECoreProxy parentProxy)
        {
            return (IMemoryRegionCollection)CreateProxyForInstance(instance, caller, parentProxy);
        }
    }
}
