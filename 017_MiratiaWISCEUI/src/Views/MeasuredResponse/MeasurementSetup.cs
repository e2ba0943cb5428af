using System;
using Wizard.UI;
using Miratia.WISCE.UI.Common.Meas;
using Miratia.WISCE.Common;
using System.Windows.Forms;

namespace Miratia.WISCE.UI.Views.MeasuredResponse
{
	/// <summary>
	/// Measurement Wizard Variables step
	/// </summary>
	public partial class MeasurementSetup : Wizard.UI.InternalWizardPage
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="state">For settings.</param>
		public MeasurementSetup(MeasurementState state)
		{
			InitializeComponent();

            m_comboTypes.VisibleItemCount = 12;

			lzMeasurementSetup.Text = Miratia.WISCE.UI.GetResource("ID_WIZRDLEFT_Page_Setup");
		}

        #region Implementation

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                RemoveHandler();

            base.Dispose(disposing);
        }

		private MeasurementState MeasurementState
		{
            get { return this.m_measurementState; }
			set { this.m_measurementState = value; }
		}

        #endregion

		#region EventHandlers

		private void OnCalibrationSignalChanged(object sender, EventArgs e)
		{
			m_comboTypes.Text = Miratia.WISCE.UI.GetResource("ID_MEASWIZ_SIGNAL_TYPE") + ": " + m_comboTypes.SelectedItem as string ?? string.Empty;
		}

		private void OnCalibrationSignalModified(object sender, EventArgs e)
		{
			if (WaveFile == null) return;

			WaveFile.SwitchTo((uint)m_comboTypes.SelectedIndex);
		}


		#endregion
    }
}
