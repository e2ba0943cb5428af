using System;
using System.Linq;
using System.Threading;
using Miratia.WISCE.Common;
using Miratia.WISCE.Common.ICore;

namespace Miratia.WISCE.Core
{
    /// <summary>
    /// The watchdog of a DSP core. Its fields are the core's, named with the core's prefix:
    /// DSPn_WDT_ENA (on or off), DSPn_WDT_RESET (restarts the count), DSPn_WDT_TIMEOUT and
    /// DSPn_WDT_WARNING (the counts of the time-out and of its warning) and DSPn_WDT_STS (set once
    /// the watchdog timed out). Polling reads the status and publishes a WatchdogTimedOut message
    /// when it is set.
    /// </summary>
    public class DSPWatchdog : IWatchdog, IDisposable
    {
        private readonly DSPCore m_core;
        private Timer m_pollTimer;
        private int m_pollingInterval = 500;

        private DSPWatchdog(DSPCore core)
        {
            m_core = core;
        }

        /// <summary>
        /// The core's watchdog, or null when the device has no enable field for it.
        /// </summary>
        public static DSPWatchdog Create(DSPCore core)
        {
            DSPWatchdog watchdog = new DSPWatchdog(core);
            return watchdog.Field("ENA") == null ? null : watchdog;
        }

        private DataElement Field(string suffix)
        {
            return m_core.ParentRegion.GetElement(m_core.Definition.GetFieldName("WDT_" + suffix));
        }

        private WM_RESULT Write(string suffix, ulong value)
        {
            DataElement field = Field(suffix);
            if (field == null)
                return WM_RESULT.WMR_UNSUPPORTED;
            field.SetValue(this, value);
            field.Write(this);
            return field.Status;
        }

        private bool IsSet(string suffix)
        {
            DataElement field = Field(suffix);
            return field != null && field.Read(this) != 0;
        }

        private string GetValue(string suffix)
        {
            DataElement field = Field(suffix);
            return field == null ? null : field.GetFormattedValue(field.Read(this));
        }

        private string[] GetValues(string suffix)
        {
            DataElement field = Field(suffix);
            return field == null || field.Definition.ValueMap == null ? new string[0] : field.Definition.ValueMap.ToValues().Select(v => v.Label).ToArray();
        }

        /// <summary>
        /// Writes a value given by its label or as a number.
        /// </summary>
        private WM_RESULT SetValue(string suffix, string value)
        {
            DataElement field = Field(suffix);
            if (field == null)
                return WM_RESULT.WMR_UNSUPPORTED;
            DataElementValue labelled = field.Definition.ValueMap == null ? null : field.Definition.ValueMap.ToValues().FirstOrDefault(v => v.Label == value);
            ulong number = 0;
            if (labelled == null && !ulong.TryParse(value, out number))
                return WM_RESULT.WMR_INVALID_PARAMETER;
            return Write(suffix, labelled != null ? labelled.Value : number);
        }

        public WM_RESULT Enable() { return Write("ENA", 1); }
        public WM_RESULT Disable() { return Write("ENA", 0); }
        public WM_RESULT Reset() { return Write("RESET", 1); }
        public bool IsEnabled() { return IsSet("ENA"); }
        public bool IsTimedOut() { return IsSet("STS"); }

        public string GetTimeoutValue() { return GetValue("TIMEOUT"); }
        public string[] GetTimeoutValues() { return GetValues("TIMEOUT"); }
        public WM_RESULT SetTimeoutValue(string value) { return SetValue("TIMEOUT", value); }

        public bool HasWarning() { return Field("WARNING") != null; }
        public string GetWarningValue() { return GetValue("WARNING"); }
        public string[] GetWarningValues() { return GetValues("WARNING"); }
        public WM_RESULT SetWarningValue(string value) { return SetValue("WARNING", value); }

        public WM_RESULT BeginPolling()
        {
            if (m_pollTimer == null)
                m_pollTimer = new Timer(Poll, null, 0, m_pollingInterval);
            return WM_RESULT.WMR_SUCCESS;
        }

        public WM_RESULT EndPolling()
        {
            if (m_pollTimer != null)
                m_pollTimer.Dispose();
            m_pollTimer = null;
            return WM_RESULT.WMR_SUCCESS;
        }

        public bool IsPolling() { return m_pollTimer != null; }
        public int GetPollingInterval() { return m_pollingInterval; }

        public void SetPollingInterval(int interval)
        {
            m_pollingInterval = interval;
            if (m_pollTimer != null)
                m_pollTimer.Change(0, interval);
        }

        /// <summary>
        /// A time-out ends the polling and is published once.
        /// </summary>
        private void Poll(object state)
        {
            if (!IsTimedOut())
                return;
            EndPolling();
            WISCECore.Data.Notifications.SendMessage(WatchdogTimedOut.TopicName, new WatchdogTimedOut(this, m_core, false));
        }

        public void Dispose()
        {
            EndPolling();
        }
    }
}
