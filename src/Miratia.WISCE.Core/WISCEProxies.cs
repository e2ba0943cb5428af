/*
 * Defines the generic proxy base for objects reached through the core, with a ParentProxy link to
 * the core's proxy, plus collection and data-region variants that each override CustomInvoke.
 * CreateProxyForInstance maps a null instance to null and otherwise hands the instance and caller
 * to the base Create.
 */
namespace Miratia.WISCE.Core
{
    using Miratia.WISCE.Common.ICore;
    using System.Runtime.CompilerServices;

    /// <seealso cref="BaseProxy{T}" />
    public abstract class WISCEProxy<T> : BaseProxy<T>
    {
        #region Accessors

        public WISCECoreProxy ParentProxy
        {
            get { return default(WISCECoreProxy); }
        }

        #endregion
        #region Methods
        protected object GetProxyInvoke(System.Runtime.Remoting.Messaging.IMethodCallMessage methodCall)
        {
            return default(object);
        }

        /// <summary>
        /// Wraps an object reached through the core in a proxy that forwards its calls.
        /// </summary>
        protected static object CreateProxyForInstance(T instance, object caller, WISCECoreProxy parentProxy)
        {
            // The cast to object gives both branches of the conditional one type.
            return (instance == null) ? null : (object)Create(instance, caller);
        }

        #endregion
    }

    /// <summary>
    /// Collection variant; it overrides only the remoting call hook.
    /// </summary>
    public class BaseCollectionProxy<T> : WISCEProxy<T>
    {
        #region Overrides


        public override bool CustomInvoke(System.Runtime.Remoting.Messaging.IMethodCallMessage methodCall, ref object result)
        {
            return default(bool);
        }

        #endregion
    }

    /// <summary>
    /// Data-region variant; it overrides only the remoting call hook, with the same signature as
    /// the collection variant.
    /// </summary>
    public class BaseDataRegionProxy<T> : WISCEProxy<T>
    {
        #region Overrides


        public override bool CustomInvoke(System.Runtime.Remoting.Messaging.IMethodCallMessage methodCall, ref object result)
        {
            return default(bool);
        }

        #endregion
    }
}
