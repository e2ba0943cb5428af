using System;
using System.Windows.Forms;

namespace Miratia.Wisce.UI.Desktop
{
	// The designer half of SettingControl: name label on top, value box, vertical slider with the
	// maximum label above it and the minimum label below.
	public partial class SettingControl
	{
		private void InitializeComponent()
		{
			this.m_nameLabel = new Label();
			this.m_labelTextBox = new ValidatingTextBox();
			this.m_trackBar = new TrackBar();
			this.Panel_MaxLabel = new Panel();
			this.m_maxValueLabel = new Label();
			this.Panel_MinLabel = new Panel();
			this.m_minValueLabel = new Label();
			this.EnterValueLabel = new Label();
			this.SuspendLayout();
			this.m_nameLabel.Dock = DockStyle.Top;
			this.m_nameLabel.Height = 16;
			this.m_labelTextBox.Dock = DockStyle.Top;
			this.m_labelTextBox.Leave += new EventHandler(this.m_labelTextBox_Leave);
			this.EnterValueLabel.Dock = DockStyle.Top;
			this.EnterValueLabel.Height = 14;
			this.EnterValueLabel.Click += new EventHandler(this.EnterValueLabel_Click);
			this.m_maxValueLabel.Dock = DockStyle.Fill;
			this.Panel_MaxLabel.Controls.Add(this.m_maxValueLabel);
			this.Panel_MaxLabel.Dock = DockStyle.Top;
			this.Panel_MaxLabel.Height = 16;
			this.Panel_MaxLabel.MouseDown += new MouseEventHandler(this.Panel_MaxLabel_MouseDown);
			this.m_minValueLabel.Dock = DockStyle.Fill;
			this.Panel_MinLabel.Controls.Add(this.m_minValueLabel);
			this.Panel_MinLabel.Dock = DockStyle.Bottom;
			this.Panel_MinLabel.Height = 16;
			this.Panel_MinLabel.MouseDown += new MouseEventHandler(this.Panel_MinLabel_MouseDown);
			this.m_trackBar.Dock = DockStyle.Fill;
			this.m_trackBar.Orientation = Orientation.Vertical;
			this.m_trackBar.TickStyle = TickStyle.BottomRight;
			this.m_trackBar.TickFrequency = 10;
			this.m_trackBar.Scroll += new EventHandler(this.m_trackBar_Scroll);
			this.Controls.Add(this.m_trackBar);
			this.Controls.Add(this.Panel_MinLabel);
			this.Controls.Add(this.Panel_MaxLabel);
			this.Controls.Add(this.EnterValueLabel);
			this.Controls.Add(this.m_labelTextBox);
			this.Controls.Add(this.m_nameLabel);
			this.Size = new System.Drawing.Size(80, 200);
			this.Resize += new EventHandler(this.SettingControl_Resize);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Writes the value to the box without it being read back as typed text, and reports the change.
		/// </summary>
		private void ShowValueInTextBox(double value)
		{
			m_bIgnoreTextChange = true;
			m_labelTextBox.Text = value.ToString("F2", System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
			m_bIgnoreTextChange = false;
			if(ValueChanged != null)ValueChanged(this, EventArgs.Empty);
		}
	}
}
