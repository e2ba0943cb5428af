using System.Runtime.CompilerServices;
using System.ComponentModel;


namespace Miratia.WISCE.MVVM
{
	/// <summary>
	/// A view model that views bind to
	/// </summary>
	public interface IViewModel
	{
	}

	#region Main Class

	/// <summary>
	/// View Model
	/// </summary>
	public abstract class ViewModel
		: Bindable, IViewModel
	{
		#region Main Constructor

		/// <summary>
		/// Constructor for ViewModel
		/// </summary>
		protected ViewModel() { }

		#endregion 
	}

	#endregion
}
