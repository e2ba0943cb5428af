/*
 * Declares a proxy for the core interface IWISCECore built on BaseProxy, with a static Create
 * factory that takes the instance, the caller and a flag saying whether the caller receives its
 * own changes. Calls reach it as .NET Remoting IMethodCallMessage objects through the CustomInvoke
 * override. A family of private ShouldSerialize predicates, one for each kind of object such as
 * region, device, register, field, value, event, topic or change, sits beside CreateProxy and
 * CreateRegionProxy.
 */
namespace Miratia.WISCE.Core
{
    using System;
    using System.Runtime.CompilerServices;
    using Miratia.WISCE.Common.ICore;

    public class WISCECoreProxy : BaseProxy<IWISCECore>, IDisposable
    {
        #region Required overriden functions

        #region Constructors

        private void Initialise()
        {
        }

        #endregion

        #region Accessors

        public virtual IWISCECore TransparentProxy
        {
            get { return default(IWISCECore); }
        }

        /// <summary>
        /// Readable by anyone, but set only inside this class.
        /// </summary>
        public bool ReceiveOwnChanges
        {
            get; private set;
        }

        /// <summary>
        /// Takes the intercepted remoting call, with its result passed by reference, and returns a
        /// bool.
        /// </summary>
        public override bool CustomInvoke(System.Runtime.Remoting.Messaging.IMethodCallMessage methodCall, ref object result)
        {
            return default(bool);
        }

        #endregion

        #region Methods

        #endregion

        #region Internal helpers

        public object CreateProxy(object instance)
        {
            return default(object);
        }

        public IDataRegion CreateRegionProxy(object instance)
        {
            return default(IDataRegion);
        }

        public static WISCECoreProxy Create(IWISCECore instance, object caller, bool receiveOwnChanges)
        {
            return default(WISCECoreProxy);
        }

        /// <summary>
        /// Declared with new, so it hides the base Dispose(bool) instead of overriding it; a call
        /// made through a BaseProxy reference reaches the base version, not this one.
        /// </summary>
        protected virtual new void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Public and not virtual; this is the method the IDisposable interface reaches on this
        /// class.
        /// </summary>
        public void Dispose()
        {
        }

        private bool ShouldSerialize(object e)
        {
            return default(bool);
        }

        private bool ShouldSerializeArgument(object e)
        {
            return default(bool);
        }

        private bool ShouldSerializeResult(object e)
        {
            return default(bool);
        }

        private bool ShouldSerializeRegion(object e)
        {
            return default(bool);
        }

        private bool ShouldSerializeCollection(object e)
        {
            return default(bool);
        }

        private bool ShouldSerializeDevice(object e)
        {
            return default(bool);
        }

        private bool ShouldSerializeRegister(object e)
        {
            return default(bool);
        }

        private bool ShouldSerializeField(object e)
        {
            return default(bool);
        }

        private bool ShouldSerializeValue(object e)
        {
            return default(bool);
        }

        private bool ShouldSerializeEvent(object e)
        {
            return default(bool);
        }

        private bool ShouldSerializeHandler(object e)
        {
            return default(bool);
        }

        private bool ShouldSerializeTopic(object e)
        {
            return default(bool);
        }

        private bool ShouldSerializeMessage(object e)
        {
            return default(bool);
        }

        private bool ShouldSerializeChange(object e)
        {
            return default(bool);
        }
        #endregion

        #endregion
    }
}
