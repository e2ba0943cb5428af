using System.Drawing;
using System.Windows.Forms;

namespace Miratia.WISCE.UI.Views.MeasuredResponse
{
    partial class SpeakerCalibration
    {
        private ResponseChart rawChart;
        private ChartLine leftRawLine, rightRawLine;
        private ChartPoints leftOutliers, rightOutliers;
        private ResultPanel Left, Right;
        private CheckBox limiterCheckBox;
        private Button reButton;
        private Miratia.WISCE.UI.Common.Meas.RICOCHET_rowPanel controlDAC;
        private MeasurementState m_measurementState;

        private void displayResult(ResultPanel panel, MeasurementState state, bool right = false)
        {
            panel.Display(state, right);
        }

        private void InitializeComponent()
        {
            rawChart = new ResponseChart { Bounds = new Rectangle(8, 8, 484, 250) };
            leftRawLine = rawChart.AddLine(Color.IndianRed);
            rightRawLine = rawChart.AddLine(Color.SeaGreen);
            leftOutliers = rawChart.AddPoints(Color.Red);
            rightOutliers = rawChart.AddPoints(Color.LimeGreen);
            Left = new ResultPanel { Bounds = new Rectangle(8, 264, 240, 20) };
            Right = new ResultPanel { Bounds = new Rectangle(252, 264, 240, 20) };
            limiterCheckBox = new CheckBox { Bounds = new Rectangle(8, 290, 120, 20), Text = "Limiter", Enabled = false };
            reButton = new Button { Bounds = new Rectangle(140, 290, 90, 23), Text = "Re-run" };
            reButton.Click += reButton_Click;
            m_measurementState = measurementResults;
            // the DAC settings come from the wizard's settings, and go back there when changed
            controlDAC = new Miratia.WISCE.UI.Common.Meas.RICOCHET_rowPanel { Bounds = new Rectangle(240, 288, 250, 28) };
            controlDAC.NBitsValue = (int)measurementResults.MeasurementWizard.SpeakerCalibrationControl.AttenuationBits.Value;
            controlDAC.IncrementValue = (int)measurementResults.MeasurementWizard.SpeakerCalibrationControl.AttenuationIncrement.Value;
            controlDAC.ValueChanged += OnSaveControlDACValue;
            Controls.AddRange(new Control[] { rawChart, Left, Right, limiterCheckBox, reButton, controlDAC });
            Load += (s, e) => StartCalibration();
            WizardNext += (s, e) => NextPage();
            WizardFinish += PageCompleteRequest;
            measurementResults.Updated += SpeakerCalibration_UpdatePanels;
            measurementResults.StageReported += UpdateResponse;
            measurementResults.Completed += SpeakerCalibration_IsComplete;
            Disposed += (s, e) => { measurementResults.Updated -= SpeakerCalibration_UpdatePanels; measurementResults.StageReported -= UpdateResponse; measurementResults.Completed -= SpeakerCalibration_IsComplete; };
        }
    }
}
