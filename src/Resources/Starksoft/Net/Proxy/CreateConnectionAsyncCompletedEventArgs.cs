using System;
using System.Net.Sockets;

namespace Starksoft.Net.Proxy
{
    /// <summary>
    /// Class to hold event arguments for the CreateConnectionAsyncCompleted event.
    /// </summary>
    public class CreateConnectionAsyncCompletedEventArgs : EventArgs
    {
        private string _destinationHost;
        private int _destinationPort;
        private TcpClient _tcpClient;

        /// <summary>
        /// Instantiates the object with the hostname and port for tracking
        /// purposes.
        /// </summary>
        /// <param name="destinationHost">The IP or FQN address of the destination host.</param>
        /// <param name="destinationPort">The destination port number.</param>
        public CreateConnectionAsyncCompletedEventArgs(string destinationHost, int destinationPort)
        {
            _destinationHost = destinationHost;
            _destinationPort = destinationPort;
        }

        /// <summary>
        /// The TcpClient connection that was created.
        /// </summary>
        public TcpClient TcpClient
        {
            get { return _tcpClient; }
            set { _tcpClient = value; }
        }

        /// <summary>
        /// The original destination host passed to the CreateConnectionAsync method.
        /// </summary>
        public string DestinationHost
        {
            get { return _destinationHost; }
        }

        /// <summary>
        /// The original destination port passed to the CreateConnectionAsync method.
        /// </summary>
        public int DestinationPort
        {
            get { return _destinationPort; }
        }
    }
}
