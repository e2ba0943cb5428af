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
		}
		#endregion

		#region Properties
		/// <summary>
		/// Minimum, Maximum and Value map straight onto the trackbar's integers with no scaling.
		/// TrackBar throws if Value is set outside its current range, so set the range first.
		/// </summary>
		public int Minimum
		{
			get
			{
				return m_trackBar.Minimum;
			}
			set
			{
				m_trackBar.Minimum = value;
			}
		}

		public int Maximum
		{
			get
			{
				return m_trackBar.Maximum;
			}
			set
			{
				m_trackBar.Maximum = value;
			}
		}

		public int Value
		{
			get
			{
				return m_trackBar.Value;
			}
			set
			{
				m_trackBar.Value = value;
			}
		}
		#endregion

		#region ModifyCandidateWindow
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
