/*
 * Collects shutdown callbacks in one process-wide stack and runs them when the app domain unloads
 * or the process exits. Register pushes handlers and OnShutdown, hooked to both events by the
 * private constructor, runs them, each under the same lock.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Threading;

namespace App.Shutdown
{
	internal class ShutdownHooks : Stack
	{
		/// <summary>
		/// Shared by Register and OnShutdown so a push and the shutdown walk never overlap.
		/// </summary>
		private static object syncRoot;

		internal static ShutdownHooks Instance;

		[SecuritySafeCritical]
		internal void Register(EventHandler handler)
		{
			bool lockTaken = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				RuntimeHelpers.PrepareConstrainedRegions();
				Monitor.Enter(syncRoot, ref lockTaken);
				// Prepares the handler ahead of time so it can be called from the constrained
				// shutdown path.
				RuntimeHelpers.PrepareDelegate(handler);
				Push(handler);
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(syncRoot);
				}
			}
		}

		[SecurityCritical]
		static ShutdownHooks()
		{
			syncRoot = new object();
			Instance = new ShutdownHooks();
		}

		[SecuritySafeCritical]
		private ShutdownHooks()
		{
			// One delegate serves both events, so either event runs every registered handler.
			EventHandler handler = new EventHandler(OnShutdown);
			AppDomain.CurrentDomain.DomainUnload += handler;
			AppDomain.CurrentDomain.ProcessExit += handler;
		}

		[PrePrepareMethod]
		[SecurityCritical]
		private void OnShutdown(object sender, EventArgs e)
		{
			bool lockTaken = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				RuntimeHelpers.PrepareConstrainedRegions();
				Monitor.Enter(syncRoot, ref lockTaken);
				// Stack enumeration starts at the top, so the last handler registered is invoked
				// first.
				IEnumerator enumerator = GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						((EventHandler)enumerator.Current).Invoke(sender, e);
					}
				}
				finally
				{
					IDisposable disposable = enumerator as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(syncRoot);
				}
			}
		}
	}
}
