/*
 * Wizard page for calibrating a recording microphone against a fixed reference frequency of 1000.
 * It keeps the MeasurementState handed in by the wizard and the microphone endpoint in use. Its
 * static constructor fixes the capture format shared by all instances: 16-bit samples in two
 * channels with byte offsets per frame, an 8192-point FFT length, and buffer sizes for capture and
 * display. The constructor stores the state before InitializeComponent builds the page's controls.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Wizard.UI;
using Miratia.WISCE.Common.Filters;
using Miratia.WISCE.Core;
using Miratia.WISCE.DTOs;
using Miratia.WISCE.Extensions;

namespace Miratia.WISCE.UI.Views.MeasuredResponse
{
	public class RecordingCalibration : InternalWizardPage
    {
        private static readonly int AveragingCount;

        private static readonly int BitsPerSample;

        private static readonly int BytesPerSample;

        private static readonly float ReferenceFrequency;

        private static readonly int CaptureLength;

        private static readonly int LeftChannelOffset;

        private static readonly int RightChannelOffset;

        private static readonly int ChannelCount;

        private static readonly int FftLength;

        private static readonly int CaptureBufferSize;

        private static readonly int DisplayBufferSize;

        private MeasurementState State { get; set; }

        private IMicrophoneEndpoint Microphone { get; set; }

        public RecordingCalibration(MeasurementState state)
        {
            State = state;
            InitializeComponent();
        }

        private void ConfigureGenerators()
        {
        }

        private WM_RESULT ConnectMicrophone()
        {
            return default(WM_RESULT);
        }

        private void OnBufferCaptured(AudioBuffer buffer)
        {
        }

        private void OnBufferProcessed(AudioBuffer buffer)
        {
        }

        private void OnCalibrationComplete(int value)
        {
        }

        private void OnCalibrationStopped()
        {
        }

        /// <summary>
        /// Performs a measurement operation of the calibration microphone
        /// </summary>
        public void StartCalibration()
        {
        }

        public void StopCalibration()
        {
        }

        private void ApplyCalibration(int value)
        {
        }

        private void RecordingCalibration_WizardNext(object sender, CancelEventArgs e)
        {
        }

        private void OnStartClick(object sender, EventArgs e)
        {
        }

        private void OnStopClick(object sender, EventArgs e)
        {
        }

        private void OnSensitivityChanged(object sender, EventArgs e)
        {
        }

        private void OnLevelChanged(object sender, EventArgs e)
        {
        }

        private void OnMicrophoneChanged(object sender, EventArgs e)
        {
        }

        private void OnSettingsChanged(object sender, EventArgs e)
        {
        }

        private void OnResetClick(object sender, EventArgs e)
        {
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
        }

        /// <summary>
        /// Static readonly fields can only be assigned here or in initializers. The order of these
        /// lines matters: BytesPerSample reads BitsPerSample and RightChannelOffset reads both
        /// LeftChannelOffset and BytesPerSample, so moving a derived line above its inputs would
        /// compute it from zeros.
        /// </summary>
        static RecordingCalibration()
        {
            AveragingCount = 7;
            BitsPerSample = 16;
            // Rounds bits up to whole bytes: (16 + 7) / 8 = 2 by integer division, and a 12-bit
            // setting would also give 2.
            BytesPerSample = (BitsPerSample + 7) / 8;
            ReferenceFrequency = 1000f;
            CaptureLength = 88200;
            LeftChannelOffset = 0;
            // Right sample's byte offset within one frame: 0 + 2 = 2, so with two channels of 2
            // bytes a frame spans 4 bytes, with left at byte 0 and right at byte 2.
            RightChannelOffset = LeftChannelOffset + BytesPerSample;
            ChannelCount = 2;
            // 8192 is half of CaptureBufferSize (16384) and twice DisplayBufferSize (4096).
            FftLength = 8192;
            CaptureBufferSize = 16384;
            DisplayBufferSize = 4096;
        }
    }
}
