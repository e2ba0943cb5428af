/*
 * Defines an abstract base for communication errors that carries an optional integer code and
 * reports its own message joined with the inner exception's message. Derived types outside this
 * assembly can only reach the protected parameterless constructor.
 */
using System;

namespace VelriVia
{

	/// ------------------------------------------------------------
	/// <summary>
	/// The root exception for communication exceptions.
	/// </summary>
	/// ------------------------------------------------------------
	public abstract class CommException : System.Exception
	{
		// --------------------------------------------------------
		//         protected constructors
		// --------------------------------------------------------

		protected CommException() { }


		// --------------------------------------------------------
		//         internal constructors
		// --------------------------------------------------------

		internal CommException(string message) : base(message) { }
		/// <summary>
		/// Code stays at its default of zero whenever a constructor without a code parameter is
		/// used, so zero also means no code was given.
		/// </summary>
		internal CommException(int code, string message)
			: base(message)
		{
			this.Code = code;
		}
		internal CommException(string message, Exception innerException)
			: base(message, innerException) { }
		internal CommException(int code, string message, Exception innerException)
			: base(message, innerException)
		{
			this.Code = code;
		}


		// --------------------------------------------------------
		//         public methods and properties
		// --------------------------------------------------------

		/// ----------------------------------------------------------------------
		/// <summary>
		/// The numerical code, if supported, to correspond to the error.
		/// </summary>
		/// ----------------------------------------------------------------------
		public int Code { get; set; }


		/// ----------------------------------------------------------------------
		/// <summary>
		/// List exception message followed by inner exception message for Message property.
		/// </summary>
		/// ----------------------------------------------------------------------
		public override string Message
		{
			get
			{
				// If the inner exception is itself a CommException, its overridden Message is
				// used, so a chain of them joins every message, one per line.
				if (InnerException != null)
				{
					// For example, "Send failed" with an inner "Timeout" yields those two texts on
					// separate lines.
					return string.Format("{0}{1}{2}", base.Message, Environment.NewLine, InnerException.Message);
				}
				else
				{
					return base.Message;
				}
			}
		}
	}
}
