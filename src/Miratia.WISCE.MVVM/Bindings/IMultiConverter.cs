using System;

namespace Miratia.WISCE.MVVM.Bindings
{
    /// <summary>
	/// A multiple value version of the <see cref="IConverter"/> interface which allows
	/// multiple ViewModel values to be converted to a single View Data Value
	/// and vice versa.
	/// </summary>
	/// <remarks>There is no equivalent of this interface in WPF, but it is included
	/// here for providers extending the <see cref="ViewModelBase"/> class
	/// onto other platforms.</remarks>
	public interface IMultiConverter
	{
		/// <summary>
		/// A multiple ViewModel data value to single View data value conversion method.
		/// </summary>
		/// <param name="values">The array of ViewModel data values.</param>
		/// <param name="destType">The required View data type.</param>
		/// <returns>The converted View data value.</returns>
		object Convert(object[] values, Type destType);

		/// <summary>
		/// A single View data value to multiple ViewModel data values conversion method.
		/// </summary>
		/// <param name="value">The View data value.</param>
		/// <param name="destTypes">An array of required ViewModel data types.</param>
		/// <returns>An array of the converted ViewModel data values.</returns>
		object[] ConvertBack(object value, Type[] destTypes);
	}
}
