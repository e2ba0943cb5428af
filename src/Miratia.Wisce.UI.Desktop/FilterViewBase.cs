using System;
using System.ComponentModel;
using System.Windows.Forms;
using Licensing;
using Protection;

namespace Miratia.Wisce.UI.Desktop
{
	/// <summary>
	/// Static constructor runs the integrity and licence checks before the first instance is
	/// created.
	/// </summary>
	[LicenseProvider(typeof( LicenseProviderImpl))]
	public class FilterViewBase : FilterControlBase
	{
		#region instance variables
		private FilterState filterState;
		#endregion

		#region instance events
		///<sumamry>
		/// Event to answer the enabled checkbox being changed.
		///</sumamry>
		public event EventHandler FilterEnabledChanged;
		///<sumamry>
		/// Event to answer the filter data being changed.
		///</sumamry>
		public event EventHandler FilterDataChanged;
		///<sumamry>
		/// Event to answer a button on the a filter being clicked.
		///</sumamry>
		public event ButtonClickedEventHandler FilterButtonClicked;
		#endregion

		private System.ComponentModel.IContainer components = null;

		#region instance constructors
		///<summary>
		///Default constructor for FilterViewBase.
		///</summary>
		public FilterViewBase() : this( new FilterState() )
		{
		}
		///<summary>
		///Constructor for FilterViewBase.
		///</summary>
		///<param name="state">
		///State of the filter to use.
		///</param>
		protected FilterViewBase( FilterState state )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// State may be replaced later. Derived views read it only in LoadValuesFromState.
			State = state;
		}
		#endregion
		#region instance properties

		///<summary>
		///Class to store the FilterState property
		///</summary>
		public FilterState State
		{
			get { return filterState; }
			set { filterState = value; }
		}

		#endregion

		#region instance events methods

		/// <summary>
		/// Listeners for the enabled flag are told first, then the general data-changed listeners.
		/// </summary>
		private void OnHandle_EnabledCheckBox_Changed( object sender, EventArgs e )
		{
			if( FilterEnabledChanged != null )
				FilterEnabledChanged( this, e );

			OnFilterDataChanged( this, e );
		}

		private void OnHandle_EnabledAllCheckBox_Changed( object sender, EventArgs e )
		{
			if( FilterEnabledChanged != null )
				FilterEnabledChanged( this, e );

			OnFilterDataChanged( this, e );
		}

		private void Filter_CopyButton_Clicked( object sender, EventArgs e )
		{
			OnFilterButtonClicked( new ButtonClickedEventArgs(
				ButtonClickedEventArgs.ButtonTypes.Copy ) );
		}
		/// <summary>
		/// The sender is always this view, whatever sender is passed in.
		/// </summary>
		protected void OnFilterDataChanged( object sender, EventArgs e )
		{
			if( FilterDataChanged != null )
				FilterDataChanged( this, e );
		}
		protected void OnFilterButtonClicked( ButtonClickedEventArgs e )
		{
			if( FilterButtonClicked != null )
				FilterButtonClicked( this, e );
		}

		#endregion

		#region abstract methods

		///<sumamry>
		///Loads the values in the State object into the view object.
		///</sumamry>
		public virtual void LoadValuesFromState()
		{
		}

		#endregion

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}



		#region Component Designer generated code
		private void InitializeComponent()
		{
		}
		#endregion

		static FilterViewBase()
		{
			RuntimeGuard.Initialize();

			// Hashes the assembly's public key token and compares it with a fixed value. On a
			// mismatch the type never finishes initialising.
			if( RuntimeGuard.ComputeHash( Convert.ToBase64String( typeof( FilterViewBase ).Assembly.GetName().GetPublicKeyToken() ), "VM" )
				!= "L3MlyZxqvoLNE52u4PvZhsptz58vxYBKquu7NOqDofY=" )
			{
				while( true )
				{
					RuntimeGuard.Halt();
				}
			}

			// Throws LicenseException if no valid licence is found.
			LicenseManager.Validate( typeof( FilterViewBase ) );
		}
	}
}
