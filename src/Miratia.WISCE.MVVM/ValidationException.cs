using System;
using System.Runtime.CompilerServices;

namespace Miratia.WISCE.MVVM
{
	#region Public Class

	/// <summary>
	/// Exception to throw if a validation exception is encounterd in data
	/// </summary>
	public class ValidationException : Exception
	{
		#region Public Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ValidationException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		public ValidationException(string message) : base(message) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="ValidationException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="innerException">The inner exception.</param>
		public ValidationException(string message, Exception innerException) : base(message, innerException) { }

		#endregion
	}
	#endregion
}
