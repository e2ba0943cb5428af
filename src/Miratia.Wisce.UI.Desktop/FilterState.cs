using System;

namespace Miratia.Wisce.UI.Desktop
{
	public delegate void FilterEventHandler( object sender, FilterEventArgs e );

	/// <summary>
	/// Names the state property that changed.
	/// </summary>
	public class FilterEventArgs : EventArgs
	{
		private string propertyName;

		public FilterEventArgs( string propertyName )
		{
			this.propertyName = propertyName;
		}

		public string PropertyName
		{
			get { return propertyName; }
		}
	}

	/// <summary>
	/// The values of one filter, shared by its view, its tab and the undo actions. Each kind of
	/// filter derives from it and turns its values into register changes.
	/// </summary>
	public class FilterState
	{
		private bool enabled = true;

		public event FilterEventHandler PropertyChanged;

		public bool Enabled
		{
			get { return enabled; }
			set
			{
				if( enabled != value )
				{
					enabled = value;
					OnPropertyChanged( "Enabled" );
				}
			}
		}

		protected void OnPropertyChanged( string propertyName )
		{
			if( PropertyChanged != null )
				PropertyChanged( this, new FilterEventArgs( propertyName ) );
		}

		///<summary>
		///Each inner array is one register change: { register, value }.
		///</summary>
		public virtual int[][] GetRegisterChanges()
		{
			return new int[0][];
		}
	}

	/// <summary>
	/// The state a filter tab shows: whether the filter is in use on top of whether it is enabled.
	/// </summary>
	public class FilterTabState : FilterState
	{
		private bool filterInUse;

		public bool FilterInUse
		{
			get { return filterInUse; }
			set
			{
				if( filterInUse != value )
				{
					filterInUse = value;
					OnPropertyChanged( "FilterInUse" );
				}
			}
		}
	}

	public delegate void ButtonClickedEventHandler( object sender, ButtonClickedEventArgs e );

	/// <summary>
	/// Tells which button on a filter view was clicked.
	/// </summary>
	public class ButtonClickedEventArgs : EventArgs
	{
		public enum ButtonTypes
		{
			Copy,
			Apply
		}

		private ButtonTypes buttonType;

		public ButtonClickedEventArgs( ButtonTypes buttonType )
		{
			this.buttonType = buttonType;
		}

		public ButtonTypes ButtonType
		{
			get { return buttonType; }
		}
	}
}
