/*
 * Declares a disposable poll listener that holds an element watcher, an element listener, a list
 * of data elements and a Windows Forms timer. Both constructors pass their arguments to a
 * seven-argument Init, and the shorter one fixes blockListener to false. A static constructor
 * checks a hash of the assembly's public key token and validates the license before the type can
 * first be used.
 */
namespace Miratia.WISCE.Core {using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Miratia.WISCE.Common.ICore;
using global::Licensing;


	[LicenseProvider(typeof(ComponentLicenseProvider))]
	public class PollListener : IDisposable
	{
		private IElementWatcher		watcher;
		private IElementListener	listener;
		private bool				alive;
		private bool				blockListener;
		private bool				receiveOwnChanges;
		/// <summary>
		/// A List keeps insertion order and allows the same element to appear more than once.
		/// </summary>
		private List<IDataElement>	refreshList;
		/// <summary>
		/// Because of the System.Windows.Forms import this is the Windows Forms timer, which raises
		/// Tick on the thread that runs the message loop and raises nothing without a running
		/// message pump.
		/// </summary>
		private Timer				timer;

//--- CONSTRUCTORS --------------------------------------------------

		/// <summary>
		/// Constructor
		/// </summary>
		public PollListener(IElementWatcher watcher, IElementListener listener, int pollInterval, bool polling, bool pollNotifyUnchanged, bool receiveOwnChanges, bool blockListener) {
			Init(watcher,listener,pollInterval,polling,pollNotifyUnchanged, receiveOwnChanges, blockListener);
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public PollListener(IElementWatcher watcher, IElementListener listener, int pollInterval, bool polling, bool pollNotifyUnchanged, bool receiveOwnChanges) {
			// This form matches the seven-argument constructor with blockListener set to false.
			Init(watcher, listener, pollInterval, polling, pollNotifyUnchanged, receiveOwnChanges, false);
		}

//--- METHODS -------------------------------------------------------

		private void Init() { }

//--- PROPERTIES ----------------------------------------------------

		public int ElementCount { get { return 0; } }

		public int PollInterval { set {} }

		public bool Polling { set {} }

		public bool PollNotifyUnchanged { set {} }

//--- METHODS -------------------------------------------------------

		public void AddElement(IDataElement element) {}

		public void RemoveElement(IDataElement element) {}

		private void Init(IElementWatcher watcher, IElementListener listener, int pollInterval, bool polling, bool pollNotifyUnchanged, bool receiveOwnChanges, bool blockListener){
		}

//--- EVENT HANDLERS ------------------------------------------------

		private void RT_Poll_Tick(Object sender, EventArgs e){
			return;
		}

//--- IDisposable METHODS -------------------------------------------

		[MethodImpl(MethodImplOptions.NoInlining)] protected virtual void Dispose(bool disposing){
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)] public void Dispose() {
		}

		/// <summary>
		/// This uses the same guard as the other types, with its own tag and expected hash. A
		/// mismatch loops on Halt forever, and a missing license throws through a
		/// TypeInitializationException.
		/// </summary>
		static PollListener(){
			IntegrityGuard.Initialize();
			if (IntegrityGuard.ComputeHash(Convert.ToBase64String(typeof(PollListener).Assembly.GetName().GetPublicKeyToken()), "oB4") != "+sZ6ZGD0CGZlcD5MbMGmvXCz/zXJ9Hz5Cn3GrC4sP/o="){while(true){IntegrityGuard.Halt();}}
			LicenseManager.Validate(typeof(PollListener));
		}
	}
}
