/*
 * A subscriber that carries an owner, a name, a flag for whether it receives messages, and a
 * single MessageHandler. The OnMessageReceived event lets handlers of its own delegate type be
 * attached to OnMessage by rebinding their target and method as a MessageHandler.
 */
using Miratia.WISCE.Common.ICore;

namespace Miratia.WISCE.Common
{
    public class Subscriber : ISubscriber
    {
        public delegate void MessageReceivedHandler(object sender, ITopicMessage message);

        public Subscriber()
            : this(null, null)
        {
        }

        public Subscriber( object owner, string name )
        {
            Owner = owner;
            Name = name;
            // New subscribers receive messages by default.
            ReceiveMessages = true;
        }

        public object Owner
        {
            get;
            private set;
        }

        public string Name
        {
            get;
            set;
        }

        public bool ReceiveMessages
        {
            get;
            set;
        }

        public MessageHandler OnMessage
        {
            get;
            set;
        }

        public event MessageReceivedHandler OnMessageReceived
        {
            // Removal builds a delegate with the same target and method, which compares equal to
            // the one added, so -= detaches it.
            add { OnMessage += (MessageHandler)System.Delegate.CreateDelegate(typeof(MessageHandler), value.Target, value.Method); }
            remove { OnMessage -= (MessageHandler)System.Delegate.CreateDelegate(typeof(MessageHandler), value.Target, value.Method); }
        }

        public virtual void Dispose()
        {
        }
    }
}
