using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Miratia.WISCE.Common
{
    /// <summary>
    /// Connection data for WISCE-SE™/WISCE-LE™ being connected to uBridge™/uSDA™ ("bridge") devices
    /// </summary>
    /// <remarks>
    /// Contains all details for looking up MiratiaMicro bridge devices on the network based on their
    /// composite bridge IDs. The parameters can be streamed to/from a system user settings store 
    /// for future reuse. 
    /// </remarks>
    public class WISCEBridgeParameters : CommunicationParameters
    {
        /// <summary>
        /// Relaxed retries and timeouts for lower traffic environments
        /// </summary>
        private const int LOW_RETRIES = 6;
        private const int LOW_CONNECT_TIMEOUT = 1000000; // = 1 sec
        private const int LOW_READ_TIMEOUT = 2000000; // = 2 secs

        /// <summary>
        /// Relaxed retries and timeouts for higher traffic environments (ie Digital System Bus)
        /// </summary>
        private const int HIGH_RETRIES = 6;
        private const int HIGH_CONNECT_TIMEOUT = 1000000; // = 1 sec
        private const int HIGH_READ_TIMEOUT = 100000000; // = 100 secs

        /// <summary>
        /// Default host value
        /// </summary>
        public const string DEFAULT_HOST = "127.0.0.1";
        /// <summary>
        /// Default TCP/IP port value
        /// </summary>
        public const ushort DEFAULT_PORT = 22349;

        /// <summary>
        /// Default value in microseconds for connecting to a device
        /// </summary>
        public const int DEFAULT_CONNECT_TIMEOUT = 1000000; // = 1 sec
        /// <summary>
        /// Default value in microseconds for a device reading
        /// </summary>
        public const int DEFAULT_READ_TIMEOUT = 2000000; // = 2 secs

        /// <summary>
        /// Default value in microsecond to flush socket (number is semi-arbitrary)
        /// </summary>
        public const int DEFAULT_RECV_DATA_TIMEOUT = 100;

        /// <summary>
        /// Default value for number of retries
        /// </summary>
        public const int DEFAULT_RETRIES = 6;
        /// <summary>
        /// Default base number of milliseconds to wait before retrying
        /// </summary>
        public const int DEFAULT_RETRY_PAUSE = 10;
        /// <summary>
        /// Default multplier for retry exponential backoff algorithm
        /// </summary>
        public const int DEFAULT_RETRY_MULTIPLIER = 2;

        /// <summary>
        /// The IP address/server name on which the bridge is running
        /// </summary>
        private string m_WISCEBridgeHost;
        /// <summary>
        /// The port on which the server is running
        /// </summary>
        private ushort m_WISCEBridgePort;
        /// <summary>
        /// The timeout length to apply when connecting to the bridge
        /// </summary>
        private int m_ConnectTimeout;
        /// <summary>
        /// The timeout length to apply when waiting for data to be read from the bridge
        /// </summary>
        private int m_ReadTimeout;
        /// <summary>
        /// The timeout length to apply when waiting for data from the bridge
        /// </summary>
        private int m_ReceiveTimeout;
        /// <summary>
        /// The number of times to retry a failed transfer
        /// </summary>
        private int m_RetryCount;
        /// <summary>
        /// The base number of milliseconds to wait before retrying a failed transfer
        /// </summary>
        private int m_BaseRetryPause;

        /// <summary>
        /// The collection of devices
        /// </summary>
        protected List<DeviceData> m_devices;

        /// <summary>
        /// Data describing a single device
        /// </summary>
        public class DeviceData
        {
            /// <summary>
            /// Device address on the bridge
            /// </summary>
            /// <remarks>Range is assumed to be between 0 and 255</remarks>
            public int DeviceAddress { get; set; }

            /// <summary>
            /// The device identifier
            /// </summary>
            public int DeviceID { get; set; }

            /// <summary>
            /// The bridge ID of the device
            /// </summary>
            public string BridgeID { get; set; }

            /// <summary>
            /// Human-friendly name of device
            /// </summary>
            public string DeviceName { get; set; }

            /// <summary>
            /// Constructor: populates device properties
            /// </summary>
            /// <param name="address">The device address on the bridge</param>
            /// <param name="id">The device identifier</param>
            /// <param name="bridgeId">The bridge identifier</param>
            /// <param name="name">The user friendly name of the device</param>
            public DeviceData(int address, int id, string bridgeId, string name)
            {
                DeviceAddress = address;
                DeviceID = id;
                BridgeID = bridgeId;
                DeviceName = name;
            }
        }// Class DeviceData

        /// <summary>
        /// Default constructor: populates with default connection details
        /// </summary>
        public WISCEBridgeParameters()
            : base()
        {
            transportType = WM_TRANSPORT_TYPE.WM_PORT_TCPIP;
            SetDefaults();
        }

        /// <summary>
        /// Constructor: populates connection details from a settings string
        /// </summary>
        /// <param name="settingsString">A transport settings string formatted as [host]:[port]{?[name=value]{&amp;[name=value]}}</param>
        public WISCEBridgeParameters(string settingsString)
            : this()
        {
            ChangeSettings(settingsString);
        }

        /// <summary>
        /// Constructor: populates connection details from an existing parameters collection
        /// </summary>
        /// <param name="other">An other collection to copy settings from</param>
        public WISCEBridgeParameters(CommunicationParameters other)
            : base(other)
        {
            transportType = WM_TRANSPORT_TYPE.WM_PORT_TCPIP;

            if (other is WISCEBridgeParameters)
            {
                WISCEBridgeParameters wisceBridgeParameter = (WISCEBridgeParameters)other;
                Host = wisceBridgeParameter.Host;
                Port = wisceBridgeParameter.Port;
                ConnectTimeout = wisceBridgeParameter.ConnectTimeout;
                ReadTimeout = wisceBridgeParameter.ReadTimeout;
                RetryCount = wisceBridgeParameter.RetryCount;
                BaseRetryPause = wisceBridgeParameter.BaseRetryPause;
                ReceiveTimeout = wisceBridgeParameter.ReceiveTimeout;
                deviceAddress = other.deviceAddress;

                if (wisceBridgeParameter.Devices != null)
                {
                    foreach (DeviceData dd in wisceBridgeParameter.Devices)
                    {
                        Devices.Add(new DeviceData(dd.DeviceAddress, dd.DeviceID, dd.BridgeID, dd.DeviceName));
                    }
                }
            }
            else
            {
                SetDefaults();
            }
        }

        /// <summary>
        /// Constructor: populates connection details from an existing parameters collection
        /// </summary>
        /// <param name="other">An other collection to copy settings from</param>
        /// <param name="settingsString">A transport settings string formatted as [host]:[port]{?[name=value]{&amp;[name=value]}}</param>
        public WISCEBridgeParameters(CommunicationParameters other, string settingsString)
            : this(other)
        {
            ChangeSettings(settingsString);
        }

        /// <summary>
        /// Hostname on which bridge is running
        /// </summary>
        /// <remarks>Can be name or IP address</remarks>
        public string Host
        {
            get
            {
                return m_WISCEBridgeHost;
            }
            set
            {
                if (value != m_WISCEBridgeHost)
                {
                    m_WISCEBridgeHost = value;
                }
            }
        }

        /// <summary>
        /// The name of the system, this machine's address towards the server, and whether the
        /// connection to the server is encrypted
        /// </summary>
        public string systemName { get; set; }
        public string localIpAddr { get; set; } = DEFAULT_HOST;
        public bool encryptionEnabled { get; set; }

        /// <summary>
        /// The port on which the server is running
        /// </summary>
        public ushort Port
        {
            get
            {
                return m_WISCEBridgePort;
            }
            set
            {
                if (value != m_WISCEBridgePort)
                {
                    m_WISCEBridgePort = value;
                }
            }
        }

        /// <summary>
        /// The settings string consisting of the current connection paremeters
        /// </summary>
        public string SettingsString
        {
            get
            {
                return string.Format("{0}:{1}?ConnectTimeout={2}&ReadTimeout={3}&RetryCount={4}&BaseRetryPause={5}&ReceiveTimeout={6}", m_WISCEBridgeHost, m_WISCEBridgePort,
                    m_ConnectTimeout, m_ReadTimeout, m_RetryCount, m_BaseRetryPause, m_ReceiveTimeout);
            }
        }

        /// <summary>
        /// The timeout setting to use when connecting to the bridge
        /// </summary>
        /// <remarks>The timeout should be set to a sufficiently high level to ensure that connections to the server do not
        /// fail due to connection time-outs under heavy load.</remarks>
        public int ConnectTimeout
        {
            get
            {
                return m_ConnectTimeout;
            }
            set
            {
                if (value != m_ConnectTimeout)
                {
                    m_ConnectTimeout = value;
                }
            }
        }

        /// <summary>
        /// The timeout setting to use when reading from the bridge
        /// </summary>
        /// <remarks>The timeout should be set to a sufficiently high level to ensure that responses from the
        /// server do not fail due to read time outs under heavy load, especially when a command results in a
        /// memory dump.</remarks>
        public int ReadTimeout
        {
            get
            {
                return m_ReadTimeout;
            }
            set
            {
                if (value != m_ReadTimeout)
                {
                    m_ReadTimeout = value;
                }
            }
        }

        /// <summary>
        /// The timeout setting to use when receiving partial data from the bridge
        /// </summary>
        public int ReceiveTimeout
        {
            get
            {
                return m_ReceiveTimeout;
            }
            set
            {
                if (value != m_ReceiveTimeout)
                {
                    m_ReceiveTimeout = value;
                }
            }
        }

        /// <summary>
        /// The number of times to retry a faiiled transfer
        /// </summary>
        public int RetryCount
        {
            get
            {
                return m_RetryCount;
            }
            set
            {
                if (value != m_RetryCount)
                {
                    m_RetryCount = value;
                }
            }
        }

        /// <summary>
        /// The base number of milliseconds to wait before retrying a failed transfer
        /// </summary>
        public int BaseRetryPause
        {
            get
            {
                return m_BaseRetryPause;
            }
            set
            {
                if (value != m_BaseRetryPause)
                {
                    m_BaseRetryPause = value;
                }
            }
        }

        /// <summary>
        /// The retry multiplier value for exponential backoff
        /// </summary>
        public int RetryMultiplier
        {
            get
            {
                return DEFAULT_RETRY_MULTIPLIER;
            }
        }

        /// <summary>
        /// Accessor for devices list
        /// </summary>
        List<DeviceData> Devices
        {
            get
            {
                if (m_devices == null)
                {
                    m_devices = new List<DeviceData>();
                }
                return m_devices;
            }
        }

        /// <summary>
        /// # of devices avaliable
        /// </summary>
        public int NumberOfDevices
        {
            get
            {
                return (Devices.Count);
            }
        }

        /// <summary>
        /// Array of names (strings)  
        /// </summary>
        public string[] DeviceNames
        {
            get
            {
                List<string> theNames = new List<string>();

                foreach (DeviceData dd in Devices)
                {
                    theNames.Add(dd.DeviceName);
                }

                return theNames.ToArray();
            }
        }

        /// <summary>
        /// Array of IDs (ints) corresponding elementwise to DeviceNames
        /// </summary>
        public int[] DeviceIDs
        {
            get
            {
                List<int> theIDs = new List<int>();

                foreach (DeviceData dd in Devices)
                {
                    theIDs.Add(dd.DeviceID);
                }

                return theIDs.ToArray();
            }
        }

        /// <summary>
        /// Collection of connected devices
        /// </summary>
        public DeviceData[] ConnectedDevices
        {
            get { return Devices.ToArray();}
        }

        /// <summary>
        /// Set the connection settings to their defaults
        /// </summary>
        private void SetDefaults()
        {
            m_WISCEBridgeHost = DEFAULT_HOST;
            m_WISCEBridgePort = DEFAULT_PORT;
            m_RetryCount = DEFAULT_RETRIES;
            m_ConnectTimeout = DEFAULT_CONNECT_TIMEOUT;
            m_ReadTimeout = DEFAULT_READ_TIMEOUT;
            m_BaseRetryPause = DEFAULT_RETRY_PAUSE;
            m_ReceiveTimeout = DEFAULT_RECV_DATA_TIMEOUT;
        }

        /// <summary>
        /// Set the TCP/IP settings to lower values that are more appropriate for low traffic environments
        /// </summary>
        public void SetTCPIPTimeoutsLow()
        {
            m_RetryCount = LOW_RETRIES;
            m_ConnectTimeout = LOW_CONNECT_TIMEOUT;
            m_ReadTimeout = LOW_READ_TIMEOUT;
        }

        /// <summary>
        /// Set the TCP/IP settings to higher values that are more appropriate for high traffic environments
        /// </summary>
        public void SetTCPIPTimeoutsHigh()
        {
            m_RetryCount = HIGH_RETRIES;
            m_ConnectTimeout = HIGH_CONNECT_TIMEOUT;
            m_ReadTimeout = HIGH_READ_TIMEOUT;
        }

        /// <summary>
        /// Updates the parameters collection from a string
        /// </summary>
        /// <param name="settingsString">A transport settings string formatted as [host]:[port]{?[name=value]{&amp;[name=value]}}</param>
        private void ChangeSettings(string settingsString)
        {
            Dictionary<string, string> settings = ParseFromString(settingsString);
            string s;
            if (settings.TryGetValue("host", out s))
            {
                Host = s;
            }

            int i;
            ushort p;
            if (settings.TryGetValue("port", out s))
            {
                if (ushort.TryParse(s, out p))
                    Port = p;
            }

            if (settings.TryGetValue("ConnectTimeout", out s))
            {
                if (Int32.TryParse(s, out i))
                    ConnectTimeout = i;
            }

            if (settings.TryGetValue("ReadTimeout", out s))
            {
                if (Int32.TryParse(s, out i))
                    ReadTimeout = i;
            }

            if (settings.TryGetValue("RetryCount", out s))
            {
                if (Int32.TryParse(s, out i))
                    RetryCount = i;
            }

            if (settings.TryGetValue("BaseRetryPause", out s))
            {
                if (Int32.TryParse(s, out i))
                    BaseRetryPause = i;
            }

            if (settings.TryGetValue("ReceiveTimeout", out s))
            {
                if (Int32.TryParse(s, out i))
                    ReceiveTimeout = i;
            }
        }

        /// <summary>
        /// Update the address mapping for the devices already in the list
        /// </summary>
        /// <param name="oldAddress">The old device address</param>
        /// <param name="newAddress">The new device address</param>
        public void UpdateAddressMapping(int oldAddress, int newAddress)
        {
            foreach (DeviceData dd in Devices)
            {
                if (oldAddress == dd.DeviceAddress)
                {
                    dd.DeviceAddress = newAddress;
                }
            }
        }

        /// <summary>
        /// Encodes the object as a connection settings string
        /// </summary>
        /// <returns>The host, followed by the port if it is not the default port</returns>
        override public string ToString()
        {
            string returnValue = Host;

            if (DEFAULT_PORT != Port)
                returnValue = returnValue + ":" + Port.ToString();

            return returnValue;
        }

        /// <summary>
        /// Parses a transport setting string
        /// </summary>
        /// <param name="settingsString">The settings string to parse</param>
        /// <returns>A collection of settings name/values</returns>
        private Dictionary<string, string> ParseFromString(string settingsString)
        {
            Dictionary<string, string> settings = new Dictionary<string, string>();

            Match m = Regex.Match(settingsString,
                "^(?<host>[^:?]+)(:(?<port>[^?]+))?(\\?((?<key>[^=]+)=(?<value>[^&]+)(&)?)*)?$");

            if (m.Success)
            {
                string host = m.Groups["host"].Value;
                string port = m.Groups["port"].Value;

                settings.Add("host", host);
                settings.Add("port", port);

                if (m.Groups["key"].Captures.Count == m.Groups["value"].Captures.Count)
                {
                    for (int i = 0; i < m.Groups["key"].Captures.Count; i++)
                    {
                        settings.Add(m.Groups["key"].Captures[i].Value, m.Groups["value"].Captures[i].Value);
                    }
                }
            }
            else
            {
                throw new ArgumentException("Invalid WISCEBridge™ settings string.");
            }

            return settings;
        }// ParseFromString

        /// <summary>
        /// Clear the list of devices. Will destroy all device IDs. Should call prior to rebuilding device list.
        /// </summary>
        public void ClearDevices()
        {
            Devices.Clear();
        }// ClearDevices

        /// <summary>
        /// Add add a single device to the list of available devices. Clear the devices first if a clean slate is required.
        /// </summary>
        /// <param name="address">Device address</param>
        /// <param name="deviceID">ID of the device</param>
        /// <param name="bridgeID">ID of the bridge (board/kit).</param>
        /// <param name="deviceName">User friendly name for device</param>
        public void AddDevice(int address, int deviceID, string bridgeID, string deviceName)
        {
            Devices.Add(new DeviceData(address, deviceID, bridgeID, deviceName));
        }// AddDevice

        /// <summary>
        /// Performs a lookup to find the bridge ID of the kit containing the currently selected device.
        /// </summary>
        /// <returns>String: The ID for the current board/kit, or an empty string if not found.</returns>
        public string GetBridgeID()
        {
            string id = System.String.Empty;

            foreach (DeviceData dd in Devices)
            {
                if (dd.DeviceAddress == deviceAddress)
                {
                    id = dd.BridgeID;
                    break;
                }
            }

            return id;
        }// GetBridgeID
    }// Class WISCEBridgeParameters
}// Namespace
