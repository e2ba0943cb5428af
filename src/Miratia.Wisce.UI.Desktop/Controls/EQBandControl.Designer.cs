using System;
using System.Windows.Forms;

namespace Miratia.Wisce.UI.Desktop.Controls
{
	// The designer half of EQBandControl: the band name over its gain slider and bandwidth boxes.
	public partial class EQBandControl
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.labelBandName = new Label();
			this.gainControl = new GainControl();
			this.bandwidth = new BandwidthControl();
			this.SuspendLayout();
			this.labelBandName.Dock = DockStyle.Top;
			this.labelBandName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.gainControl.Dock = DockStyle.Fill;
			this.gainControl.GainChanged += new EventHandler(this.gainControl_GainChanged);
			this.bandwidth.Dock = DockStyle.Bottom;
			this.bandwidth.FrequencyChanged += new EventHandler(this.bandwidth_FrequencyChanged);
			this.bandwidth.BandwidthChanged += new EventHandler(this.bandwidth_BandwidthChanged);
			this.bandwidth.AbsoluteBandwidthChanged += new EventHandler(this.bandwidth_AbsoluteBandwidthChanged);
			this.bandwidth.BandPassModeChanged += new EventHandler(this.bandwidth_BandPassModeChanged);
			this.bandwidth.BandEnableChanged += new EventHandler(this.bandwidth_BandEnableChanged);
			this.Controls.Add(this.gainControl);
			this.Controls.Add(this.bandwidth);
			this.Controls.Add(this.labelBandName);
			this.Size = new System.Drawing.Size(80, 260);
			this.ResumeLayout(false);
		}
	}
}
