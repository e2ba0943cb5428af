/*
 * Reads the remote IP address and port of a connected TcpClient as strings, giving an empty string
 * when the endpoint can't be read but throwing for a null client. Also defines a set of
 * short-valued error codes.
 */
namespace Resources {
    internal static class RemoteEndpointInfo {
        internal static string GetRemoteAddress(System.Net.Sockets.TcpClient client) {
            if (client == null) {
                throw new System.ArgumentNullException(ResourceStringReader.ReadString(69968));
            }
            string address = "";
            // Any exception from reading or casting the endpoint is swallowed, so callers get an
            // empty string instead.
            try {
                address = ((System.Net.IPEndPoint)client.Client.RemoteEndPoint).Address.ToString();
            } catch {
            }
            return address;
        }
        internal static string GetRemotePort(System.Net.Sockets.TcpClient client) {
            if (client == null) {
                throw new System.ArgumentNullException(ResourceStringReader.ReadString(69968));
            }
            string result = "";
            try {
                int port = ((System.Net.IPEndPoint)client.Client.RemoteEndPoint).Port;
                // The invariant culture keeps the output culture-independent; for example, port
                // 8080 yields "8080".
                result = port.ToString((System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture);
            } catch {
            }
            return result;
        }
    }
}
namespace TorviLor {
    /// <summary>
    /// Zero means success and each nonzero value names a distinct failure.
    /// </summary>
    internal enum SessionMgrErrorID : short {
        EID_SUCCESS = 0,
        EID_UNSUPPORTED_PROTOCOL_VERSION = 1,
        EID_UNSUPPORTED_SESSION_TYPE = 2,
        EID_UNSUPPORTED_SESSION_OPTIONS = 3,
        EID_BAD_SESSION = 4,
        EID_FAILURE = 5,
        EID_TAMPER_DETECTED = 6,
    }
}
