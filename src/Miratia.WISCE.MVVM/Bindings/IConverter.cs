using System;

namespace Miratia.WISCE.MVVM.Bindings
{
    /// <summary>
    /// A mechanism for converting between the types used by the ViewModel and
    /// those types required by the View when displaying the data.
    /// </summary>
	public interface IConverter
	{
		/// <summary>
		/// Conversion from the type stored by the ViewModel to that required by the View.
		/// </summary>
		/// <param name="value">The ViewModel data value.</param>
		/// <param name="destType">The expected View data type.</param>
		/// <returns>The converted View data value.</returns>
		object Convert(object value, System.Type destType);
		/// <summary>
		/// Conversion from the type stored by the View to that required by the ViewModel.
		/// </summary>
		/// <param name="value">The View data value.</param>
		/// <param name="destType">The expected ViewModel data type.</param>
		/// <returns>The converted ViewModel data value.</returns>
		object ConvertBack(object value, System.Type destType);
	}
}
