/*
 * Wraps an IField through BaseProxy, with no parent WISCECoreProxy.
 */
using Miratia.WISCE.Common;
using Miratia.WISCE.IDeviceAccess;

namespace Miratia.WISCE.Core
{
    public class FieldProxy : BaseProxy<IField>
    {
        public override bool CustomInvoke(System.Runtime.Remoting.Messaging.IMethodCallMessage methodCall, ref object result)
        {
            return true;
        }

        public static IField Create(IField instance, object caller)
        {
            // The call names BaseProxy<IField> explicitly because an unqualified Create(instance,
            // caller) would bind to this same method and recurse.
            return BaseProxy<IField>.Create(instance, caller);
        }


    }
}
