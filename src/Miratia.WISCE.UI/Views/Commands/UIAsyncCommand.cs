/*
 * An abstract base command that owns a BackgroundWorker. Its three private handlers match the
 * signatures of the worker's DoWork, ProgressChanged and RunWorkerCompleted events, and
 * SupportsCancellation and ReportsProgress sit beside private backing flags.
 */
using System.ComponentModel;

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Miratia.WISCE.Entities;
using Miratia.WISCE.Entities.Contracts;
using System.ComponentModel;

namespace Miratia.WISCE.UI.Views.Commands
{
    [LicenseProvider(typeof(Miratia.WISCE.Licence.LicenseProvider))]
    public abstract class UIAsyncCommand : UICommandBase, IAsyncOperation
    {
        #region Properties

        private BackgroundWorker _worker;

        protected bool CancelPending
        {
            get { return _worker != null && _worker.CancellationPending; }
        }

        public bool SupportsCancellation
        {
            get { return _supportsCancellation; }
            set { _supportsCancellation = value; }
        }

        public bool ReportsProgress
        {
            get { return _reportsProgress; }
            set { _reportsProgress = value; }
        }

        /// <summary>
        /// Progress of the running command, raised on the thread that invoked it.
        /// </summary>
        public event ProgressChangedEventHandler ExecutionUpdated;

        private bool _supportsCancellation;

        private bool _reportsProgress;

        private Dictionary<string, string> _dialogResults = new Dictionary<string, string>();
        #endregion

        #region Constructors

        static UIAsyncCommand()
        {
            // A failed check here also blocks every derived command, since constructing one first
            // initializes this base type.
            LicenseManager.Validate(typeof(UIAsyncCommand));
        }

        public UIAsyncCommand()
        {
            _supportsCancellation = true;
            _reportsProgress = true;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Runs Execute on a background worker; RunCompleted is raised when it ends.
        /// </summary>
        public override void Invoke()
        {
            this.Refresh();
            _worker = new BackgroundWorker();
            _worker.WorkerReportsProgress = _reportsProgress;
            _worker.WorkerSupportsCancellation = _supportsCancellation;
            _worker.DoWork += OnDoWork;
            _worker.ProgressChanged += OnProgressChanged;
            _worker.RunWorkerCompleted += OnRunWorkerCompleted;
            if (AppEntity.Default != null)
                AppEntity.Default.CurrentAsyncOperation = this;
            _worker.RunWorkerAsync();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// BackgroundWorker raises DoWork on a thread-pool thread, so code here must not touch
        /// controls directly.
        /// </summary>
        private void OnDoWork(object sender, DoWorkEventArgs e)
        {
            Execute();
            e.Cancel = CancelPending;
        }

        /// <summary>
        /// ProgressChanged and RunWorkerCompleted are raised through the synchronization context of
        /// the thread that started the worker, normally the UI thread.
        /// </summary>
        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (ExecutionUpdated != null)
                ExecutionUpdated(this, e);
        }

        private void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (AppEntity.Default != null && AppEntity.Default.CurrentAsyncOperation == this)
                AppEntity.Default.CurrentAsyncOperation = null;
            if (e.Error != null)
                Miratia.WISCE.Logging.Error(GetType().Name + ": " + e.Error.Message);
            OnRunCompleted(new UICommandCompletedEventArgs(e.Cancelled || Cancelled));
        }

        public void CancelAsync()
        {
            if (_worker != null && _worker.IsBusy && _supportsCancellation)
                _worker.CancelAsync();
        }
        protected override void OnRunCompleted(UICommandCompletedEventArgs e)
        {
            base.OnRunCompleted(e);
        }

        protected void Report(int percentage, string message)
        {
            if (_worker != null && _worker.WorkerReportsProgress)
                _worker.ReportProgress(percentage, message);
        }

        /// <summary>
        /// Shows an open-file ("OFD") or save-file ("SFD") dialog with the filter; the chosen name
        /// is then read as Dialog()["FileName"].
        /// </summary>
        protected DialogResult Dialog(string kind, string filter)
        {
            using (FileDialog dialog = kind == "SFD" ? (FileDialog)new SaveFileDialog() : new OpenFileDialog())
            {
                dialog.Filter = filter;
                DialogResult result = dialog.ShowDialog();
                _dialogResults["FileName"] = dialog.FileName;
                return result;
            }
        }

        protected Dictionary<string, string> Dialog()
        {
            return _dialogResults;
        }

        /// <summary>
        /// Asks the user whether to go on with the command.
        /// </summary>
        protected bool ConfirmContinue()
        {
            return MessageBox.Show(Text ?? GetType().Name, "Continue?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        protected void RaiseExecutionPosition(string message, int percentage)
        {
            Report(percentage, message);
        }

        protected void RaiseExecutionPosition(string message)
        {
            Report(0, message);
        }

        protected void RaiseExecutionPosition(int percentage, string message = null)
        {
            Report(percentage, message);
        }

        /// <summary>
        /// Passes the progress of a loader or nested command on as this command's own.
        /// </summary>
        protected void OnForwarding(object sender, ProgressChangedEventArgs e)
        {
            Report(e.ProgressPercentage, e.UserState as string);
        }

        /// <summary>
        /// The filters and signals loaded so far, shared by the commands.
        /// </summary>
        protected Miratia.WISCE.Filters.FilterSet State
        {
            get { return Miratia.WISCE.Filters.FilterSet.Default; }
        }

        /// <summary>
        /// Tells each system that the predicate accepts that the named part of it changed.
        /// </summary>
        protected void RaiseExecutionCompleted(string change, Func<SystemEntity, bool> predicate)
        {
            if (AppEntity.Default == null)
                return;
            foreach (SystemEntity system in AppEntity.Default.Systems)
                if (predicate(system))
                    system.RaisePropertyChanged(change);
        }
        #endregion
    }
}
