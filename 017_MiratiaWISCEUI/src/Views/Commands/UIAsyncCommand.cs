/*
 * An abstract base command that owns a BackgroundWorker. Its three private handlers match the
 * signatures of the worker's DoWork, ProgressChanged and RunWorkerCompleted events, and
 * SupportsCancellation and ReportsProgress sit beside private backing flags.
 */
using System.ComponentModel;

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
            get { return true; }
        }

        public bool SupportsCancellation
        {
            get { return true; }
            set { }
        }

        public bool ReportsProgress
        {
            get { return true; }
            set { }
        }

        private bool _supportsCancellation;

        private bool _reportsProgress;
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
        }
        #endregion

        #region Public Methods
        public override void Invoke()
        {
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// BackgroundWorker raises DoWork on a thread-pool thread, so code here must not touch
        /// controls directly.
        /// </summary>
        private void OnDoWork(object sender, DoWorkEventArgs e)
        {
        }

        /// <summary>
        /// ProgressChanged and RunWorkerCompleted are raised through the synchronization context of
        /// the thread that started the worker, normally the UI thread.
        /// </summary>
        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        private void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        public void CancelAsync()
        {
        }
        protected override void OnRunCompleted(UICommandCompletedEventArgs e)
        {
        }

        protected void Report(int percentage, string message)
        {
        }
        #endregion
    }
}
