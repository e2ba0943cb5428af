using System.Collections.Generic;
using Miratia.WISCE.Common.ICore;

namespace Miratia.WISCE.Core
{
    /// <summary>This custom class has been created in order to eventually eventually
    /// be able to retain directionality of plugin messages.</summary>
    /// <remarks>Not yet implemented.</remarks>
    public class SubscriberData
    {
        /// <summary>
        /// Read by message delivery to decide whether this subscriber gets its topics' messages. It
        /// can change at run time when a plug-in is disabled.
        /// </summary>
        private bool m_enabled;
        /// <summary>
        /// One entry for each filter the subscriber gave for a topic. A message reaches the
        /// subscriber only through these filters.
        /// </summary>
        private List<ITopicFilter> m_filters;

        /// <summary>Constructs a class with a filter list</summary>
        /// <param name="filters">List of all topic filters of this subscriber</param>
        public SubscriberData(List<ITopicFilter> filters) { m_filters = filters ?? new List<ITopicFilter>(); m_enabled = true; }

        /// <summary>Constructs a class with a array of filters</summary>
        /// <param name="filters">The list of subscriber filters</param>
        public SubscriberData(params ITopicFilter[] filters) : this(new List<ITopicFilter>(filters ?? new ITopicFilter[0])) { }

        /// <summary>Checks if a subscriber should receive it's subscribed messages.
        /// <remarks>Mostly used for Plugins that have the ability to be disabled/enabled.</remarks></summary>
        public bool Enabled { get { return m_enabled; } set { m_enabled = value; } }

        /// <summary>Filters used on the messages</summary>
        public List<ITopicFilter> Filters { get { return m_filters; } }
    }
}
