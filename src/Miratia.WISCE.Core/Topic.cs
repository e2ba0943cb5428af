using System;
using System.Collections.Generic;
using System.Linq;
using Miratia.WISCE.Common.ICore;

namespace Miratia.WISCE.Core
{
    /// <summary>This class is an implementation of Messages and Topics system.
    /// This message board uses a tree structure to compartmentalise the messages.
    /// It is up to the developers of all the plug-ins to decide on the appropriate tree structure.
    /// Each Topic contains a list(s) of Subscribed Subscribers and the List contains Filters to be used
    /// on the message allowing the subscriber to be notified.</summary>
    public class Topic : IDisposable
    {
        private void InitializeDeclarations()
        {
        }
        
        private string m_name;
        private Dictionary<string, Topic> m_subTopics;
        private Topic m_parent;
        private SubscriptionDictionary m_subscriptions;
        private SubscriptionDictionary m_fullSubscriptions;

        /// <summary>A class for an individual Topic</summary>
        /// <param name="name">The name of the Topic</param>
        /// <param name="parent">The parent of the Topic (i.e the Topic encapsulating it)</param>
        public Topic(string name, Topic parent)
        {
            // Runs before any field is set, so code placed there cannot rely on the name, parent
            // or dictionaries.
            InitializeDeclarations();
            // Goes through the virtual Name setter, so a derived class's setter runs while the
            // constructor is still running.
            Name = name;
            m_parent = parent;
            // Child topics are keyed by name, so two children of one topic cannot share a name.
            m_subTopics = new Dictionary<string, Topic>();
            // Holds only the subscriptions made directly on this topic. Inherited ones go in the
            // full subscription dictionary.
            m_subscriptions = new SubscriptionDictionary();
            // The full set starts empty. For a root topic, with no parent, it stays empty until
            // subscribers are added.
            m_fullSubscriptions = new SubscriptionDictionary();
            if (parent != null)
            {
                // This copies the parent's full set only once, at construction. Later
                // subscriptions on the parent are not added to this child by this loop.
                foreach (var t in parent.AllSubscriptions)
                {
                    // Each filter list is copied into a new List, so adding or removing a filter
                    // here does not change the parent's list. The filter objects themselves are
                    // shared. A parent holding the same subscriber twice cannot happen, because
                    // dictionary keys are unique.
                    m_fullSubscriptions.Add(t.Key, new List<ITopicFilter>(t.Value.Filters));
                }
            }
        }

        /// <param name="name">The name of the Topic</param>
        public Topic(string name) : this(name, null) { }

        /// <summary>
        /// The topics of each notification manager, by name
        /// </summary>
        private static readonly Dictionary<NotificationManager, Dictionary<string, Topic>> s_topics = new Dictionary<NotificationManager, Dictionary<string, Topic>>();

        /// <summary>
        /// A topic of a notification manager, registered with it under its name
        /// </summary>
        public Topic(string name, NotificationManager manager, bool userTopic) : this(name, null)
        {
            lock (s_topics)
            {
                if (!s_topics.ContainsKey(manager))
                    s_topics[manager] = new Dictionary<string, Topic>();
                s_topics[manager][name] = this;
            }
        }

        public static Topic LookupTopic(string name, NotificationManager manager)
        {
            lock (s_topics)
            {
                Dictionary<string, Topic> topics;
                Topic topic = null;
                if (s_topics.TryGetValue(manager, out topics))
                    topics.TryGetValue(name, out topic);
                return topic;
            }
        }

        public static List<Topic> LookupAllTopics(NotificationManager manager)
        {
            lock (s_topics)
            {
                Dictionary<string, Topic> topics;
                return s_topics.TryGetValue(manager, out topics) ? topics.Values.ToList() : new List<Topic>();
            }
        }

        public string TopicName { get { return Name; } }

        public void Subscribe(ISubscriber subscriber, params ITopicFilter[] filters) { AddSubscription(subscriber, filters); }

        public void Unsubscribe(ISubscriber subscriber) { RemoveSubscription(subscriber); }

        public void EnablePluginSubscribers(bool enable) { m_fullSubscriptions.EnablePluginSubscribers(enable); }

        /// <summary>
        /// Hands the message to every enabled subscriber whose filters all accept it
        /// </summary>
        public void Deliver(Miratia.WISCE.Common.TopicMessage message)
        {
            foreach (KeyValuePair<ISubscriber, SubscriberData> s in new SubscriptionDictionary(m_fullSubscriptions))
                if (s.Value.Enabled && s.Key.OnMessage != null && s.Value.Filters.TrueForAll(f => f.IsAffectedBy(message)))
                    s.Key.OnMessage(message.Sender, message);
        }

        /// <param name="subscriber">The subscriber to check</param>
        /// <returns><c>True</c> if the subscriber exists in the Topic, <c>False</c> otherwise</returns>
        public bool ContainsSubscriber(ISubscriber subscriber)
        {
            return m_fullSubscriptions.ContainsKey(subscriber);
        }

        /// <summary>Adds a subscriber(s) with a topic filter(s) to the topic, if it doesn't exist
        /// already, or modifies their filters.</summary>
        /// <param name="subscriber">The subscriber to add or modify</param>
        /// <param name="filters">The filters to apply to the subscriber for this topic</param>
        public void AddSubscription(ISubscriber subscriber, params ITopicFilter[] filters)
        {
            m_subscriptions[subscriber] = new SubscriberData(filters);
            AddToAllSubscriptions(subscriber, new List<ITopicFilter>(filters ?? new ITopicFilter[0]));
        }

        /// <summary> Fully Subscribes a subscriber with all possible filters for this topic. This includes
        /// filters from the subscriber and topics above the receiving topic.</summary>
        /// <param name="subscriber"> The subscriber to fully subscribe.</param>
        /// <param name="filters"> The subscribers filter for this topic.</param>
        public void AddToAllSubscriptions(ISubscriber subscriber, List<ITopicFilter> filters)
        {
            m_fullSubscriptions[subscriber] = new SubscriberData(new List<ITopicFilter>(filters));
            foreach (Topic subTopic in m_subTopics.Values)
                subTopic.AddToAllSubscriptions(subscriber, filters);
        }

        /// <param name="subscriber">The subscriber to remove from the topic</param>
        public void RemoveSubscription(ISubscriber subscriber)
        {
            m_subscriptions.Remove(subscriber);
            RemoveFromAllSubscriptions(subscriber);
        }

        /// <summary>This function fully unsubscribes a subscriber from this topic as well
        /// as all sub topics.</summary>
        /// <param name="subscriber"> The subscriber to remove from the topic.</param>
        public void RemoveFromAllSubscriptions(ISubscriber subscriber)
        {
            m_fullSubscriptions.Remove(subscriber);
            foreach (Topic subTopic in m_subTopics.Values)
                subTopic.RemoveFromAllSubscriptions(subscriber);
        }

        /// <param name="disposing"><c>True</c> if we want to clean up the unmanaged stuff too. </param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_subscriptions.Clear();
                m_fullSubscriptions.Clear();
            }
        }

        /// <summary>Verified call to Dispose all resources which this class uses.</summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>The name of the Topic</summary>
        public virtual string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
        /// <summary>The Topic encapsulating this module</summary>
        public virtual Topic Parent { get { return m_parent; } }
        /// <summary>A reference to the subordinates, key is the topic's name</summary>
        public virtual Dictionary<string, Topic> SubTopics { get { return m_subTopics; } }
        /// <summary>List of all subscribers/filters for this topic. (not parents).</summary>
        public SubscriptionDictionary Subscriptions { get { return m_subscriptions; } }
        /// <summary>This is a list of all subscribers including all ancestors of a topic.</summary>
        /// <remarks>If a subscriber is in a parent topic, then it automatically gets listed in all its ancestors.
        /// <br/>The actual subscribers are also being shared.</remarks>
        public SubscriptionDictionary AllSubscriptions { get { return m_fullSubscriptions; } }
    }
}
