using System;
using System.ComponentModel;
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.Licence;
using LicenseManager = System.ComponentModel.LicenseManager;

namespace Miratia.WISCE.Core
{
	/// <summary>
	/// A message to notify of a watchdog timeout.
	/// </summary>
	[LicenseProvider(typeof(LicenceProvider))]
    public class WatchdogTimedOut : IWatchdogTimedOut, IDisposable
    {
        /// <summary>
        /// The watchdog and device are shared references. The remarks on Dispose(bool) say they are
        /// not disposed here.
        /// </summary>
        private IWatchdog watchdog;
        private IDSPCore dspCore;
        /// <summary>
        /// True marks an early warning, false marks a real timeout. Subscribers must check it
        /// before acting.
        /// </summary>
        private bool isWarning;
        
        /// <summary>
        /// Create a new <see cref="WatchdogTimedOut" />
        /// </summary>
        /// <param Name="watchdog">the watchdog that generated the message</param>
        /// <param Name="core">the device that connected to the watchdog</param>
        /// <param Name="isWarning">True if this is a watchdog warning, False if this is an actual watchdog timeout</param>
        public WatchdogTimedOut(IWatchdog watchdog, IDSPCore core, bool isWarning)
        {
            this.watchdog = watchdog;
            this.dspCore = core;
            this.isWarning = isWarning;
        }

        /// <summary>
        /// Disposes the object.
        /// </summary>
        /// <param Name="disposing">True if managed resources should be disposed</param>
        /// <remarks>Managed references not disposed as all references are shared.</remarks>
        protected virtual void Dispose(bool disposing)
        {
         }

        /// <summary>
        /// Disposes the object.
        /// </summary>
        public void Dispose()
        {
            // Passes true to request managed clean-up. The shared watchdog and core are left
            // undisposed.
            this.Dispose(true);
        }

        /// <summary>
        /// Checks the references held by the message.
        /// </summary>
        private void CheckReferences()
        {
            // A null watchdog ends the check early, so DSPCore is checked only when a watchdog is
            // present.
            if (Watchdog == null)
            {
               return;
            }
            if (DSPCore == null)
            {
              return;
            }
        }

        static WatchdogTimedOut()
        {
            // Licence check on first use. A failure stops timeout messages from being built.
            LicenseManager.Validate(typeof(WatchdogTimedOut));
        }

	/// <summary>
	/// All timeout and warning messages share this single topic, and subscribers tell the two apart
	/// with IsWarning.
	/// </summary>
	public static string TopicName { get; } = "WatchdogTimedOut";

        // Properties
        /// <summary>
        /// Returns the watchdog that has timed out
        /// </summary>
        public virtual IWatchdog Watchdog { get { return watchdog; } }

        /// <summary>
        /// Returns the device that connected to the watchhdog
        /// </summary>
        public virtual IDSPCore DSPCore { get { return dspCore; } }

        /// <summary>
        /// Returns the status of the watch dog, True indicated the message is a watchdog warning, False indicated the message is an actual watchdog timeout.
        /// </summary>
        public virtual bool IsWarning { get { return isWarning; } }
    }
}
