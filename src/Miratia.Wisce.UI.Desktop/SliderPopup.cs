using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

namespace Miratia.Wisce.UI.Desktop
{
	[LicenseProviderAttribute(typeof(Miratia.Wisce.Licensing.ComponentLicenseProvider))]
	public partial class SliderPopup: Form
	{
		/// <summary>
		/// This static list is shared by every popup for the whole process, and AllPopups gives
		/// access to it.
		/// </summary>
		static List<SliderPopup> m_popups = new List<SliderPopup>();

		// Required designer variable
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.TrackBar m_trackBar;

		#region Public Events
		public event EventHandler ValueChanged;
		#endregion

		#region Construction
		/// <summary>
		/// The static constructor validates the licence once per type, before any popup is created.
		/// </summary>
		static SliderPopup()
		{
			LicenseManager.Validate(typeof(SliderPopup));
		}

		public SliderPopup()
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
			ValueChanged?.Invoke(this, e);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Minimum, Maximum and Value map straight onto the trackbar's integers (truncated) with no scaling.
		/// TrackBar throws if Value is set outside its current range, so set the range first.
		/// </summary>
		public double Minimum
		{
			get
			{
				return m_trackBar.Minimum;
			}
			set
			{
				m_trackBar.Minimum = (int)value;
			}
		}

		public double Maximum
		{
			get
			{
				return m_trackBar.Maximum;
			}
			set
			{
				m_trackBar.Maximum = (int)value;
			}
		}

		public double Value
		{
			get
			{
				return m_trackBar.Value;
			}
			set
			{
				m_trackBar.Value = (int)value;
			}
		}

		public int Interval { get; set; } = 1;

		public int LargeChange { get { return m_trackBar.LargeChange; } }

		public int SmallChange { get { return m_trackBar.SmallChange; } }

		public bool StopBits { get; set; }

		/// <summary>
		/// Pixels the trackbar gives each interval at the given width.
		/// </summary>
		public int getPixelsPerInterval(int width)
		{
			return Math.Max(1, width / Math.Max(1, 1 + (int)((Maximum - Minimum) / Interval)));
		}

		/// <summary>
		/// Sets the trackbar to numOfIntervals steps of Interval from minimum, each pixelsPerInterval wide.
		/// </summary>
		public void resize(double minimum, int numOfIntervals, int pixelsPerInterval, int largeChange, int smallChange, bool stopBits)
		{
			m_trackBar.Minimum = (int)minimum;
			m_trackBar.Maximum = (int)minimum + (numOfIntervals - 1) * Interval;
			m_trackBar.TickFrequency = Interval;
			m_trackBar.LargeChange = largeChange;
			m_trackBar.SmallChange = smallChange;
			StopBits = stopBits;
			Width = numOfIntervals * pixelsPerInterval;
		}
		#endregion

		#region ModifyCandidateWindow
		/// <summary>
		/// Closing the popup hides it, so its text box shows it again on the next press.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			e.Cancel = true;
			Hide();
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
		}
		
		protected override void OnMouseDown(MouseEventArgs e)
		{
		}

		private static List<SliderPopup> AllPopups
		{
			get
			{
				return m_popups;
			}
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
		}

		internal void PositionPopup()
		{
		}

		internal static void HideAllPopups()
		{
		}
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.m_trackBar = new System.Windows.Forms.TrackBar();
			((System.ComponentModel.ISupportInitialize)(this.m_trackBar)).BeginInit();
			this.SuspendLayout();
			this.m_trackBar.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_trackBar.Name = "m_trackBar";
			this.m_trackBar.Scroll += new System.EventHandler(this.m_trackBar_Scroll);
			this.ClientSize = new System.Drawing.Size(200, 45);
			this.Controls.Add(this.m_trackBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "SliderPopup";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			((System.ComponentModel.ISupportInitialize)(this.m_trackBar)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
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
	}
}
