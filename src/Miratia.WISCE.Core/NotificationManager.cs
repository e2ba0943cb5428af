using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using Wc = Miratia.WISCE.Common;
using PluginsNS = Miratia.WISCE.Plugins;

namespace Miratia.WISCE.Core
{
    /// <summary>
    /// Implements the <see cref="NotificationManager"/> singleton base class
    /// </summary>
    public class NotificationManager : Wc.ICore.INotificationManager, IDisposable
    {
        private SynchronizationContext m_syncContext;   // User interface thread context
        private Topic m_defaultTopic;                   // The default topic for this consumer, must be created to prevent not created errors - this is called __default
        
        // Collection of Notifications that is serviced as a queue
        private Queue<WorkItem> m_workItemQueue;

        // When true the thread exits in shutdown
        private bool _shutDown;

        // Work thread
        private System.Threading.Thread m_workThread;

        // Whether the work thread keeps running
        static bool s_useThread = true;

        /// <summary>
        /// One queued publish: the message plus an event that is set when the item is disposed
        /// after delivery.
        /// </summary>
        private class WorkItem : IDisposable
        {
            private Wc.ICore.ISubscriber m_subscriber;  // The subscriber object
            private Wc.TopicMessage m_message;          // The message that we are delivering
            private AutoResetEvent m_sent;              // An event we can wait on when sending this work item
            private bool m_waitForDelivery;             // Whether or not to wait for deliver of message to this subscriber

            /// <summary>
            /// Creates a WorkItem object
            /// </summary>
            /// <param name="message">Message that needs to be delivered</param>
            /// <param name="waitForDelivery">Whether or not to wait for message delivery</param>
            public WorkItem(Wc.TopicMessage message, bool waitForDelivery)
            {
                m_message = message;
                m_waitForDelivery = waitForDelivery;
                m_sent = new AutoResetEvent(false);
            }

            /// <summary>
            /// Waits until we have processed/sent the message
            /// </summary>
            private void WaitForSent()
            {
                m_sent.WaitOne();
            }
            private void SetSent()
            {
                // Set the WaitSent event
                m_sent.Set();
            }

            /// <summary>
            /// Gets the subscriber object
            /// </summary>
            public Wc.ICore.ISubscriber Subscriber
            {
                get
                {
                    return m_subscriber;
                }
                set
                {
                    m_subscriber = value; 
                }
            }
            /// <summary>
            /// Gets the message associated with this work item
            /// </summary>
            public Wc.TopicMessage Message
            {
                get
                {
                    return m_message;
                }
            }
            /// <summary>
            /// Gets whether or not to wait for message delivery
            /// </summary>
            public bool WaitForMessageSent
            {
                get
                {
                    return m_waitForDelivery;
                }
            }      
            #region IDisposable Members

            /// <summary>
            /// Setting the event before disposing it releases anything blocked in WaitForSent;
            /// reversing the order would leave such a waiter on a closed handle.
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
                if (disposing)
                {
                    SetSent();
                    m_sent.Dispose();
                }
            }
            public void Dispose()
            {
                Dispose(true);
            }
            #endregion
        }

        /// <summary>
        /// Initialises the <see cref="NotificationManager"/> object
        /// </summary>
        public NotificationManager()
            : base()
        {
            SetupForContext();

            // Captured on the constructing thread, so build this object on the user-interface
            // thread; if there is no context, delivery runs directly on the work thread instead.
            m_syncContext = SynchronizationContext.Current;

            // Make a default topic 
            m_defaultTopic = new Topic("__default", this, false);
            // The topic the ReportProgress methods publish on
            new Topic(Wc.ICore.TopicType.Progress, this, false);

            // Prepare the work queue and prepare for subscribers
            m_workItemQueue = new Queue<WorkItem>();

            // Create the thread that will do all our work - we can only ever have one thread in here!
            m_workThread = new System.Threading.Thread(new ThreadStart(ProcessWorkItem));
            m_workThread.Name = "NotificationManager thread";
            m_workThread.IsBackground = true;
            // A background thread does not keep the process alive, so pending work items may be
            // lost at exit unless ShutDown or WaitForNotifications is used first.
            m_workThread.Start();
        }

        private void SetupForContext()
        {
        }

        /// <summary>
        /// Adds a new topic to the list of available topics
        /// </summary>
        /// <param name="topicName">Unique name for the topic</param>
        public virtual void AddTopic(string topicName)
        {
            // Topic names must be unique per manager; the new Topic registers itself with this
            // manager, so the result needs no storing.
            if (LookupTopic(topicName) != null)
                throw (new TopicExistsException(topicName, "Topic " + topicName + " already exists"));
            new Topic(topicName, this, true);
        }

        /// <summary>
        /// Sends a message to all the subscribers.
        /// </summary>
        /// <param name="message">The message to be delivered</param>
        /// <param name="waitForDelivery">Whether to wait for delivery</param>
        public void Publish(Wc.TopicMessage message, bool waitForDelivery)
        {
            // Check that we have a valid name
            if (message.TopicName == null) throw new Topics.InvalidTopicNameException("Null topic name");
            // Publish checks the topic at enqueue time; if the topic disappears before delivery,
            // DeliverNotification drops the message silently.
            if (message.TopicName.Length == 0) throw new Topics.InvalidTopicNameException("Empty topic name");

            // Check the topic is registered
            var t  = LookupTopic(message.TopicName);
            if (t == null)
                throw new Topics.UnknownTopicNameException(message.TopicName);

            // The work item only records waitForDelivery; Publish returns at once and never waits
            // on it.
            WorkItem workItem = new WorkItem(message, waitForDelivery);
            EnqueueWorkItem(workItem);
        }

        public virtual void Publish(Wc.TopicMessage message)
        {
            Publish(message, false);
        }

        /// <summary>
        /// Subscribes an object to receive specific messages
        /// </summary>
        /// <param name="subscriber">The ISubscriber interested in receiving the messages</param>
        /// <param name="topicName">The name of the Topic for which messages should be received</param>
        /// <param name="args">One or more TopicFilters that should be satisfied before a message is delivered</param>
        public virtual void Subscribe(Wc.ICore.ISubscriber subscriber, string topicName, params Wc.ICore.ITopicFilter[] args)
        {
            var t = LookupTopic(topicName);
            if (t == null)
                throw new TopicNotFoundException(topicName);
            t.Subscribe(subscriber, args);
        }

        /// <summary>
        /// Subscribes an ISubscriber object to receive specific messages
        /// </summary>
        /// <param name="subscriber">The ISubscriber interested in receiving the messages</param>
        /// <param name="topicName">The name of the Topic for which messages should be received</param>
        public virtual void Subscribe(Wc.ICore.ISubscriber subscriber, string topicName)
        {
            // The cast picks the params overload and passes a null filter array, not an empty one.
            Subscribe(subscriber, topicName, (Wc.ICore.ITopicFilter[])null);
        }

        /// <summary>
        /// Returns if a subscriber is subscribed to the specified topic
        /// </summary>
        /// <param name="subscriber">Any object that implements ISubscriber</param>
        /// <param name="topic">The topic</param>
        /// <returns>A boolean indicator</returns>
        public virtual bool IsSubscribed(Wc.ICore.ISubscriber subscriber, Topic topic)
        {
            return HasSubscriber(subscriber, topic);
        }

        /// <summary>
        /// Returns if a subscriber is subscribed to the specified topic
        /// </summary>
        /// <param name="subscriber">Any object that implements ISubscriber</param>
        /// <param name="topicName">Name of the topic</param>
        /// <returns>A boolean indicator</returns>
        public virtual bool IsSubscribed(Common.ICore.ISubscriber subscriber, string topicName)
        {
            var t = LookupTopic(topicName);
            if (t == null)
                throw new TopicNotFoundException(topicName, "Topic " + topicName + " not found!");
            return IsSubscribed(subscriber, t);
        }

        /// <summary>
        /// Unsubscribes an object from a topic
        /// </summary>
        /// <param name="subscriber">The ISubscriber interested in receiving the messages</param>
        /// <param name="topicName">The name of the Topic for which messages should no longer be received</param>
        public virtual void Unsubscribe(Wc.ICore.ISubscriber subscriber, string topicName)
        {
            var t = LookupTopic(topicName);
            if (t == null)
                throw new TopicNotFoundException(topicName, "Topic " + topicName + " not found!");
            t.Unsubscribe(subscriber);
        }

        /// <summary>
        /// Checks membership first so RemoveSubscriber can sweep every topic without
        /// Topic.Unsubscribe being called for topics it never joined.
        /// </summary>
        private void UnsubscribeFromTopic(Wc.ICore.ISubscriber subscriber, Topic topic)
        {
            if (IsSubscribed(subscriber, topic))
                topic.Unsubscribe(subscriber);
        }

        /// <summary>
        /// Removes an subscriber from this NotificationManager
        /// </summary>
        /// <param name="subscriber">The subscriber that will no longer receive topics</param>
        public virtual void RemoveSubscriber(Wc.ICore.ISubscriber subscriber)
        {
            foreach (var t in Topic.LookupAllTopics(this))
                UnsubscribeFromTopic(subscriber, t);
        }

        private void EnablePluginSubscribers(Topic topic, bool enable)
        {
            topic.EnablePluginSubscribers(enable);
        }

        /// <summary>
        /// Prevents or allows plugin topics to be subscribed to using the normal mechanism
        /// </summary>
        /// <param name="enable">True if auto subscription is to be allowed - more work may be required</param>
        public void EnablePluginSubscribers(bool enable)
        {
            foreach (var t in Topic.LookupAllTopics(this))
                EnablePluginSubscribers(t, enable);
        }

        /// <summary>
        /// Reports progress to higher layers
        /// </summary>
        /// <param name="sender">The object reporting progress</param>
        /// <param name="message">Message re the progress</param>
        /// <param name="percent">As a percent 0..100</param>
        /// <param name="canCancel">TRUE if the process can be cancelled</param>
        public virtual void ReportProgress(object sender, string message, int percent, bool canCancel, int cycles)
        {
            // Every ReportProgress overload publishes on the Progress topic type without waiting;
            // percent is passed through unchecked. Overloads without canCancel use false, without
            // cycles use 1, and without percent use 0.
            Publish(new Wc.TopicMessage(sender, Wc.ICore.TopicType.Progress, new ProgressMessage(message, percent, canCancel, cycles)));
        }

        public virtual void ReportProgress(object sender, string message, int percent, int cycles)
        {
            Publish(new Wc.TopicMessage(sender, Wc.ICore.TopicType.Progress, new ProgressMessage(message, percent, false, cycles)));
        }

        public virtual void ReportProgress(object sender, string message, int percent, bool canCancel)
        {
            Publish(new Wc.TopicMessage(sender, Wc.ICore.TopicType.Progress, new ProgressMessage(message, percent, canCancel, 1)));
        }

        public virtual void ReportProgress(object sender, string message, int percent)
        {
            Publish(new Wc.TopicMessage(sender, Wc.ICore.TopicType.Progress, new ProgressMessage(message, percent, false, 1)));
        }

        public virtual void ReportProgress(object sender, int percent)
        {
            Publish(new Wc.TopicMessage(sender, Wc.ICore.TopicType.Progress, new ProgressMessage(null, percent, false, 1)));
        }

        public virtual void ReportProgress(object sender, string message)
        {
            Publish(new Wc.TopicMessage(sender, Wc.ICore.TopicType.Progress, new ProgressMessage(message, 0, false, 1)));
        }

        /// <summary>
        /// Shuts down the Publish Thread for this object.
        /// </summary>
        public void ShutDown()
        {
            // The flag is not locked or volatile, so two concurrent callers could both pass this
            // check; the second pulse is harmless.
            if (this._shutDown)
                return;

            this._shutDown = true;

            // Wake the work thread so it can exit
            lock (m_workItemQueue)
                System.Threading.Monitor.Pulse(m_workItemQueue);
        }

        /// <summary>
        /// Used to wait for all pending notifications - tests with timeout
        /// Returns TRUE if messages have been delivered, FALSE if try again
        /// </summary>
        /// <param name="timeOut">Number of milliseconds to wait</param>
        /// <returns>True if messages have been delivered, false otherwise</returns>
        public bool WaitForNotifications(int timeOut)
        {
            return WaitForNotifications(timeOut, false);
        }

        /// <summary>
        /// Waits for all pending notifications, optionally sleeping.
        /// </summary>
        /// <param name="timeOut">The time out.</param>
        /// <param name="waitForTimeOut">if set to <c>true</c> [wait for time out].</param>
        /// <returns></returns>
        public bool WaitForNotifications(int timeOut, bool waitForTimeOut)
        {
            // Posts a marker to the UI context; once it runs, every delivery posted before it has
            // run, because posts are handled in order. With no context it is signalled at once.
            var evt = new ManualResetEvent(false);

            Action action = () => { evt.Set(); };

            if (m_syncContext != null)
                m_syncContext.Post(c => action(), null);
            else
                action();

            bool result = evt.WaitOne(timeOut);

            if (waitForTimeOut)
            {
                // Each extra round sleeps timeOut and then waits up to timeOut again on an event
                // already set, so it ends only when the queue is empty or a wait fails; Count is
                // read without the lock.
                while (result && m_workItemQueue.Count > 0)
                {
                    System.Threading.Thread.Sleep(timeOut);
                    result = evt.WaitOne(timeOut);
                }
            }

            // Only close once signalled, the posted action may still run later
            if (result)
                evt.Close();

            return result;
        }

        /// <summary>
        /// Sets whether to use a thread or not
        /// </summary>
        public static bool UseThread
        {
            set
            {
                s_useThread = value;
            }
        }

        /// <summary>
        /// Processes messages from the Notification Queue
        /// </summary>
        private void ProcessWorkItem()
        {
            // UseThread is static, so setting it false stops the worker of every manager, but only
            // after its current item, since the flag is read once per loop.
            while (s_useThread)
            {
                if (this._shutDown)
                    break;

                WorkItem workItem;
                lock (m_workItemQueue)
                {
                    // The loop guards against spurious wake-ups and against a pulse from ShutDown
                    // with nothing queued.
                    while (m_workItemQueue.Count == 0)
                    {
                        if (this._shutDown)
                            return;
                        // Wait releases the lock while parked, so EnqueueWorkItem and ShutDown can
                        // take it.
                        Monitor.Wait(m_workItemQueue);
                    }
                    workItem = m_workItemQueue.Dequeue();
                }
                try
                {
                    // Delivery runs outside the lock so publishers are not blocked while
                    // subscribers are called.
                    DeliverNotification(workItem);
                }
                catch (Exception e)
                {
                    // Keep the work thread alive
                    System.Diagnostics.Trace.WriteLine(e);
                }
                finally
                {
                    // Release the work item once it has been handled
                    workItem.Dispose();
                }
            }
        }

        /// <summary>
        /// Adds a work item to the queue and wakes the work thread
        /// </summary>
        /// <param name="workItem">The work item to queue</param>
        private void EnqueueWorkItem(WorkItem workItem)
        {
            lock (m_workItemQueue)
            {
                m_workItemQueue.Enqueue(workItem);
                Monitor.Pulse(m_workItemQueue);
            }
        }

        /// <summary>
        /// Dispatches the message to the subscribers of its topic
        /// </summary>
        /// <param name="workItem"></param>
        private void DeliverNotification(WorkItem workItem)
        {
            var topic = LookupTopic(workItem.Message.TopicName);
            if (topic == null)
                return;

            var message = workItem.Message;
            // The message is copied into a local so the closure does not hold the work item, which
            // may be disposed before the posted action runs.
            Action action = () => topic.Deliver(message);

            if (m_syncContext != null)
                m_syncContext.Post(DoWork, action);
            else
                action();
        }

        private void DoWork(object o)
        {
            ((Action)o)();
        }

        /// <summary>
        /// Returns a list of the topic names known.
        /// </summary>
        /// <returns>A List of strings containing the topic names</returns>
        public virtual string[] GetTopicNames()
        {
            var tList = new List<string>();
            foreach (var t in Topic.LookupAllTopics(this))
                tList.Add(t.TopicName);
            tList.Sort();
            return tList.ToArray();
        }

        private Topic LookupTopic(string topicName)
        {
            return Topic.LookupTopic(topicName, this);
        }

        private List<string> GetTopicNames(Topic topic)
        {
            var tList = new List<string>();
            if (topic != null)
            {
                foreach (var t in Topic.LookupAllTopics(this))
                {
                    // Matches on exact runtime type, so subclasses of the given topic's type are
                    // excluded.
                    if (t.GetType() == topic.GetType())
                        tList.Add(t.TopicName);
                }
            }
            return tList;
        }

        private bool HasSubscriber(Wc.ICore.ISubscriber subscriber, Topic topic)
        {
            return topic.ContainsSubscriber(subscriber);
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Stops the work thread, then disposes and clears the pending work items.
                ShutDown();
                lock (m_workItemQueue)
                {
                    foreach (WorkItem item in m_workItemQueue)
                        item.Dispose();
                    m_workItemQueue.Clear();
                }
            }
        }
        #endregion
    }
}
