using System;
using System.Drawing;
using System.Windows.Forms;

namespace Miratia.WISCE.UI.Views.MeasuredResponse
{
    partial class MeasurementSetup
    {
        private ResponseChart rawChart, resonanceChart, distortionChart;
        private ChartLine leftRawLine, rightRawLine, leftResonanceLine, rightResonanceLine, leftDistortionLine, rightDistortionLine;
        private ChartPoints leftRawOutliers, rightRawOutliers, leftResonanceOutliers, rightResonanceOutliers, leftDistortionOutliers, rightDistortionOutliers;
        private ResultPanel Left, Right;
        private ComboBox m_comboTypes;
        private MeasurementState m_measurementState;

        private Miratia.WISCE.UI.Common.Meas.WaveFileExt WaveFile
        {
            get { return m_measurementState.CalibrationWaveFile; }
        }

        private void displayResult(ResultPanel panel, MeasurementState state, bool right = false)
        {
            panel.Display(state, right);
        }

        private void InitializeComponent()
        {
            rawChart = new ResponseChart { Bounds = new Rectangle(8, 8, 484, 90) };
            resonanceChart = new ResponseChart { Bounds = new Rectangle(8, 102, 484, 90) };
            distortionChart = new ResponseChart { Bounds = new Rectangle(8, 196, 484, 90) };
            leftRawLine = rawChart.AddLine(Color.IndianRed);
            rightRawLine = rawChart.AddLine(Color.SeaGreen);
            leftRawOutliers = rawChart.AddPoints(Color.Red);
            rightRawOutliers = rawChart.AddPoints(Color.LimeGreen);
            leftResonanceLine = resonanceChart.AddLine(Color.IndianRed);
            rightResonanceLine = resonanceChart.AddLine(Color.SeaGreen);
            leftResonanceOutliers = resonanceChart.AddPoints(Color.Red);
            rightResonanceOutliers = resonanceChart.AddPoints(Color.LimeGreen);
            leftDistortionLine = distortionChart.AddLine(Color.IndianRed);
            rightDistortionLine = distortionChart.AddLine(Color.SeaGreen);
            leftDistortionOutliers = distortionChart.AddPoints(Color.Red);
            rightDistortionOutliers = distortionChart.AddPoints(Color.LimeGreen);
            Left = new ResultPanel { Bounds = new Rectangle(8, 292, 240, 20) };
            Right = new ResultPanel { Bounds = new Rectangle(252, 292, 240, 20) };
            m_measurementState = measurementResults;
            // the signal types are those of a loaded calibration wave file
            m_comboTypes = new ComboBox { Bounds = new Rectangle(8, 330, 240, 21), Visible = WaveFile != null };
            m_comboTypes.SelectedIndexChanged += OnCalibrationSignalModified;
            m_comboTypes.SelectionChangeCommitted += OnCalibrationSignalChanged;
            Controls.AddRange(new Control[] { rawChart, resonanceChart, distortionChart, Left, Right, m_comboTypes });
            WizardNext += (s, e) => NextPage();
            WizardFinish += PageCompleteRequest;
            measurementResults.Updated += UpdateData;
            measurementResults.Completed += MeasurementSetup_IsComplete;
            Disposed += (s, e) => { measurementResults.Updated -= UpdateData; measurementResults.Completed -= MeasurementSetup_IsComplete; };
            // a page reached after a measurement shows its results
            UpdateData(this, EventArgs.Empty);
        }
    }
}
