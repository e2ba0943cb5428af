/*
 * The panels' access to the program's notification manager (the core's, held by AppEntity):
 * a closing panel takes itself off every topic it subscribed to.
 */
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.Entities;

namespace Miratia.WISCE.UI.Views.Panels
{
    internal static class MessageBroker
    {
        public static void Unsubscribe(ISubscriber subscriber)
        {
            INotificationManager notifications = AppEntity.Notifications;
            if (notifications != null)
                notifications.RemoveSubscriber(subscriber);
        }
    }
}
