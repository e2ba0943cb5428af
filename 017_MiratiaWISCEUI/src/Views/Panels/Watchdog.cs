/*
 * The watchdog of a DSP core as the watchdog panel shows it: Searching while it polls the core
 * for time-outs, and Search to start polling again.
 */
using Miratia.WISCE.Common.ICore;

namespace Miratia.WISCE.UI.Views.Panels
{
    public class Watchdog
    {
        private readonly IWatchdog m_watchdog;

        public Watchdog(IWatchdog watchdog)
        {
            m_watchdog = watchdog;
        }

        public bool Searching
        {
            get { return m_watchdog.IsPolling(); }
        }

        public Miratia.WM_RESULT Search()
        {
            return m_watchdog.BeginPolling();
        }
    }
}
