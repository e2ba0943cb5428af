/*
 * Displays the results of the measurement setup step from the shared MeasurementState. Raw
 * response, resonance and distortion lines are shown per channel, each with its outlier points.
 * UpdateData copies every series from the state into the charts and both result panels. The
 * completion handler moves to the UI thread first. If the measurement did not pass, it sets Stage
 * 5 and redraws, then clicks finish with a Yes result. Disposal restores the wizard description
 * and buttons.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using Miratia.Wisce.UI.Desktop;
using Wizard.UI;
using Miratia.WISCE.Common.Filters;

namespace Miratia.WISCE.UI.Views.MeasuredResponse
{
    public partial class MeasurementSetup : InternalWizardPage
    {
        MeasurementState measurementResults { get; set; }
        /// <summary>
        /// Holds reference to speaker being calibrated
        /// </summary>
        ISpeakerEndpoint speaker;

        #region Constructor
        public MeasurementSetup(MeasurementState state)
        {
            measurementResults = state;
            InitializeComponent();

            // Removing Next and Back leaves finishButton, clicked by the completion handler, as
            // the way this page ends.
            this.Controls.Remove(this.buttonNext);
            this.Controls.Remove(this.buttonBack);

            speaker = measurementResults.Speaker;
            
        }
        #endregion

        #region Public Members
        /// <summary>
        /// Shows rest for next page
        /// </summary>
        private void NextPage()
        {
            // Only the description text is updated here.
            AppEnvironment.SetWizardStateDescription("Measurement Start state");
        }
        #endregion
        #region Events
        /// <summary>
        /// Allows the page to complete
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PageCompleteRequest(object sender, CancelEventArgs e)
        {
            // The page never vetoes completion, because Cancel is always cleared.
            e.Cancel = false;
        }

        /// <summary>
        /// Updates panels on page
        /// </summary>
        /// <param name="e"></param>
        /// <param name="o"></param>
        private void UpdateData(object e, EventArgs o)
        {
            // UpdateData touches controls without checking InvokeRequired, so callers must already
            // be on the UI thread. The completion handler calls it only after its own Invoke
            // check.
            rightRawLine.NewPoints = measurementResults.Data.RightRawData;
            leftRawLine.NewPoints = measurementResults.Data.LeftRawData;

            leftRawOutliers.Points = measurementResults.Metric.LeftOutLiers;
            rightRawOutliers.Points = measurementResults.Metric.RightOutLiers;

            // Resonance and distortion series come from FrequencyResponse, while the raw series
            // and their outliers come from Data and Metric, so all three objects must be populated
            // before a redraw.
            leftResonanceLine.NewPoints = measurementResults.FrequencyResponse.LeftResonanceOut;
            rightResonanceLine.NewPoints = measurementResults.FrequencyResponse.RightResonanceOut;

            leftResonanceOutliers.Points = measurementResults.FrequencyResponse.LeftResonanceOutliers;
            rightResonanceOutliers.Points = measurementResults.FrequencyResponse.RightResonanceOutliers;

            leftDistortionLine.NewPoints = measurementResults.FrequencyResponse.LeftDistortion;
            rightDistortionLine.NewPoints = measurementResults.FrequencyResponse.RightDistortion;

            leftDistortionOutliers.Points = measurementResults.FrequencyResponse.LeftDistortionOutliers;
            rightDistortionOutliers.Points = measurementResults.FrequencyResponse.RightDistortionOutliers;

            // Both panels get the same state object; the trailing true is the only difference
            // between the two calls.
            displayResult(this.Left, this.measurementResults);
            displayResult(this.Right, this.measurementResults, true);

        }

        /// <summary>
        /// Completes the page, showing the failed stage first if the measurement did not pass
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MeasurementSetup_IsComplete(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                // Invoke runs the handler again on the UI thread and blocks the calling thread
                // until it finishes.
                Invoke(new EventHandler(MeasurementSetup_IsComplete), new object[] { sender, e });
            }
            else
            {
                if (measurementResults.Pass == false)
                {
                    // Stage is written before the redraw, so the charts are refreshed after the
                    // stage change.
                    measurementResults.Stage = 5;
                    // UpdateData ignores its arguments, so passing null EventArgs here is
                    // harmless.
                    UpdateData(this, null);
                }

                // The button is enabled before PerformClick because a disabled button raises no
                // Click; DialogResult is set first so the click reports Yes.
                finishButton.Enabled = true;
                finishButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
                finishButton.PerformClick();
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
                AppEnvironment.SetWizardStateDescription("Measurement Setup");
                AppEnvironment.ShowWizardButtons();
            }
            base.Dispose(disposing);
        }
        #endregion

    }
}
