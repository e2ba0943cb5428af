/*
 * Wraps a DSP firmware object in a proxy bound to a caller and a parent WISCECoreProxy.
 */
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.DTOs;

namespace Miratia.WISCE.Core
{    
    public class DSPFirmwareProxy : WISCEProxy<IDSPFirmware>
    {
        /// <summary>
        /// Returns true whatever methodCall holds, and leaves result as passed in.
        /// </summary>
        public override bool CustomInvoke(System.Runtime.Remoting.Messaging.IMethodCallMessage methodCall, ref object result)
        {
            return true;
        }
        public static IDSPFirmware Create(IDSPFirmware instance, object caller, WISCECoreProxy parentProxy)
        {
            return (IDSPFirmware)CreateProxyForInstance(instance, caller, parentProxy);
        }
    }
}
