using System;
using System.Net;
using System.Net.Sockets;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Collections.Generic;

namespace VelriVia
{
    /// <summary>
    /// Communication interface for the eDelivery client.
    /// </summary>
    public interface IComm : IDisposable
    {
        #region Utility methods

        /// <summary>
        /// Resets all the configuration values to their defaults.
        /// </summary>
        void Reset();

        /// <summary>
        /// Boolean indicator for whether another process is currently being executed.
        /// </summary>
        bool Busy { get; }

        #endregion

        #region HTTP connection details

        /// <summary>
        /// HTTP/HTTPS server URL for eDelivery requests.
        /// </summary>
        string Server { get; set;}

        /// <summary>
        /// HTTP verb used ("POST" or "GET").  Any other value defaults to "POST".  POST is normally used
        /// unless the server is not handling POST requests appropriately.
        /// </summary>
        string Verb { get; set;}

        /// <summary>
        /// Indicates the requested version of the ElvavelServerProtocol to use.  See the
        /// VelriVia.ElvavelServerProtocolVersions class for the currently supported versions and their
        /// exact values.
        /// The value returned is the actual protocol version being used, which may be different
        /// from the requested version.
        /// </summary>
        Version ProtocolVersion { get; set;}

        /// <summary>
        /// Indicates whether to use passive mode to transfer files via FTP run through USAS 
        /// HTTP proxy server.  Passive mode setting is active when the server URL scheme is
        /// FTP, FTPS or FTPES.  Active/Passive FTP modes not applicable to HTTP file transfers.
        /// </summary>
        bool UsePassiveMode { get; set;}

        /// <summary>
        /// Indicates whether to use default NT authentication credentials (e.g. network logon
        /// credentials) as credentials for access to the HTTP(S) server.
        /// If true, all supplied client credentials are ignored.
        /// </summary>
        bool UseDefaultCredentials { get; set; }

        /// <summary>
        /// Provides username and password credentials for Basic, NTLM and other authorization
        /// processes required by an IIS server.  If UseDefaultCredentials is true, any supplied
        /// credentials are ignored.
        /// </summary>
        ICredentials Credentials { get; set; }

        /// <summary>
        /// The proxy to the server.
        /// </summary>
        ProxyType ProxyType { get; set; }

        /// <summary>
        /// The server name (IP address or hostname) of the proxy server.
        /// </summary>
        string ProxyServer { get; set; }

        /// <summary>
        /// Indicates whether to bypass the proxy in the case
        /// that the ProxyServer name is a local IP.
        /// </summary>
        bool ProxyBypassLocal { get; set; }

        /// <summary>
        /// List of hostnames that are *not* to
        /// use the proxy server when contacting.
        /// </summary>
        string[] ProxyBypassList { get; set; }
        bool ProxyUseDefaultCredentials { get; set; }
        ICredentials ProxyCredentials { get; set; }
        string UserID {get;set;}
        string Password {set;}

        /// <summary>
        /// Collection of 0 or more client certificates to support certificate-based
        /// client authentication.  If UseDefaultCredentials is true, any supplied
        /// credentials are ignored.
        /// When using this, will also need to set up a trusted Root CA certificate.
        /// Note: This feature is not available for clients in .NET CF 2.0 and earlier.
        /// </summary>
        X509Certificate2Collection ClientCertificates { get; set; }

        /// <summary>
        /// Path of the local folder that contains the client certificates to support certificate-based
        /// client authentication.  Files ending in .cer will be added to the ClientCertificates
        /// collection.  The files and folder must have read access allowed within the program's
        /// run context.
        /// </summary>
        string ClientCertificatePath { get; set; }

        /// <summary>
        /// Certificate name for a client certificate located in the machine's
        /// CurrentUser certificate store.  Simple names for code or normal client certificates or
        /// full distinguished names for code signing certificates and other certificates
        /// can be used as the criteria.  A valid name
        /// will allow the client certificate to be used to support certificate-based
        /// client authentication.  The certificate store must have read access allowed within the
        /// program's run context.
        /// </summary>
        string ClientCertificateName { get; set; }

        /// <summary>
        /// Maximum number of redirects to attempt - helps prevent infinite loop.
        /// Defaults to 50 times.
        /// </summary>
        uint MaxRedirect { get; set; }

        /// <summary>
        /// Additional header information to be supplied with the POST request.
        /// The dictionary key is the Header label, while the dictionary value is the
        /// corresponding header value.
        /// A typical use could be as follows:
        /// Key = "Content-Type", Value = "application/x-www-form-urlencoded"
        /// </summary>
        Dictionary<string, string> AdditionalHttpHeaders { get; set; }

        /// <summary>
        /// Number of seconds to wait before timing out when connecting to the URL.
        /// Used with the .NET Framework and .NET Framework for Compact Framework 3.5 and later.  Can be set to null for infinite timeout.
        /// </summary>
        uint? ConnectTimeout { get;set;}

        /// <summary>
        /// Number of seconds to wait before timing out when reading from the URL.
        /// Used with the .NET Framework and .NET Framework for Compact Framework 3.5 and later.  Can be set to null for infinite timeout.
        /// </summary>
        uint? ReadTimeout { get;set;}

        /// <summary>
        /// Maximum number of bytes per second to transfer over the connection.  Used to reduce AC cell card usage costs.
        /// Set to 0 or less to indicate use the maximum possible rate.  Approximate number of bytes are transferred
        /// in one second intervals.  If upload and/or download transfer rates are not normal, increase or decrease this value.
        /// If using a proxy connection, not all packets may get throttled as only TCP packets arriving at the proxy
        /// server from the client will be throttled.
        /// </summary>
        long MaxTransferRate { get; set; }

        #endregion

        #region eDelivery Message Methods

        /// <summary>
        /// Send a request synchronously to the FlexNet Operations server to retrieve information.
        /// </summary>
        /// <param name="request">The binary message request.</param>
        /// <param name="response">The binary message response.</param>
        void SendBinaryMessage( byte[] request, out byte[] response);

        #endregion

        #region File transfer - third party

        /// <summary>
        /// Download a file synchronously from the URL specified in a client's
        /// manifest (.artifact) file.  This function can use either HTTP or FTP
        /// as the transfer mechanism, depending on the implementation.
        /// </summary>
        /// <param name="filePath">File path, e.g. /front/folder/file.ext
        /// Note: The leading slash applies to all transfer types and vendors.</param>
        /// <param name="fileName">File name on server, e.g. file.ext</param>        
        /// <param name="statusDelegate">The progress status delegate.  Null if none.</param>
        /// <param name="statusUserData">The user data to provide for the progress status delegate.</param>
        /// <param name="downloadedFile">Full path of the local downloaded file.</param>
        /// <param name="fileExists">Indicates whether the file exists or not on the server.</param>
        void DownloadFile(
            string filePath,
            string fileName,
            DownloadStatusDelegate statusDelegate,
            object statusUserData,
            out string downloadedFile,
            out bool fileExists);

        /// <summary>
        /// Downloads a file with specific ranges of bytes synchronously from a file using ranged
        /// download technique.  If a starting byte value is not specified, all bytes from
        /// "end" to the end of the file will be sent.  If an optional ending byte value is
        /// not specified, all bytes from the file starting position is returned.
        /// Supports resume/roaming download.
        /// Use only when connection has no parent USAS infrastructure.
        /// </summary>
        /// <param name="targetFile">Local, existing destination file to download bytes to.  Downloading
        /// always appends bytes to the end of the file.</param>
        /// <param name="rangeStart">Starting byte which is first file byte to download; null if start byte position not known.</param>    
        /// <param name="rangeEnd">Ending byte which is 1 beyond end of byte stream to retrieve; null if end byte position not known.</param>    
        /// <param name="lastModified">The last modified date of the remote file.  This value
        /// is checked against last known modified time from the previous download to the file
        /// and throws an error if they do not match.  If file does not exist, this value
        /// is not checked.</param>
        /// <param name="statusDelegate">The progress status delegate.  Null if none.</param>
        /// <param name="statusUserData">The user data to provide for the progress status delegate.</param>
        void DownloadBytesToFile(
            string targetFile,
            long? rangeStart,
            long? rangeEnd,
            DateTime lastModified,
            DownloadStatusDelegate statusDelegate,
            object statusUserData);
        
        /// <summary>
        /// Downloads a file's byte array with specific ranges of bytes synchronously from a file
        /// using ranged download technique.
        /// If a starting byte value is not specified, all bytes from
        /// "end" to the end of the file will be sent.  If an optional ending byte value is
        /// not specified, all bytes from the file starting position is returned.
        /// Supports resume/roaming download.
        /// Use only when connection has no parent USAS infrastructure.
        /// </summary>
        /// <param name="rangeStart">Starting byte which is first file byte to download; null if start byte position not known.</param>    
        /// <param name="rangeEnd">Ending byte which is 1 beyond end of byte stream to retrieve; null if end byte position not known.</param>    
        /// <param name="statusDelegate">The progress status delegate.</param>    
        /// <param name="statusUserData">The user data to provide for the progress status delegate.</param>    
        /// <param name="downloadBytes">Byte array representing the blocks of bytes received.</param>
        void DownloadBytes(
            long? rangeStart,
            long? rangeEnd,
            DownloadStatusDelegate statusDelegate,
            object statusUserData,
            out byte[] downloadBytes);

        #endregion

        #region File transfer - generic

        /// <summary>
        /// Uploads a file synchronously to the upload URL specified in a client's
        /// manifest (.artifact) file.  This function can use either HTTP or FTP
        /// as the transfer mechanism, depending on the implementation.
        /// </summary>
        /// <param name="filePath">File directory path (relative to upload root folder),
        /// e.g. /folder/subfolder</param>
        /// <param name="fileName">File name on local machine and user-part of filenaming
        /// convention for the FlexNet file upload process to the FlexNet file location,
        /// e.g. file.ext</param>
        /// <param name="policy">Uploads file by the specified overwrite policy.</param>
        /// <param name="statusDelegate">The progress status delegate.  Null if none.</param>
        /// <param name="statusUserData">The user data to provide for the progress status delegate.</param>
        /// <param name="uploadLocation">Relative path and final filename of the uploaded file.</param>
        void UploadFile(
            string filePath, 
            string fileName, 
            UploadOverwritePolicy policy,
            UploadStatusDelegate statusDelegate,
            object statusUserData,
            out string uploadLocation);

        #endregion

    }
}
