using System;

namespace Miratia.WISCE.Core
{
    /// <summary>
    /// A topic is added under a name the notification manager already has
    /// </summary>
    public class TopicExistsException : Exception
    {
        public TopicExistsException(string topicName, string message) : base(message) { TopicName = topicName; }
        public string TopicName { get; private set; }
    }

    /// <summary>
    /// A subscription names a topic the notification manager does not have
    /// </summary>
    public class TopicNotFoundException : Exception
    {
        public TopicNotFoundException(string topicName) : this(topicName, "Topic " + topicName + " not found!") { }
        public TopicNotFoundException(string topicName, string message) : base(message) { TopicName = topicName; }
        public string TopicName { get; private set; }
    }
}

namespace Miratia.WISCE.Core
{
    /// <summary>
    /// A device's plug-in cannot be loaded
    /// </summary>
    public class PluginException : Exception
    {
        public PluginException(string message) : base(message) { }
    }
}

namespace Miratia.WISCE.Core.Topics
{
    public class InvalidTopicNameException : Exception
    {
        public InvalidTopicNameException(string message) : base(message) { }
    }

    public class UnknownTopicNameException : Exception
    {
        public UnknownTopicNameException(string topicName) : base("Unknown topic " + topicName) { }
    }
}
