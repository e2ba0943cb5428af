using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Miratia.WISCE.Common
{
    /// <summary>
    /// Options to be passed into a WM_DeviceComms connection method for setting up the connection
    /// to a particular device.
    /// </summary>
    public class CommunicationParameters
    {
        #region member variables
        // Transport / control interface used for operation
        /// <summary>
        /// Communication type (Serial, Analogue, USB etc...)
        /// </summary>
        public WM_TRANSPORT_TYPE transportType { get; set; }
        /// <summary>
        /// CODEC Control Interface (Serial 3/4 wire, 2 wire, SoundCard) 
        /// </summary>
        public CONTROL_INTERFACE controlInterface { get; set; }

        // Transport protocol (Bridge, Firewall, TI, etc..)
        public WM_COMMS_PROTOCOL protocol { get; set; }

        // A device address to use if the WM_COMMS_PROTOCOL requires it
        public int deviceAddress { get; set; }

        // An interface address if required (e.g., 2-wire serial address)
        public int interfaceAddress { get; set; }

        public String COMPort { get; set; }
        public String FUSBID;

        /// <summary>
        /// The channel address for a WISCEUSB WISCEBridge port entry for the CODEC device
        /// </summary>
        public int channel { get; set; }

        /// <summary>
        /// Is this device a XMOS DSP type.
        /// </summary>
        public bool IsXMOSDevice
        {
            get 
            { 
                bool m_isXMOSDevice = false;
                Regex reComPort = new Regex(@"COM\d+");
                
                if (reComPort.Match(COMPort).Success)
                    m_isXMOSDevice = true;

                return m_isXMOSDevice;
            }
        }

        /// <summary>
        /// A special flag to indicate if the Communication Test Plugin wants to enable its testing mode
        /// </summary>
        public bool isTesting { get; set; }

        /// <summary>
        /// A pointer for the Communications Test Plugin to utilize if the Test framework requires it.
        /// </summary>
        public IntPtr pTestContext { get; set; }

        /// <summary>
        /// Determines if the communication parameters have a valid interface address.
        /// </summary>
        public bool HasInterfaceAddress
        {
            get
            {
                bool hasAddress = false;

                if (this.interfaceAddress > UNKNOWN_INTERFACE_ADDRESS)
                {
                    hasAddress = true;
                }

                return hasAddress;
            }
        }

        /// <summary>
        /// Used to specify that the interface address is unknown
        /// </summary>
        private const int UNKNOWN_INTERFACE_ADDRESS = -1;

        #endregion

        #region member methods
        /// <summary>
        /// Constructor for CommunicationParameters
        /// </summary>
        public CommunicationParameters()
        {
            transportType = WM_TRANSPORT_TYPE.WM_PORT_UNKNOWN;
            controlInterface = CONTROL_INTERFACE.CTRL_UNKNOWN;
            protocol = WM_COMMS_PROTOCOL.P_UNKNOWN;
            deviceAddress = 0x00;
            isTesting = false;
            pTestContext = IntPtr.Zero;

            this.interfaceAddress = UNKNOWN_INTERFACE_ADDRESS;
            this.channel = 0;
            this.COMPort = "";
            this.FUSBID = "";
        }

        /// <summary>
        /// Copy Constructor for CommunicationParameters
        /// </summary>
        public CommunicationParameters(CommunicationParameters other)
        {
            this.transportType = other.transportType;
            this.controlInterface = other.controlInterface;
            this.protocol = other.protocol;
            this.deviceAddress = other.deviceAddress;
            this.isTesting = other.isTesting;
            this.pTestContext = other.pTestContext;

            this.interfaceAddress = other.interfaceAddress;
            this.channel = other.channel;
            this.COMPort = other.COMPort;
            this.FUSBID = other.FUSBID;
        }

        /// <summary>
        /// Creates a CommunicationParameters object based upon the connection type requested by the user. This 
        /// method will create an CommunicationParameters object specific to the given type (i.e., a "Bridge" Connection). 
        /// </summary>
        /// <param name="type">What type of CommunicationParameters object is required (WISCEBridge, Firewall, etc..)</param>
        /// <param name="controlInterface">What control interface should be used to talk with the CODEC device</param>
        /// <param name="settings">A set of settings that will be used to configure the underneath CommunicationParameters object</param>
        /// <param name="baseParameters">A CommunicationParameters variable is used to copy base CommunicationParameters settings and then override settings specific to the new type that are passed in via the "settings" variable</param>
        public static CommunicationParameters CreateParameters(WM_TRANSPORT_TYPE type, CONTROL_INTERFACE controlInterface, String settings, CommunicationParameters baseParameters)
        {
            CommunicationParameters cp = null;

            if (WM_TRANSPORT_TYPE.WM_PORT_TCPIP == type)
            {
                if (baseParameters != null)
                {
                	if (String.IsNullOrEmpty(settings))
                        cp = new WISCEBridgeParameters(baseParameters);
                	else
    	                cp = new WISCEBridgeParameters(baseParameters, settings);
                }
                else
                {
                    if (String.IsNullOrEmpty(settings))
                        cp = new WISCEBridgeParameters();
                    else
    	                cp = new WISCEBridgeParameters(settings);
                }
            }
            else
            {
                if (baseParameters != null)
                {
                    cp = new CommunicationParameters(baseParameters);
                }
                else
                {
                    cp = new CommunicationParameters();
                }

                Int32 tmp = 0;
                if ( Int32.TryParse(settings, out tmp))
                    cp.deviceAddress = tmp;
            }

            cp.transportType = type;
            cp.controlInterface = controlInterface;

            return cp;
        }

    /// <summary>
    /// This method will clear the interface address (i.e., the I2C address) to tell REAL Middleware
    /// that the address is unknown.  This is used by the WISCEBridge to properly log the interface address that
    /// was not provided.
    /// </summary>
        public void ClearInterfaceAddress()
        {
            this.interfaceAddress = UNKNOWN_INTERFACE_ADDRESS;
        }
        
        private static Dictionary<string, Object> m_userValues = new Dictionary<string, Object>();
        public static void SetUserValue<T>(string key, T value)
        {
            lock (m_userValues)
            {
                if (m_userValues.ContainsKey(key))
                {
                    m_userValues[key] = value;
                }
                else
                {
                    m_userValues.Add(key, value);
                }
            }
        }
        public static T GetUserValue<T>(string key)
        {
            lock (m_userValues)
            {
                T result = default(T);
                if (m_userValues != null && m_userValues.ContainsKey(key))
                {
                    object val = m_userValues[key];

                    if (val is T)
                    {
                        result = (T)val;
                    }
                }

                return result;
            }
        }

        #endregion
    }
}
