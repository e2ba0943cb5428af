/*
 * Starts the measurement and closes once the speaker reports completion. Building the page invokes
 * the state's BeginSetup, so creating the page starts the step. IsComplete moves to the UI thread,
 * ignores any filter other than the state's speaker, and then clicks finish with a Yes result.
 * Completed commands are passed on to subscribers of MeasurementCompletedEvent.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using Miratia.Wisce.UI.Desktop;
using Wizard.UI;
using Miratia.WISCE.Common.Filters;
using Miratia.WISCE.Filters;

namespace Miratia.WISCE.UI.Views.MeasuredResponse
{
    public partial class MeasurementStart : InternalWizardPage
    {
        MeasurementState measurementResults { get; set; }

        public event EventHandler<UICommandCompletedEventArgs> MeasurementCompletedEvent;

        #region Constructor
        public MeasurementStart(MeasurementState state)
        {
            measurementResults = state;
            InitializeComponent();

            this.Controls.Remove(this.buttonNext);
            this.Controls.Remove(this.buttonBack);

            // Setup begins during construction, after InitializeComponent, so the controls exist
            // even if completion is reported before the constructor returns. A null BeginSetup
            // makes construction throw.
            measurementResults.BeginSetup.Invoke();
        }
        #endregion

        #region Events
        protected virtual void OnMeasurementCommandCompleted(object o, UICommandCompletedEventArgs e)
        {
            // Raising the event only when a handler is attached avoids calling a null delegate.
            if (MeasurementCompletedEvent != null)
            {
                MeasurementCompletedEvent(o, e);
            }
        }
        /// <summary>
        /// Allows the page to complete
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PageCompleteRequest(object sender, CancelEventArgs e)
        {
            e.Cancel = false;
        }

        /// <summary>
        /// Informs if measurement is complete
        /// </summary>
        /// <param name="e"></param>
        private void IsComplete(Filter e)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<Filter>(IsComplete), new object[] { e });
            }
            else
            {
                // Completion from any other filter is ignored, so the page stays open until the
                // speaker itself reports.
                if (e == measurementResults.Speaker)
                {
                    // Enabling comes before PerformClick, which does nothing on a disabled button.
                    finishButton.Enabled = true;
                    finishButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
                    finishButton.PerformClick();
                }
            }
        }

        /// <summary>
        /// Restores the wizard description and buttons
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                AppEnvironment.SetWizardStateDescription("Measurement Now Completing");
                AppEnvironment.ShowWizardButtons();
            }
            base.Dispose(disposing);
        }
        #endregion

    }
}
