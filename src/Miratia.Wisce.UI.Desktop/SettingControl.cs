/*
 * Shows one numeric setting as a vertical TrackBar with a text box, a name label and min/max
 * labels. The trackbar holds integer positions, and every value is position times Interval, with
 * Interval itself stored in TickFrequency at a resolution of 0.1. ScaleToValue and ValueToScale
 * convert between the two. Scrolls and label clicks move the trackbar and display its value, while
 * leaving the text box runs CheckText to clamp typed text and move the trackbar. Set Interval
 * before Maximum and Minimum, because they divide by it, and set Unit before them if their labels
 * should carry it.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Miratia.Wisce.UI.Desktop
{
	[LicenseProviderAttribute(typeof(Miratia.Wisce.Licensing.ComponentLicenseProvider))]
	public partial class SettingControl: UserControl
	{
		// Store current state of slider alighment. This allows
		// the layout to be changed from within the code.

		private bool m_bForceRefresh = false;
		/// <summary>
		/// Starts at Top, matching the DefaultValue on Alignment; the setter skips work when the
		/// new value equals this one unless m_bForceRefresh is set.
		/// </summary>
		private SliderAlignment m_eAlignment = SliderAlignment.Top;
		private bool m_bShowValueTextBox = true;
		private string m_sUnit = "";
		private string m_sValueString;
		private bool m_bRecursionTest = false;
		/// <summary>
		/// When true, CheckText does nothing.
		/// </summary>
		private bool m_bIgnoreTextChange = false;

		#region Designer Elements
		// Required designer variable
		private System.ComponentModel.IContainer components = null;

		private Miratia.Wisce.UI.Desktop.ValidatingTextBox m_labelTextBox;
		private System.Windows.Forms.TrackBar m_trackBar;
		private System.Windows.Forms.Label m_nameLabel;
		private System.Windows.Forms.Label m_minValueLabel;
		private System.Windows.Forms.Panel Panel_MinLabel;
		private System.Windows.Forms.Label m_maxValueLabel;
		private System.Windows.Forms.Label EnterValueLabel;
		private System.Windows.Forms.Panel Panel_MaxLabel;
		#endregion

		#region Public Events
		public event EventHandler ValueChanged;
		#endregion

		#region Construction
		static SettingControl()
		{
			LicenseManager.Validate(typeof(SettingControl));
		}

		public SettingControl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		#endregion

		#region Private Event Handlers
		private void m_trackBar_Scroll(object sender, EventArgs e)
		{
			ShowValueInTextBox(ScaleToValue(m_trackBar.Value));
		}

		private void SettingControl_Resize(object sender, EventArgs e)
		{
			// Repaints the whole control after every resize.
			Refresh();
		}

		private void m_labelTextBox_Leave(object sender, EventArgs e)
		{
			CheckText();
		}

		/// <summary>
		/// Clicking the minimum label moves the slider to the trackbar minimum, which ScaleToValue
		/// maps to Minimum.
		/// </summary>
		private void Panel_MinLabel_MouseDown(object sender, MouseEventArgs e)
		{
			m_trackBar.Value = m_trackBar.Minimum;

			ShowValueInTextBox(ScaleToValue(m_trackBar.Value));
		}

		private void Panel_MaxLabel_MouseDown(object sender, MouseEventArgs e)
		{
			// ValueToScale divides Maximum by Interval again, truncating, to get back a trackbar
			// position.
			m_trackBar.Value = ValueToScale(this.Maximum);

			ShowValueInTextBox(ScaleToValue(m_trackBar.Value));
		}

		private void EnterValueLabel_Click(object sender, EventArgs e)
		{
			// Clicking this label flips the layout between Top and Bottom.
			if(Alignment == SliderAlignment.Top)Alignment = SliderAlignment.Bottom;
			else Alignment = SliderAlignment.Top;
		}

		#endregion

		#region Properties
		public string SettingName
		{
			get
			{
				return m_nameLabel.Text;
			}
			set
			{
				m_nameLabel.Text = value;
			}
		}

		public string Unit
		{
			get
			{
				return m_sUnit;
			}
			set
			{
				m_sUnit = value;
				// Redisplays the current value so the new unit shows; the min and max labels keep
				// whatever unit was in force when they were set.
				ShowValueInTextBox(ScaleToValue(m_trackBar.Value));
			}
		}

		public double Value
		{
			get
			{
				return ScaleToValue(m_trackBar.Value);
			}
			set
			{
				// Written with the invariant culture, so the decimal separator here is always a
				// point.
				m_labelTextBox.Text = value.ToString("F2",System.Globalization.CultureInfo.InvariantCulture.NumberFormat);

				ShowValueInTextBox(ScaleToValue(m_trackBar.Value));

				m_sValueString = m_labelTextBox.Text;
			}
		}

		public double Maximum
		{
			get
			{
				// Example: trackbar maximum 20 with Interval 0.5 reads as 10.
				return (double)m_trackBar.Maximum * Interval;
			}
			set
			{
				// Truncates toward zero: with Interval 0.5, setting 10.3 gives position 20, so
				// Maximum then reads 10 while the label still shows 10.3.
				m_trackBar.Maximum = (int)(value / Interval);
				m_maxValueLabel.Text = value.ToString() + m_sUnit;
			}
		}

		public double Minimum
		{
			get
			{
				return (double)m_trackBar.Minimum * Interval;
			}
			set
			{
				m_trackBar.Minimum = (int)(value / Interval);
				m_minValueLabel.Text = value.ToString() + m_sUnit;
			}
		}

		public string MaximumLabel
		{
			get
			{
				return m_maxValueLabel.Text;
			}
			set
			{
				m_maxValueLabel.Text = value;
			}
		}

		public string GetMaximumLabelForDisplay()
		{
			return m_maxValueLabel.Text;
		}

		public string MinimumLabel
		{
			get
			{
				return m_minValueLabel.Text;
			}
			set
			{
				m_minValueLabel.Text = value;
			}
		}

		public string GetMinimumLabelForDisplay()
		{
			return m_minValueLabel.Text;
		}

		public bool ShowValueTextBox
		{
			get
			{
				return m_bShowValueTextBox;
			}
			set 
			{
				m_bShowValueTextBox = value;
				m_labelTextBox.Visible = m_bShowValueTextBox;
			}
		}

		private void CheckText()
		{
			if(!m_bIgnoreTextChange)
			{
				// Empty text leaves the trackbar where it is.
				if(m_labelTextBox.Text == "")return;

				double value = double.Parse(m_labelTextBox.Text,System.Globalization.CultureInfo.CurrentCulture.NumberFormat);

				// Clamping comes before the trackbar moves: with Minimum -10 and Maximum 10, typed
				// 12.3 shows as 10 and, at Interval 0.5, sets position 20.
				if (value > Maximum)value = Maximum;
				if(value < Minimum)value = Minimum;
				ShowValueInTextBox(value);
				m_trackBar.Value = ValueToScale(value);
			}
		}

		public ValidatingTextBox.ValueTypes DataType
		{
			get
			{
				return m_labelTextBox.DataType;
			}
			set
			{
				// Only Double2DP and Int are passed through; any other type falls back to
				// Double2DP.
				if(value == ValidatingTextBox.ValueTypes.Double2DP)
				{
					m_labelTextBox.DataType = ValidatingTextBox.ValueTypes.Double2DP;
				}
				else if(value == ValidatingTextBox.ValueTypes.Int)
				{
					m_labelTextBox.DataType = ValidatingTextBox.ValueTypes.Int;
				}
				else
				{
					m_labelTextBox.DataType = ValidatingTextBox.ValueTypes.Double2DP;
				}
			}
		}

		/// <summary>
		/// This maps a trackbar position to a value and truncates it to two decimals. For example,
		/// with Interval 0.5, position -13 gives -6.5. The cast to int truncates
		/// toward zero.
		/// </summary>
		private double ScaleToValue(int scale)
		{
			double value = (double)scale * Interval;
			value = ((int)(value * 100)) * 0.01;
			return value;
		}
		
		/// <summary>
		/// This is the inverse of ScaleToValue. It truncates, so a value between steps lands on the
		/// step nearer zero.
		/// </summary>
		private int ValueToScale(double value)
		{
			return (int)(value / Interval);
		}

		[DefaultValueAttribute(typeof(SettingControl.SliderAlignment), "1")]
		public SliderAlignment Alignment
		{
			get
			{
				return m_eAlignment;
			}
			set
			{
				// m_bForceRefresh lets ResetState re-apply a layout even when the alignment does
				// not change.
				if(m_eAlignment != value || m_bForceRefresh)
				{
					// Both layouts keep the trackbar vertical; they differ only in which edge the
					// trackbar and the text box dock to and which side the ticks are drawn on.
					if(value == SliderAlignment.Bottom)
					{
						// Change dock style
						m_trackBar.Dock = System.Windows.Forms.DockStyle.Top;
						m_labelTextBox.Dock = System.Windows.Forms.DockStyle.Bottom;

						// Change trackbar appearance
						m_trackBar.TickStyle = TickStyle.TopLeft;
						m_trackBar.Orientation = Orientation.Vertical;
					}
					else if(value == SliderAlignment.Top)
					{
						// Change dock style
						m_trackBar.Dock = System.Windows.Forms.DockStyle.Bottom;
						m_labelTextBox.Dock = System.Windows.Forms.DockStyle.Top;

						// Change trackbar appearance
						m_trackBar.TickStyle = TickStyle.BottomRight;
						m_trackBar.Orientation = Orientation.Vertical;
					}

					m_eAlignment = value;
					m_bForceRefresh = false;
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal bool ResetState
		{
			get
			{
				// Always true and hidden from designer serialization; only assigning true has an
				// effect.
				return true;
			}
			set
			{
				// Bottom goes first, then Top with the force flag set, so the Top layout is
				// applied from scratch whatever the current alignment, and the flag ends up
				// cleared.
				if(value == true)
				{
					m_bForceRefresh = false;
					this.Alignment = SliderAlignment.Bottom;
					m_bForceRefresh = true;
					this.Alignment = SliderAlignment.Top;
				}
			}
		}

		public double Interval
		{
			get
			{
				// Example: TickFrequency 5 gives Interval 0.5.
				return (double)m_trackBar.TickFrequency * 0.1;
			}
			set
			{
				// Truncates to tenths: 0.25 stores 2 and reads back as 0.2, and any value under
				// 0.1 stores 0.
				m_trackBar.TickFrequency = (int)(value * 10);
			}
		}
		#endregion

		#region Clean Up
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		/// <summary>
		/// Top is 1, which matches the DefaultValue "1" on Alignment and the field's starting
		/// value.
		/// </summary>
		public enum SliderAlignment
		{
			Bottom = 0,
			Top = 1
		}
	}
}
