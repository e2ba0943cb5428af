using System;
using System.Windows.Forms;

namespace Miratia.Wisce.UI.Desktop.Controls
{
	// The designer half of BandwidthControl: enable and band-pass boxes over the centre frequency,
	// bandwidth and absolute bandwidth boxes.
	public partial class BandwidthControl
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.radioButtonEnabled = new CheckBox();
			this.checkBoxBandPass = new CheckBox();
			this.textBoxFrequency = new ValidatingTextBox();
			this.textBoxBandwidth = new ValidatingTextBox();
			this.textBoxAbsoluteBandwidth = new ValidatingTextBox();
			this.SuspendLayout();
			this.radioButtonEnabled.Text = "Enabled";
			this.radioButtonEnabled.Dock = DockStyle.Top;
			this.radioButtonEnabled.CheckedChanged += new EventHandler(this.radioButtonEnabled_CheckedChanged);
			this.checkBoxBandPass.Text = "Band pass";
			this.checkBoxBandPass.Dock = DockStyle.Top;
			this.checkBoxBandPass.CheckedChanged += new EventHandler(this.checkBoxBandPass_CheckedChanged);
			// Frequencies and bandwidths in Hz, up to half of a 48 kHz sample rate.
			foreach (ValidatingTextBox box in new ValidatingTextBox[] { this.textBoxFrequency, this.textBoxBandwidth, this.textBoxAbsoluteBandwidth })
			{
				box.DataType = ValidatingTextBox.ValueTypes.Double2DP;
				box.Maximum = 24000;
			}
			this.textBoxFrequency.Dock = DockStyle.Top;
			this.textBoxFrequency.ValueChanged += new EventHandler(this.textBoxFrequency_PropertyChanged);
			this.textBoxBandwidth.Dock = DockStyle.Top;
			this.textBoxBandwidth.ValueChanged += new EventHandler(this.textBoxBandwidth_PropertyChanged);
			this.textBoxAbsoluteBandwidth.Dock = DockStyle.Top;
			this.Controls.Add(this.textBoxAbsoluteBandwidth);
			this.Controls.Add(this.textBoxBandwidth);
			this.Controls.Add(this.textBoxFrequency);
			this.Controls.Add(this.checkBoxBandPass);
			this.Controls.Add(this.radioButtonEnabled);
			this.Size = new System.Drawing.Size(80, 110);
			this.ResumeLayout(false);
		}
	}
}
