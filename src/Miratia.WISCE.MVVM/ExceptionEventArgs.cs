using System;
using System.Runtime.CompilerServices;

namespace Miratia.WISCE.MVVM
{
	/// <summary>
	/// Handles an exception raised by a binding
	/// </summary>
	public delegate void ExceptionEventHandler(object sender, ExceptionEventArgs e);

	#region 

	/// <summary>
	/// Exception event arguments
	/// </summary> 
	public class ExceptionEventArgs : EventArgs
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ExceptionEventArgs"/> class.
		/// </summary>
		/// <param name="exception">Exception</param>
		public ExceptionEventArgs(Exception exception) { this.exception = exception; }

		#endregion

		#region Properties

		/// <summary>
		/// Gets the exception.
		/// </summary>
		/// <value>The exception.</value>
		public Exception Exception {
			// Read-only; the exception can only be supplied through the constructor.
			get { return exception; }
		}

		#endregion
		
		#region Private Fields

		/// <summary>
		/// Backing field for Exception. No member here writes it after construction.
		/// </summary>
		private Exception exception;

		#endregion
	}

	#endregion
}
