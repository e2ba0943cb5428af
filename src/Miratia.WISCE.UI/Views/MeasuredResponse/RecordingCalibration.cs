/*
 * Wizard page for calibrating a recording microphone against a fixed reference frequency of 1000.
 * It keeps the MeasurementState handed in by the wizard and the microphone endpoint in use. Its
 * static constructor fixes the capture format shared by all instances: 16-bit samples in two
 * channels with byte offsets per frame, an 8192-point FFT length, and buffer sizes for capture and
 * display. The constructor stores the state before InitializeComponent builds the page's controls.
 * Start plays the reference tone through the state's speaker at the set level; each timer tick
 * records a buffer from the state's microphone and reads the tone's level; after AveragingCount
 * buffers the microphone volume that brings that level to the set sensitivity is applied.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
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

        private Button startButton, stopButton, resetButton;
        private NumericUpDown sensitivity, level, volume;
        private Label levelLabel;
        private ResponseChart waveChart;
        private ChartLine waveLine;
        private Timer timer;
        private double levelSum;
        private int levelCount;

        public RecordingCalibration(MeasurementState state)
        {
            State = state;
            InitializeComponent();
        }

        private void ConfigureGenerators()
        {
            State.Speaker.SourceLevel = (int)level.Value;
            State.Speaker.PlayTone(ReferenceFrequency);
        }

        private WM_RESULT ConnectMicrophone()
        {
            Microphone = State.Microphone;
            if (Microphone == null)
                return WM_RESULT.WMR_DEVICE_NOT_PRESENT;
            if (!Microphone.InitialiseMixer())
                return WM_RESULT.WMR_OPEN_FAILED;
            volume.Value = Math.Max(volume.Minimum, Math.Min(volume.Maximum, Microphone.GetMicrophoneVolume()));
            return WM_RESULT.WMR_SUCCESS;
        }

        private void OnBufferCaptured(AudioBuffer buffer)
        {
            waveLine.NewPoints = Enumerable.Range(0, DisplayBufferSize / ChannelCount).Select(i => new PointF(i, buffer.Samples[i * ChannelCount])).ToArray();
            OnBufferProcessed(buffer);
        }

        private void OnBufferProcessed(AudioBuffer buffer)
        {
            double db = (MeasurementState.DB(MeasurementState.Amplitude(buffer, LeftChannelOffset / BytesPerSample, ReferenceFrequency, State.Signal.Filter.Fs)) +
                MeasurementState.DB(MeasurementState.Amplitude(buffer, RightChannelOffset / BytesPerSample, ReferenceFrequency, State.Signal.Filter.Fs))) / 2;
            levelSum += db;
            levelLabel.Text = string.Format("{0:F1} dB FS at {1} Hz", db, ReferenceFrequency);
            if (++levelCount == AveragingCount)
                OnCalibrationComplete((int)Math.Round((double)volume.Value * Math.Pow(10, ((double)sensitivity.Value - levelSum / levelCount) / 20)));
        }

        private void OnCalibrationComplete(int value)
        {
            StopCalibration();
            ApplyCalibration(value);
        }

        private void OnCalibrationStopped()
        {
            startButton.Enabled = true;
            stopButton.Enabled = false;
        }

        /// <summary>
        /// Performs a measurement operation of the calibration microphone
        /// </summary>
        public void StartCalibration()
        {
            if (ConnectMicrophone() != WM_RESULT.WMR_SUCCESS)
                return;
            OnSettingsChanged(this, EventArgs.Empty);
            ConfigureGenerators();
            startButton.Enabled = false;
            stopButton.Enabled = true;
            timer.Start();
        }

        public void StopCalibration()
        {
            timer.Stop();
            if (State.Speaker != null)
                State.Speaker.CancelOut();
            OnCalibrationStopped();
        }

        private void ApplyCalibration(int value)
        {
            volume.Value = Math.Max(volume.Minimum, Math.Min(volume.Maximum, value));
        }

        private void RecordingCalibration_WizardNext(object sender, CancelEventArgs e)
        {
            StopCalibration();
        }

        private void OnStartClick(object sender, EventArgs e)
        {
            StartCalibration();
        }

        private void OnStopClick(object sender, EventArgs e)
        {
            StopCalibration();
        }

        private void OnSensitivityChanged(object sender, EventArgs e)
        {
            OnSettingsChanged(sender, e);
        }

        private void OnLevelChanged(object sender, EventArgs e)
        {
            if (timer.Enabled)
                ConfigureGenerators();
            OnSettingsChanged(sender, e);
        }

        private void OnMicrophoneChanged(object sender, EventArgs e)
        {
            if (Microphone != null)
                Microphone.UpdateMicrophoneVolume((int)volume.Value);
            OnSettingsChanged(sender, e);
        }

        /// <summary>
        /// Levels read before a setting changed don't count towards the calibration.
        /// </summary>
        private void OnSettingsChanged(object sender, EventArgs e)
        {
            levelSum = 0;
            levelCount = 0;
        }

        private void OnResetClick(object sender, EventArgs e)
        {
            OnSettingsChanged(sender, e);
            levelLabel.Text = string.Empty;
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            OnBufferCaptured(new AudioBuffer(Microphone.Capture(ChannelCount, FftLength, State.Signal.Filter.Fs), ChannelCount));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                StopCalibration();
                timer.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Func<string, int, Button> button = (text, x) => new Button { Text = text, Bounds = new Rectangle(x, 8, 75, 23) };
            Func<int, decimal, decimal, decimal, NumericUpDown> number = (y, min, max, value) => new NumericUpDown { Bounds = new Rectangle(180, y, 70, 20), Minimum = min, Maximum = max, Value = value };
            startButton = button("Start", 8);
            stopButton = button("Stop", 88);
            resetButton = button("Reset", 168);
            stopButton.Enabled = false;
            sensitivity = number(40, -60, 0, -20);
            level = number(64, -60, 0, -6);
            volume = number(88, 0, 100, 50);
            levelLabel = new Label { Bounds = new Rectangle(260, 40, 230, 20) };
            waveChart = new ResponseChart { Bounds = new Rectangle(8, 116, 484, 170) };
            waveLine = waveChart.AddLine(Color.SeaGreen);
            timer = new Timer { Interval = (int)(1000 * FftLength / State.Signal.Filter.Fs) };
            Controls.AddRange(new Control[] { startButton, stopButton, resetButton, sensitivity, level, volume, levelLabel, waveChart,
                new Label { Text = "Sensitivity (dB FS)", Bounds = new Rectangle(8, 42, 170, 20) },
                new Label { Text = "Reference level (dB FS)", Bounds = new Rectangle(8, 66, 170, 20) },
                new Label { Text = "Microphone volume (%)", Bounds = new Rectangle(8, 90, 170, 20) } });
            startButton.Click += OnStartClick;
            stopButton.Click += OnStopClick;
            resetButton.Click += OnResetClick;
            sensitivity.ValueChanged += OnSensitivityChanged;
            level.ValueChanged += OnLevelChanged;
            volume.ValueChanged += OnMicrophoneChanged;
            timer.Tick += OnTimerTick;
            WizardNext += RecordingCalibration_WizardNext;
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
