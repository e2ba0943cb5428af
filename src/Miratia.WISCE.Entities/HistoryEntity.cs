/*
 * Presents the saved command history, held in a CommandHistory, as an entity. A flag controls
 * whether history is enabled. Events report changes to that flag and the clearing of the history;
 * a change of its entries is raised as a change of Entries.
 * SaveHistoryFile writes the history to a given path and reports the outcome as a WM_RESULT.
 */
using System;
using System.Linq;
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

        public HistoryEntity(CommandHistory history)
            : base(null)
        {
            _history = history;
            // The history records a change first, then this entity tells of it.
            _history.OnMessage += delegate { OnHistoryChanged(); };
        }

        #region Events
        public event EventHandler HistoryEnabledChanged
        {
            add
            {
                _historyEnabledChanged += value;
            }
            remove
            {
                _historyEnabledChanged -= value;
            }
        }

        public event EventHandler HistoryCleared
        {
            add
            {
                _historyCleared += value;
            }
            remove
            {
                _historyCleared -= value;
            }
        }
        #endregion

        public Boolean HistoryEnabled
        {
            get
            {
                return _history.IsEnabled();
            }
            set
            {
                if (value != HistoryEnabled)
                {
                    if (value)
                        _history.Enable();
                    else
                        _history.Disable();

                    if (_historyEnabledChanged != null)
                        _historyEnabledChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Private, so it can be reached only from inside HistoryEntity.
        /// </summary>
        private void OnHistoryChanged()
        {
            OnPropertyChanged("Entries");
        }

        /// <summary>
        /// The recorded commands, oldest first.
        /// </summary>
        public RegisterCmd[] Entries
        {
            get { return Enumerable.Range(0, _history.Count).Select(_history.GetEntry).ToArray(); }
        }

        public void Clear()
        {
            _history.Clear();

            if (_historyCleared != null)
                _historyCleared(this, EventArgs.Empty);
        }

        /// <summary>
        /// Reports the outcome as a WM_RESULT value instead of throwing, so callers must check the
        /// returned result.
        /// </summary>
        public WM_RESULT SaveHistoryFile(String filePath)
        {
            return _history.SaveHistoryFile(filePath);
        }

        /// <summary>
        /// Like SystemPluginEntity.Dispose, this is not an IDisposable implementation, so it must
        /// be called explicitly.
        /// </summary>
        public void Dispose()
        {
            _history.Dispose();
        }
    }
}
