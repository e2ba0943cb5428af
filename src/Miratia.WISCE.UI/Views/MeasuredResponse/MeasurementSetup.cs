/*
 * Drives the signal-type combo box on the measurement setup page. One handler relabels the combo
 * with its selected item. The other switches the wave file to the selected index, but only when a
 * wave file exists. The MeasurementState property wraps the m_measurementState field.
 */
using System;
using Wizard.UI;
using Miratia.WISCE.UI.Common.Meas;
using Miratia.WISCE.Common;
using System.Windows.Forms;

namespace Miratia.WISCE.UI.Views.MeasuredResponse
{
	/// <summary>
	/// Measurement Wizard Variables step: the signal-type handlers (the constructor and Dispose
	/// are in MeasurementSetup.Results.cs)
	/// </summary>
	public partial class MeasurementSetup : Wizard.UI.InternalWizardPage
	{
        #region Implementation

		private MeasurementState MeasurementState
		{
            get { return this.m_measurementState; }
			set { this.m_measurementState = value; }
		}

        #endregion

		#region EventHandlers

		private void OnCalibrationSignalChanged(object sender, EventArgs e)
		{
			// The combo text becomes a "Signal type: " prefix followed by the selected item, and a
			// null selection adds nothing after the prefix.
			m_comboTypes.Text = "Signal type" + ": " + m_comboTypes.SelectedItem as string ?? string.Empty;
		}

		private void OnCalibrationSignalModified(object sender, EventArgs e)
		{
			// With no wave file loaded, a change of signal type does nothing.
			if (WaveFile == null) return;

			// The selected index is cast to uint and used as the position to switch to.
			WaveFile.SwitchTo((uint)m_comboTypes.SelectedIndex);
		}


		#endregion
    }
}
