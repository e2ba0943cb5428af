using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Activation;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Miratia.WISCE.Licence;
using LicenseManager = System.ComponentModel.LicenseManager;

namespace Miratia.WISCE.Core
{
	/// <summary>
	/// Proxy to allow custom invocation without the need for the ICustomInvoke
	/// interface forcing it on the root-level implementation.  Can also be used to
	/// introduced a license layer.
	/// </summary>
	/// <typeparam name="T">Type of the class that is to be proxied.  This should
	/// be sealed.</typeparam>
	[LicenseProvider(typeof(LicenceProvider))]
	public class BaseProxy<T> : RealProxy
	{
		/// <summary>
		/// Calls made through the transparent proxy are forwarded to this instance. The instance is
		/// set only by Create.
		/// </summary>
		protected T m_instance;
		protected object m_caller;

		/// <summary>
		/// Builds a proxy whose transparent proxy is of type T.
		/// </summary>
		public BaseProxy()
			: base(typeof(T))
		{
		}

		/// <summary>
		/// Hook to force the custom libraries to be valid before the constructors can
		/// be referenced.
		/// </summary>
		static BaseProxy()
		{
			LicenceBase.Initialise();
			if (LicenceBase.GetHash(Convert.ToBase64String(typeof(BaseProxy<>).Assembly.GetName().GetPublicKeyToken()), "YB3") != "7oYoIeMdMcFnmMXNHdmLO6bKh0L+R5GZDTf1vzC3S5U=")
				while (true)
					LicenceBase.Stall();

			LicenseManager.Validate(typeof(BaseProxy<>));
		}

		/// <summary>
		/// Gets the object that is invoking methods on this proxy.
		/// </summary>
		public object Caller
		{
			get
			{
				return m_caller;
			}
		}

		/// <summary>
		/// Gets the real instance that this proxy controls.
		/// </summary>
		public T Instance
		{
			get
			{
				return m_instance;
			}
		}

		public override IMessage Invoke(IMessage msg)
		{
			IMethodCallMessage methodCall = msg as IMethodCallMessage;
			if (methodCall != null)
			{
				// A method call on a proxy that has no instance fails at once with this exception,
				// rather than being forwarded.
				if (m_instance == null)
				{
					throw new InvalidOperationException("object instance is null.");
				}

				object realMethodResult = null;

				// A subclass can answer a call itself by returning true. The call then never
				// reaches the instance, and no out or ref arguments are returned.
				if (CustomInvoke(methodCall, ref realMethodResult))
				{
					return new ReturnMessage(realMethodResult, null, 0, null, methodCall);
				}
				else
				{
					try
					{
						// Args is passed back in the return message, so out and ref parameters
						// written by the real method reach the caller.
						Object ret = methodCall.MethodBase.Invoke(m_instance, methodCall.Args);
						return new ReturnMessage(ret, methodCall.Args, methodCall.ArgCount, null, methodCall);
					}
					catch (Exception ex)
					{
						// Reflection wraps exceptions thrown by the target in
						// TargetInvocationException, so the inner exception is unwrapped and the
						// caller sees the original one.
						if ((ex is TargetInvocationException) && (ex.InnerException != null))
							return new ReturnMessage(ex.InnerException, methodCall);
						else
							return new ReturnMessage(ex, methodCall);
					}
				}
			}

			// Messages that are not method calls get no reply.
			return null;
		}

		public virtual bool CustomInvoke(IMethodCallMessage methodCall, ref object result)
		{
			result = null;
			return false;
		}

		/// <summary>
		/// Creates a proxy for the given object instance.
		/// </summary>
		/// <param name="instance">Object instance to proxy.</param>
		/// <returns>The transparent proxy.</returns>
		public static T Create(T instance, object caller)
		{
			// Create always builds a plain BaseProxy, so CustomInvoke overrides only take effect
			// in subclasses that create their own proxy.
			BaseProxy<T> proxy = new BaseProxy<T>();
			proxy.m_instance = instance;
			proxy.m_caller = caller;

			return (T)proxy.GetTransparentProxy();
		}

		/// <summary>
		/// Gets the real object directly (bypasses the proxy).  Use with caution!
		/// If object is not a transparent proxy (is the real object), just returns the object.
		/// </summary>
		/// <param name="transparentProxy">Transparent proxy> object</param>
		/// <returns>Real object</returns>
		protected R GetRealObject<R>(object transparentProxy)
		{
			if (!RemotingServices.IsTransparentProxy(transparentProxy))
				return (R)transparentProxy;

			// This cast throws if the proxy behind the object is not a BaseProxy of type R.
			R res = ((BaseProxy<R>)
				RemotingServices.GetRealProxy(transparentProxy)).Instance;
			return res;
		}

		/// <summary>
		/// Checks whether the object is a transparent proxy, or the real object.
		/// </summary>
		/// <param name="object">The object to check.</param>
		/// <returns>True if the object is a transparent proxy of the given type.</returns>
		protected bool IsTransparentProxy(object @object)
		{
			return (@object != null) && RemotingServices.IsTransparentProxy(@object);
		}
	}
}
