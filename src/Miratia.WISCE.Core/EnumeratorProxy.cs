/*
 * Wraps a non-generic IEnumerator in a proxy bound to a caller and a parent WISCECoreProxy.
 */
using System.Collections;
using System.Collections.Generic;

namespace Miratia.WISCE.Core
{
    public class EnumeratorProxy : WISCEProxy<IEnumerator>
    {
        /// <summary>
        /// Returns true whatever methodCall holds; result is left unchanged.
        /// </summary>
        public override bool CustomInvoke(System.Runtime.Remoting.Messaging.IMethodCallMessage methodCall, ref object result)
        {
            return true;
        }
        public static IEnumerator Create(IEnumerator instance, object caller, WISCECoreProxy parentProxy)
        {
            return (IEnumerator)CreateProxyForInstance(instance, caller, parentProxy);
        }
    }
}
