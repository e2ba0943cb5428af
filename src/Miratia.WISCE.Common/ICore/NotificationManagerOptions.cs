using System;

namespace Miratia.WISCE.Common.ICore
{
    [Flags]
    public enum NotificationManagerOptions
    {
        None = 0,
        DispatchSync = 1,
        OmitExceptionHandling = 2
    }

    public static class NotificationManagerExtensions
    {
        /// <summary>
        /// Publishes a message on the named topic, adding the topic first if the manager lacks it.
        /// </summary>
        public static void SendMessage(this INotificationManager manager, string topicName, object message,
            NotificationManagerOptions options = NotificationManagerOptions.None)
        {
            if (Array.IndexOf(manager.GetTopicNames(), topicName) < 0)
                manager.AddTopic(topicName);
            manager.Publish(new TopicMessage(null, topicName, message));
        }
    }
}
