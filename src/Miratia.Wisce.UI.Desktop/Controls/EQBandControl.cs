using System;
using System.ComponentModel;
using System.Windows.Forms;
using Miratia.Wisce.Licensing;
using Miratia.Wisce.Exceptions;

namespace Miratia.Wisce.UI.Desktop.Controls
{
    /// <summary>
    /// Raised when any value of an EQ band changes.
    /// </summary>
    public delegate void EQBandValueChangedEventHandler(object sender, EventArgs e);

    /// <summary>
    /// EQBandControl class enables user to enter band information and see the
    /// result simultaneously in a rectangular fashion, or graphically through
    /// the FilterDisplayControl.
    /// </summary>
    [LicenseProvider(typeof(WisceLicenseProvider))]
	public partial class EQBandControl : UserControl
	{
        #region Events
        /// <summary>
        /// Centre frequency changed event.
        /// </summary>
        public event EventHandler FrequencyChanged;
        /// <summary>
        /// Bandwidth changed event.
        /// </summary>
        public event EventHandler BandwidthChanged;
        /// <summary>
        /// Absolute bandwidth changed event.
        /// </summary>
        public event EventHandler AbsoluteBandwidthChanged;
        /// <summary>
        /// Band gain changed event.
        /// </summary>
        public event EventHandler GainChanged;
        /// <summary>
        /// Band pass mode changed event.
        /// </summary>
        public event EventHandler BandPassModeChanged;
        /// <summary>
        /// Band enable changed event.
        /// </summary>
        public event EventHandler BandEnableChanged;
        /// <summary>
        /// Raised with each of the events above.
        /// </summary>
        public event EQBandValueChangedEventHandler ValueChanged;
        #endregion Events

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Inner control that holds the band-pass, enable and bandwidth state. The properties below
        /// pass through to it and store nothing of their own.
        /// </summary>
        private BandwidthControl bandwidth;
        private GainControl gainControl;
        private Label labelBandName;

        /// <summary>
        /// Constructor.
        /// </summary>
		public EQBandControl()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Constructor for a named band; a band without a licence is disabled. The starting values
        /// become the defaults the reset buttons restore.
        /// </summary>
		public EQBandControl(string bandName, bool licensed) : this()
		{
			BandName = bandName;
			Enabled = licensed;
			DefaultGain = Gain.ToString();
			DefaultCentreFrequency = Frequency.ToString();
			DefaultBandwidth = Bandwidth.ToString();
		}

        /// <summary>
        /// Default gain, centre frequency and bandwidth, as text.
        /// </summary>
		public string DefaultGain { get; set; }
		public string DefaultCentreFrequency { get; set; }
		public string DefaultBandwidth { get; set; }

        /// <summary>
        /// Maximum band gain.
        /// </summary>
        public int MaxGain
		{
			set
			{
				gainControl.MaxGain = value;
			}
		}

        /// <summary>
        /// Minimum band gain.
        /// </summary>
        public int MinGain
		{
			set
			{
				gainControl.MinGain = value;
			}
		}

        /// <summary>
        /// Tick frequency offset, in Hz.
        /// </summary>
        public double TickFrequencyOffset
		{
			set
			{
				gainControl.TickFrequencyOffset = value;
			}
		}

        /// <summary>
        /// Gain setting, in dB.
        /// </summary>
		public double Gain 
		{
			get { return gainControl.Gain; }
			set
			{
				gainControl.Gain = value;
			}
		}

        /// <summary>
        /// Band name.
        /// </summary>
        public string BandName
        {
            // The band name lives only in the label text, so it reads back exactly as displayed.
            get
            {
                return labelBandName.Text;
            }
            set
            {
                labelBandName.Text = value;
            }
        }

        /// <summary>
        /// Frequency, in Hz.
        /// </summary>
        public double Frequency
		{
			get { return bandwidth.Frequency; }
			set
			{
				bandwidth.Frequency = value;
			}
		}

        /// <summary>
        /// Bandwidth, in Hz.
        /// </summary>
		public double Bandwidth
		{
			get { return bandwidth.Bandwidth; }
			set
			{
				bandwidth.Bandwidth = value;
			}
		}

        /// <summary>
        /// Band Pass flag.
        /// </summary>
		public bool BandPass
		{
			// Passes through to the inner BandwidthControl, which derives the flag from its
			// frequency text.
			get
			{
                return bandwidth.BandPass;
			}
			set
			{
				bandwidth.BandPass = value;
			}
		}

        /// <summary>
        /// Band Enable flag.
        /// </summary>
		public bool BandEnable
		{
			// Passes through to the inner control, whose value comes from a check box that can be
			// hidden.
			get
			{
                return bandwidth.BandEnable;
			}
			set
			{
				bandwidth.BandEnable = value;
			}
		}
        /// <summary>
        /// Has Band Enable flag.
        /// </summary>
		public bool HasBandEnable
		{
			// Presence of the enable option is its visibility on the inner control.
			get
			{
				return bandwidth.HasBandEnable;
			}
			set
			{
				bandwidth.HasBandEnable = value;
			}
		}

        /// <summary>
        /// Has Band Pass flag.
        /// </summary>
		public bool HasBandPassMode
		{
			// Passes through to the inner control's frequency box double-arrow setting.
			get
			{
				return bandwidth.HasBandPassMode;
			}
			set
			{
				bandwidth.HasBandPassMode = value;
			}
		}

        /// <summary>
        /// Has bandwidth flag.
        /// </summary>
		public bool HasBandwidth
		{
            // Passes through to the visibility of the inner control's bandwidth box.
            get
            {
                return bandwidth.HasBandwidth;
            }
            set
            {
                bandwidth.HasBandwidth = value;
            }
		}

		private void bandwidth_FrequencyChanged(object sender, EventArgs e)
		{
			if (FrequencyChanged != null) FrequencyChanged(this, e);
			if (ValueChanged != null) ValueChanged(this, e);
		}
		private void bandwidth_BandwidthChanged(object sender, EventArgs e)
		{
			if (BandwidthChanged != null) BandwidthChanged(this, e);
			if (ValueChanged != null) ValueChanged(this, e);
		}
		private void bandwidth_AbsoluteBandwidthChanged(object sender, EventArgs e)
		{
			if (AbsoluteBandwidthChanged != null) AbsoluteBandwidthChanged(this, e);
			if (ValueChanged != null) ValueChanged(this, e);
		}
		private void bandwidth_BandPassModeChanged(object sender, EventArgs e)
		{
			if (BandPassModeChanged != null) BandPassModeChanged(this, e);
			if (ValueChanged != null) ValueChanged(this, e);
		}
        private void bandwidth_BandEnableChanged(object sender, EventArgs e)
		{
			if (BandEnableChanged != null) BandEnableChanged(this, e);
			if (ValueChanged != null) ValueChanged(this, e);
		}
        private void gainControl_GainChanged(object sender, EventArgs e)
		{
			if (GainChanged != null) GainChanged(this, e);
			if (ValueChanged != null) ValueChanged(this, e);
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit dispose, not on finalisation.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region VerifyLicense
        /// <summary>
        /// Throws FilterControlException whenever the licence utility returns true for this call.
        /// </summary>
        private void VerifyLicense()
        {
            if (VerifyLicenseUtilities.VerifyLicense(VerifyLicenseUtilities.MethodStart, 100))
            {
                throw new FilterControlException("Licensing exception.");
            }
        }
        /// <summary>
        /// Checks the licence once, before the first EQBandControl is created. If
        /// LicenseManager.Validate throws, the type becomes unusable for the rest of the process.
        /// </summary>
        static EQBandControl()
        {
            {
                {
                    LicenseManager.Validate(typeof(EQBandControl));
                }
            }
        }
        #endregion VerifyLicense

    }
}
