using System.Collections.Generic;
using Miratia.WISCE.Common.ICore;

namespace Miratia.WISCE.Core
{
    /// <summary>This custom dictionary holds a list of all subscribed subscribers and
    /// their filters.</summary>
    public class SubscriptionDictionary : Dictionary<ISubscriber, SubscriberData>
    {
        /// <summary>
        /// Makes a shallow copy. The new dictionary has its own entries, but the SubscriberData
        /// values are the same objects, so an Enabled change is seen through both.
        /// </summary>
        public SubscriptionDictionary(SubscriptionDictionary dictionary)
            : base(dictionary)
        {
        }

        /// <summary>
        /// Starts empty, using the default key comparer for ISubscriber.
        /// </summary>
        public SubscriptionDictionary() : base() { }

        /// <param name="newSubscriptions"></param>
        public void AddRange(SubscriptionDictionary newSubscriptions)
        {
            foreach (KeyValuePair<ISubscriber, SubscriberData> subscription in newSubscriptions)
                this[subscription.Key] = subscription.Value;
        }

        /// <param name="key">The Subscriber</param>
        /// <param name="value">List of filters that the Subscribered wants applied</param>
        public void Add(ISubscriber key, List<ITopicFilter> value)
        {
            Add(key, new SubscriberData(value));
        }

        /// <summary>Sets the <see cref="SubscriberData.Enabled"/> property for all
        /// the subscribers in the array to the <paramref name="enable"/>. </summary>
        /// <remarks>Should not be called by the regular user because it isn't thread safe.
        /// <br/>The Notify() does the enabling/disabling in synchronised way</remarks>
        /// <param name="enable"></param>
        public void EnablePluginSubscribers(bool enable)
        {
            foreach (KeyValuePair<ISubscriber, SubscriberData> subscription in this)
                if (subscription.Key.Owner is Miratia.WISCE.Plugins.IWISCEPlugin)
                    subscription.Value.Enabled = enable;
        }
    }
}
