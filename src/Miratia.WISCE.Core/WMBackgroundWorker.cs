/*
 * Wraps BackgroundWorker so that its DoWork, ProgressChanged and RunWorkerCompleted events are
 * stored in a private EventHandlerList, with one key object per event. The constructor hooks the
 * base worker's own events with forwarders. Each forwarder looks up the stored handler and calls
 * it with this worker as sender. The static constructor validates a licence before the type can be
 * used, and Dispose releases the handler list.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using Miratia.WISCE;
using Miratia.WISCE.Licence;
using LicenseManager = System.ComponentModel.LicenseManager;

namespace Miratia.WISCE.Core
{
    /// <summary>
    /// This class can be used to run a background process and to provide information
    /// about tha background process as it runs
    /// </summary>
    [LicenseProviderAttribute(typeof(WMLicenseProvider))]
    public class WMBackgroundWorker : BackgroundWorker
    {
        #region Events

        /// <summary>
        /// These serve only as keys into eventHandlers; each event's handlers are combined under
        /// its own key, so only the object's identity matters.
        /// </summary>
        static readonly object EventDoWork = new object();
        static readonly object EventProgressChanged = new object();
        static readonly object EventRunWorkerCompleted = new object();

        #endregion

        #region Members

        /// <summary>
        /// Lets Dispose release eventHandlers once, even when Dispose is called more than once.
        /// </summary>
        private bool disposed = false;

        EventHandlerList eventHandlers = new EventHandlerList();

        #endregion

        #region Constructors

        static WMBackgroundWorker()
        {
            // Runs once, before the first instance or static use; if validation throws, the type
            // fails to initialise and no worker can be created.
            LicenseManager.Validate(typeof(WMBackgroundWorker));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WMBackgroundWorker()
        {
            Initialize();
        }

        /// <summary>
        /// The base worker's events are passed on to the handlers stored in this instance's list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Initialize()
        {
            // The forwarders pass this worker as sender in place of the base sender; GetHandler
            // gives null when nothing is subscribed, so the ?. skips the call.
            base.DoWork += (sender, e) => GetHandler<DoWorkEventHandler>(EventDoWork)?.Invoke(this, e);
            base.ProgressChanged += (sender, e) => GetHandler<ProgressChangedEventHandler>(EventProgressChanged)?.Invoke(this, e);
            base.RunWorkerCompleted += (sender, e) => GetHandler<RunWorkerCompletedEventHandler>(EventRunWorkerCompleted)?.Invoke(this, e);
        }

        #endregion

        #region Properties
        #endregion

        #region Events
        public event DoWorkEventHandler DoWork
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                // Handlers go into the list, not the base event; code subscribing through a
                // BackgroundWorker reference reaches the base event directly and is not stored
                // here.
                eventHandlers.AddHandler(EventDoWork, value);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                eventHandlers.RemoveHandler(EventDoWork, value);
            }
        }

        public event ProgressChangedEventHandler ProgressChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                eventHandlers.AddHandler(EventProgressChanged, value);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                eventHandlers.RemoveHandler(EventProgressChanged, value);
            }
        }

        public event RunWorkerCompletedEventHandler RunWorkerCompleted
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                eventHandlers.AddHandler(EventRunWorkerCompleted, value);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                eventHandlers.RemoveHandler(EventRunWorkerCompleted, value);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Starts the execution of a background operation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RunWorkerAsync(object argument)
        {
            base.RunWorkerAsync(argument);
        }

        /// <summary>
        /// Starts the execution of a background operation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RunWorkerAsync()
        {
            base.RunWorkerAsync();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private T GetHandler<T>(object key)
            where T : class
        {
            // EventHandlerList returns null for a key with no handlers, and the as cast also
            // yields null on a type mismatch.
            return eventHandlers[key] as T;
        }

        /// <summary>
        /// Dispose any unmanaged resources
        /// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Only the disposing path touches the managed list; disposed is set on both paths, so
            // a later call skips the list.
            if (!disposed && disposing)
                eventHandlers.Dispose();
            disposed = true;
            base.Dispose(disposing);
        }

        #endregion

    }
}
