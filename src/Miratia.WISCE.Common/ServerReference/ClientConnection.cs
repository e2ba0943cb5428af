namespace Miratia.WISCE.Common.ServerReference
{
    /// <summary>
    /// How this machine reaches a remote WISCE server: its own address and port, the server, and
    /// whether RSA encryption is used.
    /// </summary>
    public class WISCEServerConnange
    {
        public string IPAddress { get; set; }
        public int Port { get; set; }
        public string Server { get; set; }
        public bool UseRsa { get; set; }
    }

    /// <summary>
    /// The server connection in use, kept in the registry for the next start.
    /// </summary>
    public static class ClientConnection
    {
        private const string RootKey = "HKEY_CURRENT_USER";
        private const string SubKey = @"SOFTWARE\Miratia Microelectronics\WISCE\Server";

        public static WISCEServerConnange Connection { get; set; }

        public static void SaveConnection(WISCEServerConnange connection)
        {
            RegistryAccess.Write(RootKey, SubKey, "IPAddress", connection.IPAddress);
            RegistryAccess.Write(RootKey, SubKey, "Port", connection.Port);
            RegistryAccess.Write(RootKey, SubKey, "Server", connection.Server);
            RegistryAccess.Write(RootKey, SubKey, "UseRsa", connection.UseRsa ? 1 : 0);
        }
    }
}
