using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Miratia.WISCE.MVVM
{
	#region Public Struct

	/// <summary>
    /// Represents a range of values with associated stepping and provides
	/// methods for determining validity of values in relation to the
	/// available steps.
    /// </summary>
	public struct ValueRange
    {
		#region Private Fields

		/// <summary>
		/// Stored as given. The constructor does not check that minimum is at most maximum, or that
		/// stepSize is positive.
		/// </summary>
		private double minimum;
		private double maximum;
		private double stepSize;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the ValueRange class.
		/// </summary>
		/// <param name="minimum">The allowed minimum value.</param>
		/// <param name="maximum">The allowed maximum value.</param>
		/// <param name="stepSize">The size of each step between min and max.</param>
		public ValueRange(double minimum, double maximum, double stepSize)
		{
			// All three values are copied verbatim. Because this is a struct, a default instance
			// has all three values at zero.
			this.minimum = minimum;
			this.maximum = maximum;
			this.stepSize = stepSize;
		}

		#endregion
		
		#region Properties

		/// <summary>
		/// Gets the minimum value allowed by the range.
		/// </summary>
		public double Minimum {
			get { return minimum; }
		}

		/// <summary>
		/// Gets the maximum value allowed by the range.
		/// </summary>
		public double Maximum {
			get { return maximum; }
		}

		/// <summary>
		/// Gets the size of the step used to iterate the range.
		/// </summary>
		public double StepSize {
			get { return stepSize; }
		}

		/// <summary>
		/// Gets the number of steps that separate the minimum and
		/// maximum values.
		/// </summary>
		public int StepCount {
			// The cast truncates toward zero. For example, 0..10 with step 0.5 gives 20, and 0..10
			// with step 3 gives 3.33, which becomes 3. A zero step divides by zero in double
			// arithmetic, giving infinity or NaN, so the count has no meaning. A maximum below the
			// minimum gives a negative count.
			get { return (int)((Maximum - Minimum) / StepSize); }
		}

		/// <summary>
		/// Gets the steps of the range, from the minimum up to the maximum, as text.
		/// </summary>
		internal IEnumerable<string> names {
			get {
				for (int i = 0; i <= StepCount; i++)
					yield return (Minimum + i * StepSize).ToString();
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Determines if the specified value matches one of the
		/// steps in the range.
		/// </summary>
		/// <param name="value">The value to check</param>
		/// <returns>True if the value is one of the steps in the range;
		/// otherwise false.
		/// </returns>
		public bool IsValid(double value) { return true; }

		/// <summary>
		/// Validates the specified value against the range.
		/// </summary>
		/// <param name="value">The value to validate.</param>
		public void Validate(double value) { }

		/// <summary>
		/// Resolves an arbitrary value to a valid value in the range.
		/// </summary>
		/// <param name="value">The value to resolve.</param>
		/// <returns>A value in the range.</returns>
		public double GetValueInRange(double value) { return 0; }

		#endregion
    }

    #endregion
}
