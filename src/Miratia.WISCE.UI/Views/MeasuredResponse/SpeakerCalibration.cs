using System;
using System.Diagnostics;
using System.ComponentModel.Design;

using Wizard.UI;

using Miratia.WISCE.Common;
using Miratia.WISCE.Common.Filters;
using Miratia.WISCE.UI.Common.Meas;
using System.Windows.Forms;

namespace Miratia.WISCE.UI.Views.MeasuredResponse
{
	/// <summary>
	/// Measurement Wizard Speaker Calibration Step: clearing the DAC attenuation, saving the DAC
	/// settings, and the calibration constants (the constructor, the speaker, the calibration and
	/// Dispose are in SpeakerCalibration.Calibration.cs)
	/// </summary>
	public partial class SpeakerCalibration : Wizard.UI.InternalWizardPage
	{
        #region Implementation

		private MeasurementState MeasurementState
		{
            get { return this.m_measurementState; }
			set { this.m_measurementState = value; }
		}

		#endregion

		#region Implementation

        private void ClearAblDAC(int position)
        {
            if (Speaker == null)
            {
                return;
            }
            Speaker.ClearAttenuationAbl(position, position == 0 ? true : false);
        }

        #endregion

        #region Auto Calibration

        internal const int DEFAULT_ATTENUATION_BITS = 7;
        internal const int DEFAULT_ATTENUATION_INCREMENT = 1;
        internal const int CALIBRATION_CHANNEL_COUNT = 2;
        internal const int AUTO_CALIBRATE_LOGGING_INTERVAL = 1000;
        internal const int MAX_CALIBRATION_ATTEMPTS = 15; // Maximum number of variations / iterations of a calibration
        internal const int MAX_CALIBRATION_TIME = 60000;  // Maximum time in ms the calibration can use

		#endregion

		# region EventHandlers

		private void OnSaveControlDACValue(object sender, EventArgs e)
		{
			MeasurementState.MeasurementWizard.SpeakerCalibrationControl.AttenuationBits.Value = (uint)controlDAC.NBitsValue;
			MeasurementState.MeasurementWizard.SpeakerCalibrationControl.AttenuationIncrement.Value = (uint)controlDAC.IncrementValue;
		}

		#endregion
    }
}
