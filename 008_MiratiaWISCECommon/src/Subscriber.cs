using Miratia.WISCE.Common.ICore;

namespace Miratia.WISCE.Common
{
    public class Subscriber : ISubscriber
    {
        public Subscriber( object owner, string name )
        {
            Owner = owner;
            Name = name;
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
    }
}
