namespace Miratia.WISCE.MVVM.Bindings
{
    /// <summary>
    /// An object that can tell its observers that one of its properties changed.
    /// </summary>
    public interface INotifier
    {
        void RaisePropertyChanged(string propertyName);
    }
}
