namespace Miratia.WISCE.MVVM
{
    /// <summary>
    /// A view bound to a view model
    /// </summary>
    public interface IView
    {
    }

    public interface IView<T> : IView
	{
		T ViewModel
		{
			get;
			set;
		}
	}
}
