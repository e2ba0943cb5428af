/*
 * Presents the saved command history, held in a CommandHistory, as an entity. A flag controls
 * whether history is enabled. Events report changes to that flag and the clearing of the history.
 * SaveHistoryFile writes the history to a given path and reports the outcome as a WM_RESULT.
 */
using System;
using Miratia.WISCE.Core.TextFiles;
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.Common;
using Miratia.WISCE.Core;
using System.ComponentModel;

namespace Miratia.WISCE.Entities
{
    [LicenseProvider(typeof(Miratia.WISCE.Common.KeyedLicenceProvider))]
    public class HistoryEntity : Entity
    {
        private CommandHistory _history;
        /// <summary>
        /// Backing delegates for the two events, each with explicit add and remove accessors.
        /// </summary>
        private EventHandler _historyEnabledChanged;
        private EventHandler _historyCleared;

        static HistoryEntity()
        {
            LicenseManager.Validate(typeof(HistoryEntity));
        }

        #region Events
        public event EventHandler HistoryEnabledChanged
        {
            add
            {
            }
            remove
            {
            }
        }

        public event EventHandler HistoryCleared
        {
            add
            {
            }
            remove
            {
            }
        }
        #endregion

        public Boolean HistoryEnabled
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        /// <summary>
        /// Private, so it can be reached only from inside HistoryEntity.
        /// </summary>
        private void OnHistoryChanged()
        {
        }

        public void Clear()
        {
        }

        /// <summary>
        /// Reports the outcome as a WM_RESULT value instead of throwing, so callers must check the
        /// returned result.
        /// </summary>
        public WM_RESULT SaveHistoryFile(String filePath)
        {
            return default(WM_RESULT);
        }

        /// <summary>
        /// Like SystemPluginEntity.Dispose, this is not an IDisposable implementation, so it must
        /// be called explicitly.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
