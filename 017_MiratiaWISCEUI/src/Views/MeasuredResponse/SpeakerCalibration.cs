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
	/// Measurement Wizard Speaker Calibration Step
	/// </summary>
	public partial class SpeakerCalibration : Wizard.UI.InternalWizardPage
	{
		public SpeakerCalibration( MeasurementState state )
		{
			InitializeComponent();

			MeasurementState = state;

			lzSpeakerCalibration.Text = Miratia.WISCE.UI.GetResource( "ID_WIZRDLEFT_Page_Calibration" );

            controlDAC.IsMinimizedEx = true;

            //
            // LOAD PARAMETER FROM SETTINGS
			//

			controlDAC.NBitsValue = state.MeasurementWizard.SpeakerCalibrationControl.AttenuationBits.Value;
			controlDAC.IncrementValue = state.MeasurementWizard.SpeakerCalibrationControl.AttenuationIncrement.Value;
			controlDAC.IncrementTypeValue = RICOCHET_rowPanel.ValueEditType.Offset;
		}

        #region Implementation

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (m_measurementState.Speaker != null)
                {
                    int left = 0, right = 0;
                    m_measurementState.Speaker.GetAttenuation(out left, out right);
                    m_measurementState.Speaker.SetAttenuation(false, left, right);
                    m_measurementState.Speaker = null;
                }
                if (disposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                    this.components = null;
                }

                base.Dispose(disposing);
            }
            catch (Exception e)
            {
                Debug.Assert(false, e.Message);
            }
        }

		private MeasurementState MeasurementState
		{
            get { return this.m_measurementState; }
			set { this.m_measurementState = value; }
		}

        private ISpeakerEndpoint m_speaker;

        private ISpeakerEndpoint Speaker
        {
            get
            {
                if (this.m_speaker == null && this.Filter != null)
                {
                    this.m_speaker = this.Filter.Manager.Speaker;
                }

                return this.m_speaker;
            }
            set { this.m_speaker = value; }
        }

		#endregion

		#region Implementation

		public void StartCalibration()
		{
			if( MeasurementState == null ) return;
            if (Speaker != null)
            {
                Speaker.Enable(true);
            }
			WaveFileExt CalibrationWaveFile = MeasurementState.CalibrationWaveFile;
            if (CalibrationWaveFile == null) return;
			CalibrationWaveFile.PlayFilters = new Filters( MeasurementState.SpeakerFilters );

			CalibrationWaveFile.Play( MEASConstants.WaveFileIndexCalibration );
			SetSpeakerLevelsFromControl();
		}

		public void StopCalibration()
		{
			if( MeasurementState == null ) return;
			WaveFileExt CalibrationWaveFile = MeasurementState.CalibrationWaveFile;
			if(CalibrationWaveFile == null) return;

			CalibrationWaveFile.PlayFilters = null;

			CalibrationWaveFile.Stop();

            if (Speaker != null)
            {
                Speaker.Enable(false);
            }
		}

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
