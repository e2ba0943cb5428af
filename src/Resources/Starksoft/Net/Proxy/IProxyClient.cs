using System;
using System.Net.Sockets;

namespace Starksoft.Net.Proxy
{
	public interface IProxyClient
	{
		event EventHandler<CreateConnectionAsyncCompletedEventArgs> CreateConnectionAsyncCompleted;
		string ProxyHost { get; set; }
		int ProxyPort { get; set; }
		string ProxyName { get; }
		TcpClient TcpClient { get;  set; }
		Exception AsyncException { get; }

		/// <summary>
		/// Performs the work of the proxy which is forwarding a TCP connect request to the destination host
		/// on the destination port.
		/// </summary>
		/// <param name="destinationHost">The IP or FQN address of the destination host.</param>
		/// <param name="destinationPort">The destination port number.</param>
		/// <returns>Returns a tcp client connection to the destination host and port.</returns>
		/// <exception cref="System.Net.Sockets.SocketException">Thrown when a socket error occurs when connecting to destination and client.</exception>
		/// <exception cref="Starksoft.Net.Proxy.ProxyException">Thrown when a proxy error occurs.</exception>
		TcpClient CreateConnection(string destinationHost, int destinationPort);
		void CreateConnectionAsync(string destinationHost, int destinationPort);
	}
}
