using System;
using System.Runtime.CompilerServices;

namespace Miratia.WISCE.MVVM
{
	#region 

	/// <summary>
	/// Location event arguments
	/// </summary> 
	public class LocationEventArgs : EventArgs
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="LocationEventArgs"/> class.
		/// </summary>
		/// <param name="locationX">Current position locationX.</param>
		/// <param name="locationY">Current position locationY.</param>
		public LocationEventArgs(int locationX, int locationY) { this.locationX = locationX; this.locationY = locationY; }

		#endregion

		#region Properties

		/// <summary>
		/// Gets the current locationX.
		/// </summary>
		/// <value>The position.</value>
		public int LocationX {
			// Read-only; the X coordinate can only be supplied through the constructor.
			get { return locationX; }
		}

		/// <summary>
		/// Gets the current position locationY coordinate.
		/// </summary>
		/// <value>The locationY position.</value>
		public int LocationY {
			// Read-only; the Y coordinate can only be supplied through the constructor.
			get { return locationY; }
		}

		#endregion
		
		#region Private Fields

		/// <summary>
		/// Backing fields for LocationX and LocationY. No member here writes them after
		/// construction.
		/// </summary>
		private int locationX;
		private int locationY;

		#endregion
	}

	#endregion
}
