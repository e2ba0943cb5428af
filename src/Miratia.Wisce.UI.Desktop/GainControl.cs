/*
 * Combines a text box and a DoubleTrackbar into one gain editor whose value lives in m_dGain. The
 * gain can be set three ways: through the Gain property, by scrolling the trackbar, or by
 * committing text with Enter or by leaving the box. Committed text goes through FormatTextInput,
 * which formats it, clamps it to the min/max fields and pushes it through the trackbar into Gain.
 * While the user types, TextChanged keeps m_sOldGainTextBoxText as the last acceptable text and
 * rolls back to it when an edit does not parse. GainChanged fires only when the stored gain
 * actually changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Miratia.Wisce.UI.Desktop
{
	[LicenseProviderAttribute(typeof(Miratia.Wisce.Licensing.ComponentLicenseProvider))]
	public class GainControl: UserControl
	{
		/// <summary>
		/// Clamp limits for key stepping and committed text; the MaxGain and MinGain setters also
		/// pass them to the trackbar.
		/// </summary>
		double m_dMaxGain = 60;
		double m_dMinGain = -60;

		double m_dGain = 0;

		/// <summary>
		/// Last text accepted while typing or written by Gain; an edit that does not parse reverts
		/// to it.
		/// </summary>
		string m_sOldGainTextBoxText;

		// Required designer variable
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.TextBox m_gainTextBox;
		private Miratia.Wisce.UI.Desktop.DoubleTrackbar m_gainTrackbar;

		internal event EventHandler GainChanged;

		#region Construction and Destruction
		static GainControl()
		{
			// Runs once per type before first use; Validate throws when the license provider does
			// not grant a license.
			LicenseManager.Validate(typeof(GainControl));
		}

		public GainControl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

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

		#region Public Functions
		public double MaxGain
		{
			set
			{
				m_dMaxGain = value;
				m_gainTrackbar.MaxValue = m_dMaxGain;
			}
		}

		public double MinGain
		{
			set
			{
				m_dMinGain = value;
				m_gainTrackbar.MinValue = m_dMinGain;
			}
		}

		public double TickFrequencyOffset
		{
			set
			{
				m_gainTrackbar.TickFrequencyOffset = value;
			}
		}

		public double Gain
		{
			get
			{
				return m_dGain;
			}
			set
			{
				// The text is written before the change check, so assigning the same gain still
				// reformats the box, for example "5" becomes "5.00".
				m_gainTextBox.Text = string.Format("{0:F2}",value);

				m_sOldGainTextBoxText = m_gainTextBox.Text;

				// Raising only on a real change keeps repeated writes from the trackbar or the
				// text box from firing duplicate events.
				if(m_dGain != value)
				{
					m_dGain = value;

					this.OnGainChanged(EventArgs.Empty);
				}
			}
		}
		#endregion

		#region Event handlers
		/// <summary>
		/// Text that is no number in the making goes back to the last accepted text; Enter in the
		/// multiline box applies the typed gain.
		/// </summary>
		private void m_gainTextBox_TextChanged(object sender, EventArgs e)
		{
			double typed;
			// Multiline lets Enter insert a line break, which is how a commit is detected.
			// Stripping it reassigns Text, which re-enters this handler without the break before
			// FormatTextInput runs.
			if(m_gainTextBox.Text.IndexOf('\n') >= 0)
			{
				m_gainTextBox.Text = m_gainTextBox.Text.Replace("\r","").Replace("\n","");
				FormatTextInput();
			}
			else if(m_gainTextBox.Text == "" || m_gainTextBox.Text == "-" || double.TryParse(m_gainTextBox.Text, out typed))
			{
				// Empty text and a lone minus are kept as input in progress; any other text must
				// parse in the current culture.
				m_sOldGainTextBoxText = m_gainTextBox.Text;
			}
			else
			{
				m_gainTextBox.Text = m_sOldGainTextBoxText;
			}
		}

		private void m_gainTextBox_KeyUp(object sender, KeyEventArgs e)
		{
			//Trap Up and Down keys, allowing value to be changed using keyboard
			if(e.KeyCode == Keys.Up)
			{
				if(m_gainTextBox.Text != "")
				{
					// Steps 0.01 per key press and is ignored while the box is empty; gain 59.995
					// with max 60 goes to 60, not 60.005.
					this.Gain = Math.Min(m_dGain + 0.01, m_dMaxGain);
				}
			}
				
			if(e.KeyCode == Keys.Down)
			{
				if(m_gainTextBox.Text != "")
				{
					this.Gain = Math.Max(m_dGain - 0.01, m_dMinGain);
				}
			}
		}

		private void m_gainTextBox_Leave(object sender, EventArgs e)
		{
			FormatTextInput();
		}

		protected virtual void OnGainChanged(EventArgs e)
		{
			if(GainChanged != null)GainChanged(this,e);
		}
		
		private void m_gainTrackbar_Scroll(object sender, EventArgs e)
		{
			this.Gain = m_gainTrackbar.Value;
		}
		#endregion

		#region Private Functions
		private void ParseTextInput(string text)
		{
			// Gain is read back from the trackbar rather than from the text, so whatever value the
			// trackbar holds becomes the gain.
			m_gainTrackbar.Value = double.Parse(text);

			this.Gain = m_gainTrackbar.Value;
		}

		private void FormatTextInput()
		{
			// An empty box or a lone minus commits as zero.
			if(m_gainTextBox.Text == "" || m_gainTextBox.Text == "-")
			{
				ParseTextInput("0");
			}
			else
			{
				m_gainTextBox.Text = string.Format("{0:F2}",double.Parse(m_gainTextBox.Text));

				// Clamping happens after formatting: typed "75" with max 60 becomes "75.00", then
				// "60", and the Gain setter then writes "60.00".
				if(double.Parse(m_gainTextBox.Text) > m_dMaxGain)m_gainTextBox.Text = m_dMaxGain.ToString();
				if(double.Parse(m_gainTextBox.Text) < m_dMinGain)m_gainTextBox.Text = m_dMinGain.ToString();

				ParseTextInput(m_gainTextBox.Text);
			}
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_gainTextBox = new System.Windows.Forms.TextBox();
			this.m_gainTrackbar = new Miratia.Wisce.UI.Desktop.DoubleTrackbar();
			this.SuspendLayout();
			// 
			// m_gainTextBox
			// 
			this.m_gainTextBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_gainTextBox.Location = new System.Drawing.Point(0, 0);
			this.m_gainTextBox.MaxLength = 5;
			this.m_gainTextBox.Name = "m_gainTextBox";
			this.m_gainTextBox.Size = new System.Drawing.Size(150, 23);
			this.m_gainTextBox.TabIndex = 0;
			this.m_gainTextBox.Text = "0.00";
			this.m_gainTextBox.Multiline = true;
			this.m_gainTextBox.TextChanged += delegate(object param0, EventArgs param1) { this.m_gainTextBox_TextChanged(param0, param1); };
			this.m_gainTextBox.Leave += delegate(object param0, EventArgs param1) { this.m_gainTextBox_Leave(param0, param1); };
			this.m_gainTextBox.KeyUp += delegate(object param0, KeyEventArgs param1) { this.m_gainTextBox_KeyUp(param0, param1); };
			// 
			// m_gainTrackbar
			// 
			this.m_gainTrackbar.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_gainTrackbar.Location = new System.Drawing.Point(0, 23);
			this.m_gainTrackbar.Name = "m_gainTrackbar";
			this.m_gainTrackbar.TickFrequencyOffset = -0.01;
			this.m_gainTrackbar.Size = new System.Drawing.Size(150, 97);
			this.m_gainTrackbar.Orientation = Miratia.Wisce.UI.Desktop.TrackBarOrientation.Top;
			this.m_gainTrackbar.TabIndex = 1;
			this.m_gainTrackbar.TickDensity = 9;
			this.m_gainTrackbar.AutoSize = false;
			this.m_gainTrackbar.Scroll += delegate(object param0, EventArgs param1) { this.m_gainTrackbar_Scroll(param0, param1); };
			// 
			// GainControl
			// 
			this.Controls.Add(this.m_gainTrackbar);
			this.Controls.Add(this.m_gainTextBox);
			this.Name = "GainControl";
			this.Size = new System.Drawing.Size(150, 120);
			this.ResumeLayout(true);

		}
        #endregion
    }
}
