using System.Collections.Specialized;

namespace Miratia.WISCE.Extensions
{
    public static class EventExtensions
    {
        /// <summary>
        /// Raises a collection-changed event for one item, when it has handlers.
        /// </summary>
        public static void Send(this NotifyCollectionChangedEventHandler handler, object sender, NotifyCollectionChangedAction action, object item)
        {
            if (handler != null)
                handler(sender, new NotifyCollectionChangedEventArgs(action, item));
        }
    }
}
