/*
 * Supplies display names for transport types and control interfaces from static tables filled once
 * in the static constructor. It also builds a connection label that may end with a hex device
 * address. An unmapped transport gives null, while an unmapped interface falls back to its enum
 * name.
 */
using System.Collections.Generic;

namespace Miratia.WISCE.Common
{
    public class TransportUtils
    {
        #region Settings storage keys
        /// <summary>
        /// Sentinel meaning no device address is known. GetConnectionDisplayString compares against
        /// it before showing an address.
        /// </summary>
        public static readonly int UnknownDeviceAddress = -1;
        public static string USB_LOGGING_LEVEL_KEY = "USB Logging Level";
        #endregion

        #region Display names

        private static Dictionary< WM_TRANSPORT_TYPE, string > m_types = new Dictionary< WM_TRANSPORT_TYPE, string >();

        private static Dictionary< CONTROL_INTERFACE, string > m_controlInterfaces = new Dictionary< CONTROL_INTERFACE, string >();

        static TransportUtils()
        {
            m_types.Add( WM_TRANSPORT_TYPE.WM_PORT_STANDALONE, "Simulated" );
            m_types.Add( WM_TRANSPORT_TYPE.WM_PORT_USB, "USB" );
            m_types.Add( WM_TRANSPORT_TYPE.WM_PORT_DRIVER, "Driver" );
            m_types.Add( WM_TRANSPORT_TYPE.WM_PORT_TCPIP, "WISCEBridge™" );
            m_types.Add( WM_TRANSPORT_TYPE.WM_PORT_AARDVARK, "Aardvark" );
            m_types.Add( WM_TRANSPORT_TYPE.WM_PORT_FUSB_BOX, "FUSB Box" );
            m_types.Add( WM_TRANSPORT_TYPE.WM_PORT_PROMIRA, "Promira" );
            m_types.Add( WM_TRANSPORT_TYPE.WM_PORT_SOUNDWIRE, "SoundWire FPGA" );

            m_controlInterfaces.Add( CONTROL_INTERFACE.CTRL_AC97, "AC\'97" );
            m_controlInterfaces.Add( CONTROL_INTERFACE.CTRL_2WIRE, "SMBUS" );
            m_controlInterfaces.Add( CONTROL_INTERFACE.CTRL_3WIRE, "SPI-3-WIRE" );
            m_controlInterfaces.Add( CONTROL_INTERFACE.CTRL_4WIRE, "SPI" );
            m_controlInterfaces.Add( CONTROL_INTERFACE.CTRL_HDA, "HDA" );
        }

        /// <summary>
        /// Returns null when the type has no entry, unlike the interface overload.
        /// </summary>
        public static string GetName( WM_TRANSPORT_TYPE type )
        {
            string name = null;
            if( m_types.TryGetValue( type, out name ) )
            {
                return name;
            }

            return null;
        }

        public static string GetName( CONTROL_INTERFACE controlInterface )
        {
            string name = null;
            if( m_controlInterfaces.TryGetValue( controlInterface, out name ) )
            {
                return name;
            }

            // Unmapped interfaces are shown by their enum member name.
            return controlInterface.ToString();
        }

        #endregion

        public static string GetConnectionDisplayString( CONTROL_INTERFACE controlInterface, WM_COMMS_PROTOCOL protocol, int deviceAddress )
        {
            string display = GetName( controlInterface );

            // The address is shown when the protocol needs one, when the protocol accepts one
            // optionally and a known address is given, or when the protocol is unknown on a 2-, 3-
            // or 4-wire interface with a known address. In the first case it is added even when
            // the address is unknown.
            if( CommsProtocol.ProtocolNeedsDeviceAddress( protocol ) ||
                ( ( CommsProtocol.ProtocolOptionalDeviceAddress( protocol ) && TransportUtils.UnknownDeviceAddress != deviceAddress ) ||
                    ( WM_COMMS_PROTOCOL.P_UNKNOWN == protocol &&
                        ( ( ( CONTROL_INTERFACE.CTRL_2WIRE == controlInterface ) ||
                        ( ( CONTROL_INTERFACE.CTRL_3WIRE == controlInterface ) || ( CONTROL_INTERFACE.CTRL_4WIRE == controlInterface ) ) )
                        && TransportUtils.UnknownDeviceAddress != deviceAddress )
                    )
                ) )
            {
                // Pads to at least two hex digits. For example, CTRL_2WIRE with address 5 gives
                // "SMBUS - 0x05", and 0x1A gives "SMBUS - 0x1A".
                display += " - " + "0x" + deviceAddress.ToString( "X" ).PadLeft( 2, '0' );
            }

            return display;
        }


    }
}
