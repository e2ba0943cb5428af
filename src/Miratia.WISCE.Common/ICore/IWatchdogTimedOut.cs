/*
 * Reports a watchdog time-out: the watchdog, its DSP core, and a warning flag.
 */
using Miratia.WISCE.Common.ICore;

namespace Miratia.WISCE.Common.ICore
{
	public interface IWatchdogTimedOut
	{
		IWatchdog Watchdog { get; }
		IDSPCore DSPCore { get; }
		bool IsWarning { get; }
	}
}
