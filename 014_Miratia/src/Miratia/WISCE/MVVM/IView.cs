namespace Miratia.WISCE.MVVM
{
    public interface IView<T> : IView
	{
		T ViewModel
		{
			get;
			set;
		}
	}
}
