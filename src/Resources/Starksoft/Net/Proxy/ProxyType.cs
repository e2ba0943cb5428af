/*
 * Lists the proxy protocols; None, being first, is the zero default.
 */
namespace Starksoft.Net.Proxy
{
	public enum ProxyType
	{
        None,
		Http,
		Socks4,
		Socks4a,
		Socks5

	}
}
