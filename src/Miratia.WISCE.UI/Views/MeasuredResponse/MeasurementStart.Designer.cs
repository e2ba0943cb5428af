using System.Drawing;
using System.Windows.Forms;

namespace Miratia.WISCE.UI.Views.MeasuredResponse
{
    partial class MeasurementStart
    {
        private Label statusLabel;
        private MeasurementState m_measurementState;

        private void InitializeComponent()
        {
            m_measurementState = measurementResults;
            statusLabel = new Label { Bounds = new Rectangle(8, 8, 484, 40), Text = "Measuring..." };
            Controls.Add(statusLabel);
            finishButton.Enabled = false;
            WizardFinish += PageCompleteRequest;
            measurementResults.FilterCompleted += IsComplete;
            Disposed += (s, e) => measurementResults.FilterCompleted -= IsComplete;
        }
    }
}
