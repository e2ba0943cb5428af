/*
 * Runs the calibration step of the speaker measurement and charts its progress. StartCalibration
 * configures the speaker from the shared MeasurementState and invokes its BeginMethod, once the
 * page shows and again on Re-run. Each
 * refresh copies raw data, outlier points and the Limiter setting from that state into the page's
 * controls, first moving onto the UI thread when needed. On completion, a failed measurement
 * forces Stage 7 and a redraw. Finish is then clicked in code with a Yes result, and disposal
 * restores the wizard's description and buttons.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Miratia.Wisce.UI.Desktop;
using Wizard.UI;
using Miratia.WISCE.Common.Filters;
using SourceGrid.Cells;
using SourceGrid.Cells.Editors;

namespace Miratia.WISCE.UI.Views.MeasuredResponse
{
    public partial class SpeakerCalibration : InternalWizardPage
    {
        /// <summary>
        /// State handed in by the constructor; every line, outlier set and pass flag shown here is
        /// read from it, and Stage is written back into it.
        /// </summary>
        MeasurementState measurementResults { get; set; }
        /// <summary>
        /// Holds reference to speaker being calibrated
        /// </summary>
        ISpeakerEndpoint speaker;

        #region Constants
        static readonly int _levelRange = 7;
        static readonly int _dbStep = 1;
        static readonly int _cycles = 2;
        static readonly int _averages = 1000;
        static readonly int numberOfGraphSteps = 15;
        static readonly int _calibrationStepTimeOut = 60000;

        #endregion Constants
        #region Constructor
        public SpeakerCalibration(MeasurementState state)
        {
            measurementResults = state;
            InitializeComponent();

            // With Next and Back taken off the page, finishButton is how this page is left, and
            // the completion handler clicks it in code.
            this.Controls.Remove(this.buttonNext);
            this.Controls.Remove(this.buttonBack);

            Speaker = measurementResults.Speaker;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Holds a reference to speaker being calibrate used to get access to run time settings
        /// </summary>
        ISpeakerEndpoint Speaker
        {
            get
            {
                return speaker;
            }
            set
            {
                speaker = value;
            }
        }
        #endregion
        #region Private Members
        private void UpdateSourceLevel()
        {
            // The speaker's level always comes from the signal filter's OutputSignalLevel setting,
            // so calling this again after that setting changes brings the speaker back in line.
            Speaker.SourceLevel = measurementResults.Signal.Filter.GetSetting(Outputs.OutputSignalLevel); 
        }
        /// <summary>
        /// Updates current measurement state
        /// </summary>
        private void UpdateCurrentTest()
        {

            // Stage parity picks which line is shaded: an even stage shades the right line, an odd
            // one the left; for example Stage 7 gives 7 % 2 == 1, so the left line is shaded.
            rightRawLine.ShowShadow = measurementResults.Stage % 2 == 0;
            // Deriving the left flag from the right keeps exactly one of the two lines shaded.
            leftRawLine.ShowShadow = !rightRawLine.ShowShadow;
        }
        #endregion
        #region Public Members
        /// <summary>
        /// Starts calibration
        /// </summary>
        public void StartCalibration()
        {
            // Cycles and averages are set before BeginMethod is invoked, so the measurement starts
            // with these values rather than whatever the speaker held before.
            Speaker.LevelCycles = _cycles;
            Speaker.LevelAverages = _averages;

            UpdateSourceLevel();

            leftRawLine.LineColor = Color.Pink;
            rightRawLine.LineColor = Color.PaleGreen;

            leftOutliers.Color = Color.IndianRed;
            rightOutliers.Color = Color.LimeGreen;

            measurementResults.ResetOutliers();

            // BeginMethod must be assigned on the state before calibration starts; a null delegate
            // makes Invoke throw NullReferenceException.
            measurementResults.BeginMethod.Invoke();
        }

        /// <summary>
        /// Stops Calibration
        /// </summary>
        public void StopCalibration()
        {
            // The constructor copies Speaker from the state, so this check only matters when the
            // state supplied no speaker.
            if (Speaker != null)
            {
                Speaker.CancelOut();
            }
        }

        /// <summary>
        /// Handles various response events from Speaker
        /// </summary>
        /// <param name="response"></param>
        private void UpdateResponse(int response)
        {
            // Stage is stored before UpdateCurrentTest runs, because the shading is computed from
            // it.
            measurementResults.Stage = response;
            UpdateCurrentTest();
            // The refresh ignores both of its arguments, so the values passed here only fill the
            // handler signature.
            SpeakerCalibration_UpdatePanels(speaker, EventArgs.Empty);
        }

        /// <summary>
        /// Shows rest for next page Measurement Setup
        /// </summary>
        private void NextPage()
        {
            // The source level is re-read from the filter before moving on, so the speaker carries
            // the current setting into the next step.
            UpdateSourceLevel();
            AppEnvironment.SetWizardStateDescription("Measurement Setup state");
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
            // Clearing Cancel unconditionally means this page never blocks its own completion.
            e.Cancel = false;
        }

        /// <summary>
        /// Updates panels on the page
        /// </summary>
        /// <param name="e"></param>
        /// <param name="o"></param>
        private void SpeakerCalibration_UpdatePanels(object e, EventArgs o)
        {
            // Updates can arrive off the UI thread; Invoke re-enters this handler synchronously on
            // the control's thread, and the caller waits until the charts are updated.
            if (InvokeRequired)
            {
                Invoke(new EventHandler(SpeakerCalibration_UpdatePanels), new object[] { e, o });
            }
            else
            {
                rightRawLine.NewPoints = measurementResults.Data.RightRawData;
                leftRawLine.NewPoints = measurementResults.Data.LeftRawData;

                leftOutliers.Points = measurementResults.Metric.LeftOutLiers;
                rightOutliers.Points = measurementResults.Metric.RightOutLiers;

                displayResult(this.Left, this.measurementResults);
                displayResult(this.Right, this.measurementResults, true);
                // The checkbox mirrors the filter's Limiter setting on every refresh, so it shows
                // the filter's state and not any earlier click.
                limiterCheckBox.Checked = measurementResults.Signal.Filter.GetSetting(Outputs.Limiter);
            }
        }

        /// <summary>
        /// Completes the page, showing the failed stage first if the measurement did not pass
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SpeakerCalibration_IsComplete(object sender, EventArgs e)
        {

            if (InvokeRequired)
            {
                Invoke(new EventHandler(SpeakerCalibration_IsComplete), new object[] { sender, e });
            }
            else
            {
                if (measurementResults.Pass == false)
                {
                    // Stage 7 is odd, so the left line becomes the shaded one before the panels
                    // are redrawn.
                    UpdateResponse(7);
                    SpeakerCalibration_UpdatePanels(speaker, EventArgs.Empty);
                }

                // PerformClick raises Click only on a button that can be selected, so the button
                // is enabled first.
                finishButton.Enabled = true;
                // Setting DialogResult before the click lets that click report Yes.
                finishButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
                finishButton.PerformClick();
            }
        }

        private void reButton_Click(object sender, EventArgs e)
        {
            StartCalibration();
        }
        
        /// <summary>
        /// Restores the wizard description and buttons
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Wizard state is restored only on an explicit Dispose, not from the finalizer path.
            if (disposing)
            {
                AppEnvironment.SetWizardStateDescription("Speaker Calibration");
                AppEnvironment.ShowWizardButtons();
            }
            base.Dispose(disposing);
        }
        #endregion
    }

}
