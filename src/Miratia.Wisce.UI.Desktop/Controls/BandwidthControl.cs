using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Miratia.Wisce.Licensing;
using Miratia.Wisce.Exceptions;

namespace Miratia.Wisce.UI.Desktop.Controls
{
	/// <summary>
	/// BandwidthControl allows users to enter band information with
	/// arbitrary units and generates slider events.
	/// </summary>
    [LicenseProvider(typeof(WisceLicenseProvider))]
	public partial class BandwidthControl : UserControl
	{
        #region Events
        /// <summary>
        /// Frequency changed event.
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
        /// Band pass mode changed event.
        /// </summary>
        public event EventHandler BandPassModeChanged;
        /// <summary>
        /// Band enable changed event.
        /// </summary>
        public event EventHandler BandEnableChanged;
        #endregion Events

        /// <summary>
        /// Disposed together with this control in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ValidatingTextBox textBoxFrequency;
        private ValidatingTextBox textBoxBandwidth;
        private ValidatingTextBox textBoxAbsoluteBandwidth;
        private CheckBox checkBoxBandPass;
        private CheckBox radioButtonEnabled;

        /// <summary>
        /// Constructor.
        /// </summary>
		public BandwidthControl()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Frequency, in Hz.
        /// </summary>
		public double Frequency
		{
			get { return textBoxFrequency.Value; }
			set
			{
				textBoxFrequency.Value = value;
			}
		}

        /// <summary>
        /// Bandwidth, in Hz.
        /// </summary>
		public double Bandwidth
		{
			get { return textBoxBandwidth.Value; }
			set
			{
				textBoxBandwidth.Value = value;
			}
		}

        /// <summary>
        /// Band Pass flag.
        /// </summary>
		public bool BandPass
		{
			// Band-pass mode is read from the frequency box text: it is on when that text contains
			// the left-right arrow character U+2194. Text edits alone can change it, with no check
			// box involved.
			get
			{
                return textBoxFrequency.Text.Contains("\u2194");
			}
			set
			{
			}
		}

        /// <summary>
        /// Band Enable flag.
        /// </summary>
		public bool BandEnable
		{
			// Reads the check box even when HasBandEnable has hidden it, so a hidden control still
			// reports its last checked state.
			get
			{
                return radioButtonEnabled.Checked;
			}
			set
			{
				radioButtonEnabled.Checked = value;
			}
		}
        /// <summary>
        /// Has Band Enable flag.
        /// </summary>
		public bool HasBandEnable
		{
			// Presence of the enable option is its visibility, so hiding it and reporting it as
			// absent are the same thing.
			get
			{
				return this.radioButtonEnabled.Visible;
			}
			set
			{
				this.radioButtonEnabled.Visible = value;
			}
		}

        /// <summary>
        /// Has Band Pass flag.
        /// </summary>
		public bool HasBandPassMode
		{
			// Band-pass support depends on whether the frequency box can show the double arrow,
			// which is what BandPass looks for.
			get
			{
				return this.textBoxFrequency.HasDoubleArrow;
			}
			set
			{
				this.textBoxFrequency.HasDoubleArrow = value;
			}
		}

        /// <summary>
        /// Has Bandwidth flag.
        /// </summary>
		public bool HasBandwidth
		{
			// Hiding the bandwidth box is how this control reports that the band has no bandwidth.
			get
			{
				return this.textBoxBandwidth.Visible;
			}
			set
			{
				this.textBoxBandwidth.Visible = value;
			}
		}

		private void textBoxFrequency_PropertyChanged(object sender, EventArgs e)
		{
			if (FrequencyChanged != null) FrequencyChanged(this, e);
		}
		private void textBoxBandwidth_PropertyChanged(object sender, EventArgs e)
		{
			if (BandwidthChanged != null) BandwidthChanged(this, e);
		}

		private void checkBoxBandPass_CheckedChanged(object sender, EventArgs e)
		{
			if (BandPassModeChanged != null) BandPassModeChanged(this, e);
		}
		private void radioButtonEnabled_CheckedChanged(object sender, EventArgs e)
		{
			if (BandEnableChanged != null) BandEnableChanged(this, e);
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region VerifyLicense
        private void VerifyLicense()
        {
            if (VerifyLicenseUtilities.VerifyLicense(VerifyLicenseUtilities.MethodStart, 100))
            {
                throw new FilterControlException("Licensing exception.");
            }
        }
        /// <summary>
        /// Checks the licence once, before the first BandwidthControl is created. A failure stops
        /// the type from loading at all.
        /// </summary>
        static BandwidthControl()
        {
            {
                {
                    LicenseManager.Validate(typeof(BandwidthControl));
                }
            }
        }
        #endregion VerifyLicense

    }
}
