/*
 * The watchdog of a DSP core as the watchdog panel shows it: Searching while it polls the core
 * for time-outs, its time-out and warning values, and Search to restart it: the count starts
 * again, the watchdog is enabled and polled.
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

        public string Timeout
        {
            get { return m_watchdog.GetTimeoutValue(); }
        }

        public string Warning
        {
            get { return m_watchdog.HasWarning() ? m_watchdog.GetWarningValue() : string.Empty; }
        }

        public Miratia.WM_RESULT Search()
        {
            Miratia.WM_RESULT result = m_watchdog.Reset();
            if (result == Miratia.WM_RESULT.WMR_SUCCESS)
                result = m_watchdog.Enable();
            return result != Miratia.WM_RESULT.WMR_SUCCESS ? result : m_watchdog.BeginPolling();
        }
    }
}
