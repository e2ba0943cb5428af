using System;
using System.Collections.ObjectModel;

namespace Miratia.WISCE.Entities
{
    /// <summary>
    /// An observable collection that empties itself, disposing the items that can be, when it is
    /// disposed.
    /// </summary>
    public class ClearableObservableCollection<T> : ObservableCollection<T>, IDisposable
    {
        public void Dispose()
        {
            foreach (T item in this)
            {
                IDisposable disposable = item as IDisposable;
                if (disposable != null)
                    disposable.Dispose();
            }

            Clear();
        }
    }
}
