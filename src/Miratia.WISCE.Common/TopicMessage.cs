/*
 * A message passed between publishers and subscribers, carrying a topic name, a payload, the
 * sender and optional extra parameters. All properties are settable, and the parameterless
 * constructor leaves them all null.
 */
using System;
using Miratia.WISCE.Common.ICore;

namespace Miratia.WISCE.Common
{
    public class TopicMessage : ITopicMessage
    {
        public TopicMessage()
            : base()
        {
        }

        public TopicMessage(object sender)
        {
            this.Sender = sender;
        }

        public TopicMessage(object sender, string topicName, object message)
        {
            this.Sender = sender;
            this.TopicName = topicName;
            this.Message = message;
        }
        
        
        public string TopicName { get; set; }

        public object Message { get; set; }

        public object Sender { get; set; }

        public object[] Parameters { get; set; }

        /// <summary>
        /// Throws NullReferenceException when Sender is null; GetMessageType behaves the same way
        /// for Message.
        /// </summary>
        public Type GetSenderType
        {
            get { return this.Sender.GetType() ; }
        }

        public Type GetMessageType
        {
            get { return this.Message.GetType(); }
        }
    }
}
