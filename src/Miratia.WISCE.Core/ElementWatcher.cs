/*
 * Declares a watcher whose fields map data elements to listener sets, data regions to integer
 * counts and element listeners to PollListener instances, along with a nested disposable listener
 * holder. Both public constructors pass their arguments to the four-argument Init, and the shorter
 * one fixes receiveOwnChanges to true. Both the watcher and its nested holder have a static
 * constructor, which runs the first time that type is touched and before any constructor or other
 * member runs. It checks a hash of the assembly's public key token and then validates the type's
 * license.
 */
namespace Miratia.WISCE.Core {using System;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Miratia.WISCE.Common.ICore;
using global::Licensing;


	/// <summary>
	/// The LicenseProvider attribute tells LicenseManager.Validate which provider decides whether
	/// this type is licensed, so the check in the static constructor depends on
	/// ComponentLicenseProvider.
	/// </summary>
	[LicenseProvider(typeof(ComponentLicenseProvider))]
	public class ElementWatcher : ISubscriberEx, IElementWatcher, IDisposable {
		[LicenseProvider(typeof(ComponentLicenseProvider))]
		private class ListenerSet : IDisposable {
			private IDataRegion                         region;
			/// <summary>
			/// The dictionary is keyed by listener, so one listener can have at most one entry, and
			/// so one bool value, in a given set.
			/// </summary>
			private Dictionary<IElementListener, bool>  listeners;

			[MethodImpl(MethodImplOptions.NoInlining)] public ListenerSet() {}

			[MethodImpl(MethodImplOptions.NoInlining)] private void Init() {}

			public IDataRegion Region { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set {} }
			public IEnumerable<KeyValuePair<IElementListener, bool>> Listeners { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } }
			public int Count { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } }

			[MethodImpl(MethodImplOptions.NoInlining)] public void Add(IElementListener listener, bool backgroundThread) {}
			[MethodImpl(MethodImplOptions.NoInlining)] public bool Remove(IElementListener listener) { return true; }
			
			[MethodImpl(MethodImplOptions.NoInlining)] public void Post(SynchronizationContext context, IElementListener listener) {}
			
			[MethodImpl(MethodImplOptions.NoInlining)] protected virtual void Dispose(bool disposing){}
			[MethodImpl(MethodImplOptions.NoInlining)] public void Dispose() {}

			/// <summary>
			/// The CLR runs this once per AppDomain, before the first instance is created or any
			/// static member is reached. An exception thrown here reaches the caller wrapped in a
			/// TypeInitializationException, and after that the type stays unusable for the rest of
			/// the process.
			/// </summary>
			static ListenerSet(){
				IntegrityGuard.Initialize();
				// The base64 form of the assembly's public key token is hashed with a fixed tag
				// and compared with an expected string. On any mismatch the loop calls Halt and
				// has no exit, so the thread never gets past this point and the type never
				// finishes initialising.
				if (IntegrityGuard.ComputeHash(Convert.ToBase64String(typeof(ListenerSet).Assembly.GetName().GetPublicKeyToken()), "RB7") != "+Hn4IXVZQnl6/ugc4IwutCG0wET9ZQjMibfNPD2BDTY="){while(true){IntegrityGuard.Halt();}}
				// This call throws a LicenseException when the provider grants no valid license
				// for this nested type, and the check is separate from the outer class's own
				// check.
				LicenseManager.Validate(typeof(ListenerSet));
			}
		}


		/// <summary>
		/// The map is keyed by element reference, so each data element maps to a single listener
		/// set however many listeners share it.
		/// </summary>
		private Dictionary<IDataElement, ListenerSet>   elementListenerSets;
		/// <summary>
		/// The map is keyed by region, so each region has exactly one integer count.
		/// </summary>
		private Dictionary<IDataRegion, int>            regionRegistrationCounts;
		/// <summary>
		/// The map is keyed by listener, so each element listener has at most one PollListener.
		/// </summary>
		private Dictionary<IElementListener, PollListener>  listenerPollListenerMap;

		private IDataRegion     ownerRegion;
		private object          owner;
		private string          name;
		private MessageHandler  messageHandler;

		private bool topicListener;
		private bool backgroundThreadCallbacks;
		private SynchronizationContext synchContext;
		private bool receiveOwnChanges;
		private WMMonitor wmMonitor;

		/// <summary>
		/// All arguments, including the caller's receiveOwnChanges choice, go straight to the
		/// private four-argument Init.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] public ElementWatcher(IDataRegion region, object owner, string name, bool receiveOwnChanges) {
			Init(region,owner,name,receiveOwnChanges);
		}

		/// <summary>
		/// This form matches the four-argument constructor with receiveOwnChanges set to true, so a
		/// watcher built through it is configured to receive its own changes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] public ElementWatcher(IDataRegion region, object owner, string name) {
			Init(region, owner, name, true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)] private void Init(){
		}

		[MethodImpl(MethodImplOptions.NoInlining)] public void Register(IDataElement element, IElementListener listener, int pollInterval, bool polling, bool pollNotifyUnchanged) {}
		[MethodImpl(MethodImplOptions.NoInlining)] public void Register(IDataElement element, IElementListener listener, bool callbackOnBackgroundThread) {}
		[MethodImpl(MethodImplOptions.NoInlining)] public void Register(IDataElement element, IElementListener listener){}
		
		[MethodImpl(MethodImplOptions.NoInlining)] public string[] RegisterBlock(IDataElement element, int elementCount, IElementListener listener, int pollInterval, bool polling, bool pollNotifyUnchanged) { return null; }
		[MethodImpl(MethodImplOptions.NoInlining)] public string[] RegisterBlock(IDataElement element, int elementCount, IElementListener listener, bool callbackOnBackgroundThread) { return null; }
		[MethodImpl(MethodImplOptions.NoInlining)] public string[] RegisterBlock(IDataElement element, int elementCount, IElementListener listener) { return null; }

		[MethodImpl(MethodImplOptions.NoInlining)] public bool Unregister(IDataElement element, IElementListener listener) { return true; }
		[MethodImpl(MethodImplOptions.NoInlining)] public bool UnregisterBlock(IDataElement element, int elementCount, IElementListener listener) { return true; }
		[MethodImpl(MethodImplOptions.NoInlining)] public virtual void Notify(IElementListener sender, IDataElement element) {}
		[MethodImpl(MethodImplOptions.NoInlining)] public virtual void Notify(IDataElement element) { }
		[MethodImpl(MethodImplOptions.NoInlining)] public virtual void NotifyBlock(IElementListener sender, IDataElement startElement, int elementCount) {   }
		[MethodImpl(MethodImplOptions.NoInlining)] public virtual void PollInterval(IElementListener listener, int interval) { }
		[MethodImpl(MethodImplOptions.NoInlining)] public virtual void Polling(IElementListener listener, bool polling) { }
		[MethodImpl(MethodImplOptions.NoInlining)] public virtual void PollNotifyUnchanged(IElementListener listener, bool notify) { }
		
		public object Owner { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } }

		public string Name { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
		public MessageHandler OnMessage { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }

		public virtual bool SupportsBackgroundThreadCallbacks { [MethodImpl(MethodImplOptions.NoInlining)] get { return true; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }
		public bool ReceiveOwnChanges { [MethodImpl(MethodImplOptions.NoInlining)] get { return true; } }

		[MethodImpl(MethodImplOptions.NoInlining)] private static void Callback(object state){}
		[MethodImpl(MethodImplOptions.NoInlining)] private static void Post(SynchronizationContext context, IElementListener listener, object state){}
		
		[MethodImpl(MethodImplOptions.NoInlining)] private void Init(IDataRegion region, object owner, string name, bool receiveOwnChanges) {}
		[MethodImpl(MethodImplOptions.NoInlining)] private void OnDataElementTopicMessage(object sender, ITopicMessage message) {}
		[MethodImpl(MethodImplOptions.NoInlining)] private void OnPlugInMessage(object sender, ITopicMessage message) {}
		[MethodImpl(MethodImplOptions.NoInlining)] private IDataRegion GetOwner(IDataElement element) { return null; }
		
		[MethodImpl(MethodImplOptions.NoInlining)] protected virtual void Dispose(bool disposing){
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)] public void Dispose() {
		}
		
		/// <summary>
		/// This runs the same two-step guard as ListenerSet but with its own tag and expected hash.
		/// The nested type's check runs separately, and only when ListenerSet is first touched.
		/// </summary>
		static ElementWatcher(){
			IntegrityGuard.Initialize();
			if (IntegrityGuard.ComputeHash(Convert.ToBase64String(typeof(ElementWatcher).Assembly.GetName().GetPublicKeyToken()), "tB6") != "dn6KvFJR+vUd9OOOyBjQBlJF+pg7YUNGZMImoLStHGs="){while(true){IntegrityGuard.Halt();}}
			LicenseManager.Validate(typeof(ElementWatcher));
		}
	}
} // of namespace Miratia.WISCE.Core
