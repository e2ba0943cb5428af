using System;
using System.Collections.Generic;


namespace Miratia.WISCE.Common
{
	///<summary>Class holds details of comms protocols used by Jericho</summary>
	public class CommsProtocol
	{
		///<summary>Information required to define a protocol</summary>
		public class ProtocolInfo
		{
			/// <summary>
			/// Identifier for this protocol
			/// </summary>
			public WM_COMMS_PROTOCOL m_protocol;

			/// <summary>
			/// Type of device - standard device, or USB
			/// </summary>
			public PROTOCOL_DEVICE_ACCESS m_access;

			/// <summary>
			/// Number of bits sent in each access of protocols.
			/// Set to -1 if protocol_device_type is INVALID
			/// </summary>
			public int m_dataBits;

			/// <summary>
			/// Number of bits used for a register index.
			/// Set to -1 if protocol_device_type is INVALID
			/// </summary>
			public int m_indexBits;

			/// <summary>
			/// Number of bits included as padding.
			/// Set to 0 or -1 if protocol_device_type is INVALID
			/// </summary>
			public int m_paddingBits;

			/// <summary>
			/// Options for this protocol which relate to all protocol types
			/// </summary>
			public uint m_flags;

			/// <summary>
			/// String identifying the protocol for readability
			/// </summary>
			public string m_IDString;

			/// <summary>
			/// String identifying the protocol in the .dat file.
			/// Normally this will be the same as IDString.
			/// </summary>
			public string m_fileString;

			/// <summary>
			/// Text used to describe this protocol in the top left corner of the GUI
			/// </summary>
			public string m_textBoxString;

			/// <summary>
			/// Text used to describe this protocol in the top left corner of the GUI
			/// </summary>
			public string m_shortTextBoxString;


			/// <summary>
			/// ProtocolInfo constructor
			/// </summary>
			/// <param name="protocol">Identifier for this protocol</param>
			/// <param name="access">Type of device - standard device, or USB</param>
			/// <param name="dataBits">Number of bits sent in each access of protocols.  Set to -1 if protocol_device_type is INVALID.</param>
			/// <param name="indexBits">Number of bits used for a register index.  Set to -1 if protocol_device_type is INVALID</param>
			/// <param name="paddingBits">Number of bits included as padding.Set to 0 or -1 if protocol_device_type is INVALID</param>
			/// <param name="fileString">String identifying the protocol in the .dat file</param>
			/// <param name="textBoxString">Text used to describe this protocol in the top left corner of the GUI</param>
			/// <param name="flags">Options for this protocol which relate to all protocol types</param>
			public ProtocolInfo(WM_COMMS_PROTOCOL protocol, PROTOCOL_DEVICE_ACCESS access, int dataBits, int indexBits, int paddingBits, string fileString, string textBoxString, uint flags)
			{
				m_protocol = protocol;
				m_access = access;
				m_dataBits = dataBits;
				m_indexBits = indexBits;
				m_paddingBits = paddingBits;
				m_IDString = protocol.ToString();
				m_fileString = fileString;
				m_textBoxString = textBoxString;
				m_shortTextBoxString = String.Empty;
				m_flags = flags;
			}

			/// <summary>
			/// ProtocolInfo constructor
			/// </summary>
			/// <param name="protocol">Identifier for this protocol</param>
			/// <param name="access">Type of device - standard device, or USB</param>
			/// <param name="dataBits">Number of bits sent in each access of protocols.  Set to -1 if protocol_device_type is INVALID.</param>
			/// <param name="indexBits">Number of bits used for a register index.  Set to -1 if protocol_device_type is INVALID</param>
			/// <param name="paddingBits">Number of bits included as padding.Set to 0 or -1 if protocol_device_type is INVALID</param>
			/// <param name="fileString">String identifying the protocol in the .dat file</param>
			/// <param name="textBoxString">Text used to describe this protocol in the top left corner of the GUI</param>
			/// <param name="flags">Options for this protocol which relate to all protocol types</param>
			public ProtocolInfo(WM_COMMS_PROTOCOL protocol, PROTOCOL_DEVICE_ACCESS access, int dataBits, int indexBits, int paddingBits, string fileString, string textBoxString, string shortTextBoxString, uint flags)
			{
				m_protocol = protocol;
				m_access = access;
				m_dataBits = dataBits;
				m_indexBits = indexBits;
				m_paddingBits = paddingBits;
				m_IDString = protocol.ToString();
				m_fileString = fileString;
				m_textBoxString = textBoxString;
				m_shortTextBoxString = shortTextBoxString;
				m_flags = flags;
			}
		}

		//  Flags for each of the protocol types
		private const uint PFLAG_CANONICAL				= 0x0001;	// set if this is an 'official' Jericho protocol
		private const uint PFLAG_SYNONYM				= 0x0000;	// set if this is a 'synonym' for another protocol
		private const uint PFLAG_2WIRE					= 0x0010;	// set if this is a 2-wire protocol
		private const uint PFLAG_3WIRE					= 0x0020;	// set if this is a 3-wire protocol
		private const uint PFLAG_4WIRE					= 0x0060;	// set if this is a 4-wire protocol
		private const uint PFLAG_OTHER					= 0x0080;	// set if this is not a 'standard' control interface protocol
		private const uint PFLAG_READBACK				= 0x0100;	// set if the protocol allows readbacl
		private const uint NO_READBACK					= 0x0000;
		private const uint PFLAG_RW_TOGETHER			= 0x0200;	// set if the protocol makes SPI-style assumptions about thr data bits
		private const uint PFLAG_READ_DUPLICATED		= 0x0400;	// set if the protocol requires the read/write bit to be duplicated
		private const uint PFLAG_USB_ONLY				= 0x1000;	// set if the protocol can only be accessed in USB mode
		private const uint PFLAG_USB_REG_DEPENDENT		= 0x3000;	// set if the USB register space must be INSIDE the device register space
		private const uint PFLAG_NEEDS_ACKS				= 0x4000;	// set if the protocol gives ACK information
		private const uint NOT_NEEDS_ACKS				= 0x0000;
		private const uint PFLAG_ACK_REG_DEPENDENT		= 0xC000;	// set if comms ACK registers are hosted inside the device address space
		private const uint PFLAG_NEEDS_DEV_ADDR			= 0x10000;	// set if the protocol uses a SPI device address; device address also forms LS bit(s) of data
		private const uint NOT_NEEDS_DEV_ADDR			= 0x0000;
		private const uint PFLAG_STORED_DEV_ADDR		= 0x20000;	// set if the protocol requires the address to be provided during initialisation
		private const uint PFLAG_STORED_REG_INDEX		= 0x40000;	// set if the protocol requires the address to be provided during each access
		private const uint PFLAG_INC_REG_INDEX			= 0x80000;	// set if the protocol supports incrementing the register index within a transaction
		private const uint PFLAG_NON_STANDARD_HID		= 0x100000;	// set if the protocol is for one of the non-standard HID types
		private const uint PFLAG_OPTIONAL_DEV_ADDR		= 0x200000;	// set if the device address is optional (set to defaulffs if not used)


		// Dictionary of all supported protocols
		private static Dictionary<WM_COMMS_PROTOCOL, ProtocolInfo> m_protocols = new Dictionary<WM_COMMS_PROTOCOL,ProtocolInfo>();
		// Synonym dictionary for legacy support etc
		private static Dictionary<string, WM_COMMS_PROTOCOL> m_synonyms = new Dictionary<string, WM_COMMS_PROTOCOL>();

		static CommsProtocol()
		{
			//=======  DEFINE THE COMMS PROTCOLS USED BY JERICHO
			m_protocols.Add(WM_COMMS_PROTOCOL.P_I2C_TRUE_16BIT,					new ProtocolInfo(WM_COMMS_PROTOCOL.P_I2C_TRUE_16BIT,				PROTOCOL_DEVICE_ACCESS.MIRATIA,	16,	8,	0,		"SMbus_16_bit_data",		"SMbus",		PFLAG_2WIRE | PFLAG_READBACK | PFLAG_NEEDS_ACKS | PFLAG_NEEDS_DEV_ADDR	) );
			m_protocols.Add(WM_COMMS_PROTOCOL.P_I2C_TRUE_8BIT,					new ProtocolInfo(WM_COMMS_PROTOCOL.P_I2C_TRUE_8BIT,				PROTOCOL_DEVICE_ACCESS.MIRATIA,	8,	8,	0,		"SMbus_8_bit_data",			"SMbus",		PFLAG_2WIRE | PFLAG_READBACK | PFLAG_NEEDS_ACKS | PFLAG_NEEDS_DEV_ADDR	) );
			m_protocols.Add(WM_COMMS_PROTOCOL.P_2WIREMIRATIA_9BIT,				new ProtocolInfo(WM_COMMS_PROTOCOL.P_2WIREMIRATIA_9BIT,			PROTOCOL_DEVICE_ACCESS.MIRATIA,	9,	7,	0,		"2wire_9_bit_data",			"2 WIRE",	"2WIRE",	PFLAG_2WIRE | PFLAG_NEEDS_ACKS | PFLAG_NEEDS_DEV_ADDR	) );
			m_protocols.Add(WM_COMMS_PROTOCOL.P_2WIREMIRATIA_16BIT,				new ProtocolInfo(WM_COMMS_PROTOCOL.P_2WIREMIRATIA_16BIT,		PROTOCOL_DEVICE_ACCESS.MIRATIA,	16,	8,	0,		"2wire_16_bit_data",		"2 WIRE",	"2WIRE",	PFLAG_2WIRE | PFLAG_READBACK | PFLAG_NEEDS_ACKS | PFLAG_NEEDS_DEV_ADDR	) );
			m_protocols.Add(WM_COMMS_PROTOCOL.P_SMBUS_8BIT_CS2000,				new ProtocolInfo(WM_COMMS_PROTOCOL.P_SMBUS_8BIT_CS2000,			PROTOCOL_DEVICE_ACCESS.MIRATIA,	8,	8,	0,		"SMbus_8bit_CS2000",		"SMbus",		PFLAG_2WIRE | PFLAG_READBACK | PFLAG_NEEDS_ACKS | PFLAG_NEEDS_DEV_ADDR	) );
			m_protocols.Add(WM_COMMS_PROTOCOL.P_2WIRE_9WRITE_8READ,				new ProtocolInfo(WM_COMMS_PROTOCOL.P_2WIRE_9WRITE_8READ,		PROTOCOL_DEVICE_ACCESS.MIRATIA,	9,	7,	0,		"2wire_9data_SDINread",		"2 WIRE",	"2WIRE",	PFLAG_2WIRE | PFLAG_READBACK | PFLAG_NEEDS_ACKS | PFLAG_NEEDS_DEV_ADDR	) );
			m_protocols.Add(WM_COMMS_PROTOCOL.P_SMBUS_16INX_8DAT,				new ProtocolInfo(WM_COMMS_PROTOCOL.P_SMBUS_16INX_8DAT,			PROTOCOL_DEVICE_ACCESS.MIRATIA,	8,	16,	0,		"SMbus_16inx_8dat",			"SMbus",		PFLAG_2WIRE | PFLAG_READBACK | PFLAG_NEEDS_ACKS | PFLAG_NEEDS_DEV_ADDR | PFLAG_NON_STANDARD_HID	) );
			m_protocols.Add(WM_COMMS_PROTOCOL.P_SMBUS_16INX_16DAT,				new ProtocolInfo(WM_COMMS_PROTOCOL.P_SMBUS_16INX_16DAT,			PROTOCOL_DEVICE_ACCESS.MIRATIA,	16,	16,	0,		"SMbus_16inx_16dat",		"SMbus",		PFLAG_2WIRE | PFLAG_READBACK | PFLAG_NEEDS_ACKS | PFLAG_NEEDS_DEV_ADDR | PFLAG_STORED_DEV_ADDR | PFLAG_NON_STANDARD_HID	) );
			m_protocols.Add(WM_COMMS_PROTOCOL.P_SMBUS_16INX_32DAT,				new ProtocolInfo(WM_COMMS_PROTOCOL.P_SMBUS_16INX_32DAT,			PROTOCOL_DEVICE_ACCESS.MIRATIA,	32,	16,	0,		"SMbus_16inx_32dat",		"SMbus",		PFLAG_2WIRE | PFLAG_READBACK | PFLAG_NEEDS_ACKS | PFLAG_NEEDS_DEV_ADDR | PFLAG_STORED_DEV_ADDR | PFLAG_STORED_REG_INDEX | PFLAG_INC_REG_INDEX | PFLAG_NON_STANDARD_HID	) );
			m_protocols.Add(WM_COMMS_PROTOCOL.P_SMBUS_32INX_16DAT,				new ProtocolInfo(WM_COMMS_PROTOCOL.P_SMBUS_32INX_16DAT,			PROTOCOL_DEVICE_ACCESS.MIRATIA,	16,	32,	0,		"SMbus_32inx_16dat",		"SMbus",		PFLAG_2WIRE | PFLAG_READBACK | PFLAG_NEEDS_ACKS | PFLAG_NEEDS_DEV_ADDR	) );
			m_protocols.Add(WM_COMMS_PROTOCOL.P_SMBUS_32INX_32DAT,				new ProtocolInfo(WM_COMMS_PROTOCOL.P_SMBUS_32INX_32DAT,			PROTOCOL_DEVICE_ACCESS.MIRATIA,	32,	32,	0,		"SMbus_32inx_32dat",		"SMbus",		PFLAG_2WIRE | PFLAG_READBACK | PFLAG_NEEDS_ACKS | PFLAG_NEEDS_DEV_ADDR	) );
			m_protocols.Add(WM_COMMS_PROTOCOL.P_SMBUS_32INX_8DAT,				new ProtocolInfo(WM_COMMS_PROTOCOL.P_SMBUS_32INX_8DAT,			PROTOCOL_DEVICE_ACCESS.MIRATIA,	8,	32,	0,		"SMbus_32inx_8dat",			"SMbus",		PFLAG_2WIRE | PFLAG_READBACK | PFLAG_NEEDS_ACKS | PFLAG_NEEDS_DEV_ADDR	) );
			m_protocols.Add(WM_COMMS_PROTOCOL.P_SMBUS_MSA_24INX_8DAT,			new ProtocolInfo(WM_COMMS_PROTOCOL.P_SMBUS_MSA_24INX_8DAT,		PROTOCOL_DEVICE_ACCESS.MIRATIA,	8,	24,	8,		"SMbus_MSA_24inx_8dat",		"SMBus",		PFLAG_2WIRE | PFLAG_READBACK | PFLAG_NEEDS_ACKS | PFLAG_NEEDS_DEV_ADDR	) );
			m_protocols.Add(WM_COMMS_PROTOCOL.P_SMBUS_MSA_24INX_16DAT,			new ProtocolInfo(WM_COMMS_PROTOCOL.P_SMBUS_MSA_24INX_16DAT,		PROTOCOL_DEVICE_ACCESS.MIRATIA,	16,	24,	8,		"SMbus_MSA_24inx_16dat",	"SMBus",		PFLAG_2WIRE | PFLAG_READBACK | PFLAG_NEEDS_ACKS | PFLAG_NEEDS_DEV_ADDR	) );
			m_protocols.Add(WM_COMMS_PROTOCOL.P_SMBUS_MSA_24INX_24DAT,			new ProtocolInfo(WM_COMMS_PROTOCOL.P_SMBUS_MSA_24INX_24DAT,		PROTOCOL_DEVICE_ACCESS.MIRATIA,	24,	24,	8,		"SMbus_MSA_24inx_24dat",	"SMBus",		PFLAG_2WIRE | PFLAG_READBACK | PFLAG_NEEDS_ACKS | PFLAG_NEEDS_DEV_ADDR	) );
			m_protocols.Add(WM_COMMS_PROTOCOL.P_SMBUS_MSA_24INX_32DAT,			new ProtocolInfo(WM_COMMS_PROTOCOL.P_SMBUS_MSA_24INX_32DAT,		PROTOCOL_DEVICE_ACCESS.MIRATIA,	32,	24,	8,		"SMbus_MSA_24inx_32dat",	"SMBus",		PFLAG_2WIRE | PFLAG_READBACK | PFLAG_NEEDS_ACKS | PFLAG_NEEDS_DEV_ADDR	) );
			m_protocols.Add(WM_COMMS_PROTOCOL.P_SPI_9BIT,						new ProtocolInfo(WM_COMMS_PROTOCOL.P_SPI_9BIT,					PROTOCOL_DEVICE_ACCESS.MIRATIA,	9,	7,	0,		"3wire_9_bit_data",			"3 WIRE",		PFLAG_3WIRE | PFLAG_READBACK | PFLAG_RW_TOGETHER | PFLAG_READ_DUPLICATED | PFLAG_OPTIONAL_DEV_ADDR	) );
			m_protocols.Add(WM_COMMS_PROTOCOL.P_SPI_8BIT_3WIRE,					new ProtocolInfo(WM_COMMS_PROTOCOL.P_SPI_8BIT_3WIRE,			PROTOCOL_DEVICE_ACCESS.MIRATIA,	8,	7,	0,		"3wireSPI_8inx_8dat",		"3 WIRE",		PFLAG_3WIRE | PFLAG_READBACK | PFLAG_OPTIONAL_DEV_ADDR	) );
			m_protocols.Add(WM_COMMS_PROTOCOL.P_SPI_8BIT_4TH_WIRE,				new ProtocolInfo(WM_COMMS_PROTOCOL.P_SPI_8BIT_4TH_WIRE,			PROTOCOL_DEVICE_ACCESS.MIRATIA,	8,	7,	0,		"4wireSPI_8inx_8dat",		"4 WIRE",		PFLAG_4WIRE | PFLAG_READBACK | PFLAG_OPTIONAL_DEV_ADDR	) );
			m_protocols.Add(WM_COMMS_PROTOCOL.P_SPI_16BIT_3WIRE,				new ProtocolInfo(WM_COMMS_PROTOCOL.P_SPI_16BIT_3WIRE,			PROTOCOL_DEVICE_ACCESS.MIRATIA,	16,	7,	0,		"3wireSPI_8inx_16dat",		"3 WIRE",		PFLAG_3WIRE | PFLAG_READBACK | PFLAG_OPTIONAL_DEV_ADDR	) );
			m_protocols.Add(WM_COMMS_PROTOCOL.P_SPI_16BIT_4TH_WIRE,				new ProtocolInfo(WM_COMMS_PROTOCOL.P_SPI_16BIT_4TH_WIRE,		PROTOCOL_DEVICE_ACCESS.MIRATIA,	16,	7,	0,		"4wireSPI_8inx_16dat",		"4 WIRE",		PFLAG_4WIRE | PFLAG_READBACK | PFLAG_OPTIONAL_DEV_ADDR	) );
			m_protocols.Add(WM_COMMS_PROTOCOL.P_SPI_16IX_8DAT_3WIRE,			new ProtocolInfo(WM_COMMS_PROTOCOL.P_SPI_16IX_8DAT_3WIRE,		PROTOCOL_DEVICE_ACCESS.MIRATIA,	8,	15,	0,		"3wireSPI_16inx_8dat",		"3 WIRE",		PFLAG_3WIRE | PFLAG_READBACK | PFLAG_NON_STANDARD_HID | PFLAG_OPTIONAL_DEV_ADDR	) );
			m_protocols.Add(WM_COMMS_PROTOCOL.P_SPI_16IX_8DAT_4WIRE,			new ProtocolInfo(WM_COMMS_PROTOCOL.P_SPI_16IX_8DAT_4WIRE,		PROTOCOL_DEVICE_ACCESS.MIRATIA,	8,	15,	0,		"4wireSPI_16inx_8dat",		"4 WIRE",		PFLAG_4WIRE | PFLAG_READBACK | PFLAG_NON_STANDARD_HID | PFLAG_OPTIONAL_DEV_ADDR	) );
			m_protocols.Add(WM_COMMS_PROTOCOL.P_SPI_16IX_16DAT_3WIRE,			new ProtocolInfo(WM_COMMS_PROTOCOL.P_SPI_16IX_16DAT_3WIRE,		PROTOCOL_DEVICE_ACCESS.MIRATIA,	16,	15,	0,		"3wireSPI_16inx_16dat",		"3 WIRE",		PFLAG_3WIRE | PFLAG_READBACK | PFLAG_NON_STANDARD_HID | PFLAG_OPTIONAL_DEV_ADDR	) );
			m_protocols.Add(WM_COMMS_PROTOCOL.P_SPI_16IX_16DAT_4WIRE,			new ProtocolInfo(WM_COMMS_PROTOCOL.P_SPI_16IX_16DAT_4WIRE,		PROTOCOL_DEVICE_ACCESS.MIRATIA,	16,	15,	0,		"4wireSPI_16inx_16dat",		"4 WIRE",		PFLAG_4WIRE | PFLAG_READBACK | PFLAG_NON_STANDARD_HID | PFLAG_OPTIONAL_DEV_ADDR	) );
			m_protocols.Add(WM_COMMS_PROTOCOL.P_SPI_CSB_LOW,					new ProtocolInfo(WM_COMMS_PROTOCOL.P_SPI_CSB_LOW,				PROTOCOL_DEVICE_ACCESS.MIRATIA,	9,	7,	0,		"3wire_CSB_low",			"WM8590",		PFLAG_3WIRE	) );
			//  Super-SPI
			m_protocols.Add(WM_COMMS_PROTOCOL.P_WM1697,							new ProtocolInfo(WM_COMMS_PROTOCOL.P_WM1697,					PROTOCOL_DEVICE_ACCESS.MIRATIA,	16,	7,	0,		"WM1697",					"WM1697",		PFLAG_3WIRE | PFLAG_USB_ONLY	) );
			m_protocols.Add(WM_COMMS_PROTOCOL.P_82XX,							new ProtocolInfo(WM_COMMS_PROTOCOL.P_82XX,						PROTOCOL_DEVICE_ACCESS.MIRATIA,	8,	7,	0,		"3wire_WM82xx_8bit",		"WM82xx",		PFLAG_4WIRE | PFLAG_READBACK | PFLAG_NEEDS_DEV_ADDR	) );
			m_protocols.Add(WM_COMMS_PROTOCOL.P_82XX_6BIT_INX,					new ProtocolInfo(WM_COMMS_PROTOCOL.P_82XX_6BIT_INX,				PROTOCOL_DEVICE_ACCESS.MIRATIA,	8,	5,	0,		"3wire_WM82xx_6inx_8dat",	"WM82xx",		PFLAG_4WIRE | PFLAG_READBACK	) );
			m_protocols.Add(WM_COMMS_PROTOCOL.P_SPI_32IX_16DAT_4WIRE,			new ProtocolInfo(WM_COMMS_PROTOCOL.P_SPI_32IX_16DAT_4WIRE,		PROTOCOL_DEVICE_ACCESS.MIRATIA,	16,	31,	16,		"4wireSPI_32inx_16dat",		"4 WIRE",		PFLAG_4WIRE | PFLAG_READBACK | PFLAG_OPTIONAL_DEV_ADDR	) ); 
			m_protocols.Add(WM_COMMS_PROTOCOL.P_SPI_32IX_32DAT_4WIRE,			new ProtocolInfo(WM_COMMS_PROTOCOL.P_SPI_32IX_32DAT_4WIRE,		PROTOCOL_DEVICE_ACCESS.MIRATIA,	32,	31,	16,		"4wireSPI_32inx_32dat",		"4 WIRE",		PFLAG_4WIRE | PFLAG_READBACK | PFLAG_OPTIONAL_DEV_ADDR	) ); 
			m_protocols.Add(WM_COMMS_PROTOCOL.P_SPI_32IX_8DAT_4WIRE,			new ProtocolInfo(WM_COMMS_PROTOCOL.P_SPI_32IX_8DAT_4WIRE,		PROTOCOL_DEVICE_ACCESS.MIRATIA,	8,	31,	16,		"4wireSPI_32inx_8dat",		"4 WIRE",		PFLAG_4WIRE | PFLAG_READBACK | PFLAG_OPTIONAL_DEV_ADDR	) );
			m_protocols.Add(WM_COMMS_PROTOCOL.P_SPI_32IX_8DAT_32PAD_4WIRE,		new ProtocolInfo(WM_COMMS_PROTOCOL.P_SPI_32IX_8DAT_32PAD_4WIRE,	PROTOCOL_DEVICE_ACCESS.MIRATIA,	8,	31,	32,		"4wireSPI_32inx_8dat_32pad","4 WIRE",		PFLAG_4WIRE | PFLAG_READBACK | PFLAG_OPTIONAL_DEV_ADDR	) ); 
			m_protocols.Add(WM_COMMS_PROTOCOL.P_SPI_32IX_32DAT_32PAD_4WIRE,		new ProtocolInfo(WM_COMMS_PROTOCOL.P_SPI_32IX_32DAT_32PAD_4WIRE,PROTOCOL_DEVICE_ACCESS.MIRATIA,	32,	31,	32,		"4wireSPI_32inx_32dat_32pad","4 WIRE",		PFLAG_4WIRE | PFLAG_READBACK | PFLAG_OPTIONAL_DEV_ADDR	) ); 
			
			m_protocols.Add(WM_COMMS_PROTOCOL.P_AC97,							new ProtocolInfo(WM_COMMS_PROTOCOL.P_AC97,						PROTOCOL_DEVICE_ACCESS.MIRATIA,	16,	7,	0,		"AC97_16_bit_data",			"AC97",			PFLAG_OTHER | PFLAG_READBACK | PFLAG_USB_ONLY	) );
			m_protocols.Add(WM_COMMS_PROTOCOL.P_HDA,							new ProtocolInfo(WM_COMMS_PROTOCOL.P_HDA,						PROTOCOL_DEVICE_ACCESS.INVALID,	-1,	-1,	0,		"HDA",						"HDA",			PFLAG_OTHER | PFLAG_READBACK | PFLAG_NEEDS_DEV_ADDR	) );
			m_protocols.Add(WM_COMMS_PROTOCOL.P_FW_CONTROL,						new ProtocolInfo(WM_COMMS_PROTOCOL.P_FW_CONTROL,				PROTOCOL_DEVICE_ACCESS.USB_MCU,	16,	8,	0,		"USB_FWconfig",				"USB FW Config",PFLAG_OTHER | PFLAG_READBACK | PFLAG_USB_REG_DEPENDENT | PFLAG_ACK_REG_DEPENDENT	) );
			m_protocols.Add(WM_COMMS_PROTOCOL.P_DIRECTMCU,						new ProtocolInfo(WM_COMMS_PROTOCOL.P_DIRECTMCU,					PROTOCOL_DEVICE_ACCESS.USB_MCU,	8,	8,	0,		"USB_MCUconfig",			"USB MCU Config",PFLAG_OTHER | PFLAG_READBACK | PFLAG_USB_ONLY | PFLAG_NEEDS_DEV_ADDR	) );
			//  Hardware configuration while in USB mode
			m_protocols.Add(WM_COMMS_PROTOCOL.P_FW_AUX_I2C8BIT,					new ProtocolInfo(WM_COMMS_PROTOCOL.P_FW_AUX_I2C8BIT,				PROTOCOL_DEVICE_ACCESS.USB_MCU,	8,	8,	0,		"USB_FW_AUX_I2C_8DAT",		"SMbus(Aux)",	PFLAG_2WIRE | PFLAG_READBACK | PFLAG_USB_ONLY | PFLAG_NEEDS_ACKS | PFLAG_NEEDS_DEV_ADDR	) );
			m_protocols.Add(WM_COMMS_PROTOCOL.P_FW_AUX_I2C16BIT,				new ProtocolInfo(WM_COMMS_PROTOCOL.P_FW_AUX_I2C16BIT,			PROTOCOL_DEVICE_ACCESS.USB_MCU,	16,	8,	0,		"USB_FW_AUX_I2C_16DAT",		"SMbus(Aux)",	PFLAG_2WIRE | PFLAG_READBACK | PFLAG_USB_ONLY | PFLAG_NEEDS_ACKS | PFLAG_NEEDS_DEV_ADDR	) );
			//  Protocols for loading a bitstream to a register field, via the WISCE_BURNER function, to support CODEC memory loading
			m_protocols.Add(WM_COMMS_PROTOCOL.P_SPI_BURNWINE,					new ProtocolInfo(WM_COMMS_PROTOCOL.P_SPI_BURNWINE,				PROTOCOL_DEVICE_ACCESS.MIRATIA,	8,	32	,0,		"SPI_Burnwine",				"4 WIRE",		PFLAG_4WIRE | PFLAG_READBACK	) );
			//  Soundwire
			m_protocols.Add(WM_COMMS_PROTOCOL.P_SOUNDWIRE,						new ProtocolInfo(WM_COMMS_PROTOCOL.P_SOUNDWIRE,					PROTOCOL_DEVICE_ACCESS.MIRATIA,	8,	15,	0,		"SoundWire",				"SoundWire",	PFLAG_4WIRE | PFLAG_READBACK | PFLAG_NEEDS_DEV_ADDR	) );

			//=======  DEFINE THE SYNONYMS FOR FILE READING
			m_synonyms.Add("3wire_8_bit_data",		WM_COMMS_PROTOCOL.P_SPI_8BIT_4TH_WIRE);
			m_synonyms.Add("3wire_8data_SDOUTread",	WM_COMMS_PROTOCOL.P_SPI_8BIT_4TH_WIRE);
			m_synonyms.Add("3wire_8data_SDINread",	WM_COMMS_PROTOCOL.P_SPI_8BIT_3WIRE);
			m_synonyms.Add("3wire_16_bit_data",		WM_COMMS_PROTOCOL.P_SPI_16BIT_4TH_WIRE);
			m_synonyms.Add("3wire_16data_SDOUTread",	WM_COMMS_PROTOCOL.P_SPI_16BIT_4TH_WIRE);
			m_synonyms.Add("3wire_16data_SDINread",	WM_COMMS_PROTOCOL.P_SPI_16BIT_3WIRE);
			m_synonyms.Add("i2c_16_bit_data",			WM_COMMS_PROTOCOL.P_I2C_TRUE_16BIT);
			m_synonyms.Add("i2c_8_bit_data",			WM_COMMS_PROTOCOL.P_I2C_TRUE_8BIT);
			m_synonyms.Add("USB_MCU_CONF",			WM_COMMS_PROTOCOL.P_DIRECTMCU);
			m_synonyms.Add("USB_FIRMWARE_CONF",		WM_COMMS_PROTOCOL.P_FW_CONTROL);
			m_synonyms.Add("USB_FW_CONF",				WM_COMMS_PROTOCOL.P_FW_CONTROL);
			m_synonyms.Add("4wireSPI_32inx_8dat_16pad",	WM_COMMS_PROTOCOL.P_SPI_32IX_8DAT_4WIRE);
		}


		/// <summary>
		///  Determine how many bits of data are sent in the protocol
		/// </summary>
		/// <param name="protocol">The interface protocol</param>
		/// <returns>Number of bits sent as data - or -1 if the protocol is invalid</returns>
		public static int NumberBits(WM_COMMS_PROTOCOL protocol)
		{
			ProtocolInfo protInfo;
			if (m_protocols.TryGetValue(protocol, out protInfo))
				return protInfo.m_dataBits;
			return -1;
		}


		/// <summary>
		///  Determine how many bits of data are used as an index in the protocol
		/// </summary>
		/// <param name="protocol">The interface protocol</param>
		/// <returns>Number of bits sent as an index - or -1 if the protocol is invalid or has no index</returns>
		public static int IndexBits(WM_COMMS_PROTOCOL protocol)
		{
			ProtocolInfo protInfo;
			if (m_protocols.TryGetValue(protocol, out protInfo))
				return protInfo.m_indexBits;
			return -1;
		}


		/// <summary>
		///  Determine how many bits of padding are sent in the protocol
		/// </summary>
		/// <param name="protocol">The interface protocol</param>
		/// <returns>Number of bits sent as padding - or -1 if the protocol is invalid or has no padding</returns>
		public static int PaddingBits(WM_COMMS_PROTOCOL protocol)
		{
			ProtocolInfo protInfo;
			if (m_protocols.TryGetValue(protocol, out protInfo))
				return protInfo.m_paddingBits;
			return -1;
		}


		/// <summary>
		///  Get the comms protocol string used for game files.  Locally defined as protocols may have multiple names when being read in.
		/// </summary>
		/// <param name="protocol">The interface protocol</param>
		/// <returns>Name of this protocolas a string written to game files.</returns>
		public static string FileString(WM_COMMS_PROTOCOL protocol)
		{
			ProtocolInfo protInfo;
			if (m_protocols.TryGetValue(protocol, out protInfo))
				return protInfo.m_fileString;
			return "Pr_not_defined";
		}


		/// <summary>
		///  Get the Identification string for a protocol
		/// </summary>
		/// <param name="protocol">The interface protocol</param>
		/// <returns>Name of this protocol as a string in the file templates</returns>
		public static string IDString(WM_COMMS_PROTOCOL protocol)
		{
			ProtocolInfo protInfo;
			if (m_protocols.TryGetValue(protocol, out protInfo))
				return protInfo.m_IDString;
			return "P_UNKNOWN";
		}


		/// <summary>
		///  Get the protocol string used in the control window text box in the gui
		/// </summary>
		/// <param name="protocol">The interface protocol</param>
		/// <returns>Name of this protocol as a string in the file templates</returns>
		public static string GetTextBoxString(WM_COMMS_PROTOCOL protocol, int numberOfDatabits, int deviceAddress, bool dataBinaryformat)
		{
			ProtocolInfo protInfo;
			string tbString = " (Other)";
			string devAddString = "";

			// To display the device address in the control window 
			if ((ProtocolNeedsDeviceAddress(protocol)) ||
				(ProtocolOptionalDeviceAddress(protocol) && TransportUtils.UnknownDeviceAddress != deviceAddress))
			{
				devAddString = String.Format(" (0x{0:X})", deviceAddress);
			}

			if (m_protocols.TryGetValue(protocol, out protInfo))
			{
				if ((!String.IsNullOrEmpty(protInfo.m_shortTextBoxString)) && 
					(16 == numberOfDatabits) && 
					(dataBinaryformat))
				{
					tbString = protInfo.m_shortTextBoxString;
				}
				else
				{
					tbString = protInfo.m_textBoxString;
				}
			}

            return String.Format(" {0:s}{1:s}", tbString, devAddString);
		}


		/// <summary>
		///  Get the protocol string used in the control window text box in the gui
		/// </summary>
		/// <param name="protocol">The interface protocol</param>
		/// <returns>Name of this protocol as a string in the file templates</returns>
		public static string ShortTextBoxString(WM_COMMS_PROTOCOL protocol)
		{
			ProtocolInfo protInfo;
			if (m_protocols.TryGetValue(protocol, out protInfo))
				return protInfo.m_shortTextBoxString;
			return String.Empty;
		}


		/// <summary>
		///  Get the protocol type from a string.  Searches the dictionary first then checks the list of synonyms.
		/// </summary>
		/// <param name="protocolString">The file string to interpret</param>
		/// <returns>The protocol being requested</returns>
		public static WM_COMMS_PROTOCOL GetProtocolFromFileString(String protocolString)
		{
			WM_COMMS_PROTOCOL result = WM_COMMS_PROTOCOL.P_UNKNOWN;

			 // Look for match in official names
			foreach (KeyValuePair<WM_COMMS_PROTOCOL, ProtocolInfo> item in m_protocols)
			{
				if (String.Compare(item.Value.m_fileString, protocolString, /*ignorecase*/ true) == 0)
				{
					result = item.Key;
					break;
				}
			}

			// If no match found in official names, try the known synonyms.
			if (WM_COMMS_PROTOCOL.P_UNKNOWN == result)
			{
				foreach (KeyValuePair<String, WM_COMMS_PROTOCOL> item in m_synonyms)
				{
					if (String.Compare(item.Key, protocolString, true) == 0)
					{
						result = item.Value;
						break;
					}
				}
			}
			return result;
		}


		// Overload to aadress the default setting issue in Jericho
		public static WM_COMMS_PROTOCOL GetProtocolFromFileString(CONTROL_INTERFACE controlInterface, String protocolString)
		{
			WM_COMMS_PROTOCOL result = WM_COMMS_PROTOCOL.P_UNKNOWN;
			
			// If the final MIPI field hasn't been filled?
			if (String.IsNullOrEmpty(protocolString))
			{
				switch (controlInterface)
				{
					case CONTROL_INTERFACE.CTRL_AC97:
					{
						result = WM_COMMS_PROTOCOL.P_AC97;
						break;
					}
					case CONTROL_INTERFACE.CTRL_HDA:
					{
						result = WM_COMMS_PROTOCOL.P_HDA;						
						break;
					}
					default:
					{
						break;
					}
				}
			}
			else 
			{
				result = GetProtocolFromFileString(protocolString);
			}

			return result;
		}


		/// <summary>
		/// Returns the protocol required to access a given bitwidth.
		/// </summary>
		/// <description>
		/// For SPI style protocols, the interpretation of the read/write bit (and hence support of a particular type) is handled by firmware.
		/// Therefore, the base protocol must be set according to the data size required.
		/// </description>
		/// <param name="baseProtocol">The most generic protocol compatible with all register sizes</param>
		/// <param name="bitWidth">The width of the register data to access</param>
		/// <returns>The protocol that supports the given bit width</returns>
		public static WM_COMMS_PROTOCOL GetProtocolForBitWidth(WM_COMMS_PROTOCOL baseProtocol, int bitWidth)
		{
			WM_COMMS_PROTOCOL result = baseProtocol;
			ProtocolInfo baseProtInfo;

			// Do a quick check to see if we're already set for the right bit depth.
			if (m_protocols.TryGetValue(baseProtocol, out baseProtInfo) 
				&& baseProtInfo.m_dataBits != bitWidth
				&& PROTOCOL_DEVICE_ACCESS.INVALID != baseProtInfo.m_access)
			{
				// Look through the dictionary to see if there's a matching protocol that will have the correct bitwidth
				foreach (KeyValuePair<WM_COMMS_PROTOCOL, ProtocolInfo> item in m_protocols)
				{
					ProtocolInfo protInfo = item.Value;
					if (protInfo.m_flags == baseProtInfo.m_flags &&
						protInfo.m_access == baseProtInfo.m_access && 
						protInfo.m_indexBits == baseProtInfo.m_indexBits &&
						protInfo.m_paddingBits == baseProtInfo.m_paddingBits &&
						protInfo.m_dataBits == bitWidth)
					{
						result = item.Key;
						break;
					}
				}
			}

			return result;
		}


		public static bool ProtocolSupported(WM_COMMS_PROTOCOL protocol)
		{
			ProtocolInfo protInfo;
			bool result = false;
			if (m_protocols.TryGetValue(protocol, out protInfo))
			{
				if (PROTOCOL_DEVICE_ACCESS.INVALID != protInfo.m_access)
					result = true;
			}
			return result;
		}


		/// <summary>
		/// Indicates if the specified protocol uses a device address specifier as part of the serial bitstream.
		/// </summary>
		/// <param name="protocol">WM_COMMS_PROTOCOL to check</param>
		/// <returns>true if a device address is required, false if not (or the protocol is unknown)
		/// </returns>
		public static bool ProtocolNeedsDeviceAddress(WM_COMMS_PROTOCOL protocol)
		{
			ProtocolInfo protInfo;
			bool result = false;
			if (m_protocols.TryGetValue(protocol, out protInfo))
			{
				if ((protInfo.m_flags & PFLAG_NEEDS_DEV_ADDR) != 0)
					result = true;
			}
			return result;
		}


		/// <summary>
		/// Indicates if the specified protocol uses an optional device address specifier as part of the serial bitstream.
		/// </summary>
		/// <param name="protocol">WM_COMMS_PROTOCOL to check</param>
		/// <returns>true if a device address is required, false if not (or the protocol is unknown)
		/// </returns>
		public static bool ProtocolOptionalDeviceAddress(WM_COMMS_PROTOCOL protocol)
		{
			ProtocolInfo protInfo;
			bool result = false;
			if (m_protocols.TryGetValue(protocol, out protInfo))
			{
				if ((protInfo.m_flags & PFLAG_OPTIONAL_DEV_ADDR) != 0)
					result = true;
			}
			return result;
		}


		public static CONTROL_INTERFACE GetProtocolInterface(WM_COMMS_PROTOCOL protocol)
		{
			CONTROL_INTERFACE result = CONTROL_INTERFACE.CTRL_UNKNOWN;

			if (WM_COMMS_PROTOCOL.P_HDA == protocol)
			{
				result = CONTROL_INTERFACE.CTRL_HDA;
			}
			else if (WM_COMMS_PROTOCOL.P_AC97 == protocol)
			{
				result = CONTROL_INTERFACE.CTRL_AC97;
			}
			else if (ProtocolIs2Wire(protocol))
			{
				result = CONTROL_INTERFACE.CTRL_2WIRE;
			}
			else if (ProtocolIs3Wire(protocol))
			{
				result = ProtocolIs4Wire(protocol) ? CONTROL_INTERFACE.CTRL_4WIRE : CONTROL_INTERFACE.CTRL_3WIRE;
			}
			else 
			{
				result = CONTROL_INTERFACE.CTRL_UNKNOWN;
			}

			return result;
		}
		
		
		public static bool ProtocolAllowsReadback(WM_COMMS_PROTOCOL protocol)
		{
			return CheckFlag(protocol, PFLAG_READBACK);
		}

		
		public static bool ProtocolIsSPILike(WM_COMMS_PROTOCOL protocol)
		{
			return CheckFlag(protocol, PFLAG_RW_TOGETHER);
		}


		public static bool ProtocolIs2Wire(WM_COMMS_PROTOCOL protocol)
		{
			return CheckFlag(protocol, PFLAG_2WIRE);
		}

		
		public static bool ProtocolIs3Wire(WM_COMMS_PROTOCOL protocol)
		{
			return CheckFlag(protocol, PFLAG_3WIRE);
		}

		
		public static bool ProtocolIs4Wire(WM_COMMS_PROTOCOL protocol)
		{
			return CheckFlag(protocol, PFLAG_4WIRE);
		}


		/// <summary>
		/// Checks if the protocol has the specified bits set in its flags
		/// </summary>
		/// <param name="protocol">The interface protocol</param>
		/// <param name="flag">The flag to test</param>
		/// <returns>Indicator that the flag is set</returns>
		private static bool CheckFlag(WM_COMMS_PROTOCOL protocol, uint flag)
		{
			ProtocolInfo protInfo;
			bool result = false;
			if (m_protocols.TryGetValue(protocol, out protInfo))
			{
				if (flag == (protInfo.m_flags & flag))
					result = true;
			}
			return result;
		}


		/// <summary>
		/// Calculate the increment which is required to move to the next register when looping through a bank of registers.
		/// </summary>
		/// <param name="currentProtocol">The protocol to use when reading the latest data.</param>
		/// <param name="baseProtocol">The base protocol; usually in accordance with the default 16-bit width for standard Jericho variables.</param>
		/// <returns>The increment in W-step in order to access the next register in sequence.</returns>
		public static int GetAddressIncrement(WM_COMMS_PROTOCOL currentProtocol, WM_COMMS_PROTOCOL baseProtocol)
		{
			int result = 1;

			if (WM_COMMS_PROTOCOL.P_UNKNOWN != currentProtocol && WM_COMMS_PROTOCOL.P_UNKNOWN != baseProtocol)
			{
				// Calculate the base bit widths
				int currentWidth = CommsProtocol.NumberBits(currentProtocol);
				int baseWidth = CommsProtocol.NumberBits(baseProtocol);

				// Check that both bit widths are valid and the ratio is an integer.
				if (currentWidth > 0 && baseWidth > 0 && baseWidth <= currentWidth && (currentWidth % baseWidth == 0))
				{
					result = currentWidth / baseWidth;
				}
			}

			return result;
		}


		/// <summary>
		/// Convert a user-friendly register region format into an appropriate parameter for controllinterface_setformat.
		/// <description>
		/// The primary base protocol used to access all variables of WM_REGULAR type is 16-bit.
		/// Therefore, skipping to the correct position in a register region requires that register region be accessed whilst being viewed as 16, 24 or 32-bit in the controllinterface layer.
		/// The scaling is fairly simple, as wdb widths are restricted to these multiples of the default finest grained width in TestBit.
		/// Therefore, any lower protocol bit width should simply scale the address pointer to a multiple of the finest grained W-step.
		/// There should be no need to additionally pad the bitstream to achieve the lower bit widths, as it should be guaranteed to have the correct indices relative to W=0.
		/// </description>
		/// </summary>
		/// <param name="registerRegionWidth">The literal bit width of the target register region.</param>
		/// <param name="baseProtocol">WM_COMMSPROTOCOL.P_SPI_16IX_16DAT_4WIRE by default, but derived from WM_SYSTEM_MODE protocol in order to support lowest bit width in a bank, if necessary.</param>
		/// <param name="baseRegionWidth">The literal width of the prevailing protocol; usually this will be 16, but register banks is singular, smaller widths will be supported.</param>
		/// <returns>The translation of the user-friendly protocol format into an alternative protocol with a CFRM compatible bit width.</returns>
		public static WM_COMMS_PROTOCOL GetRegionProtocol(int registerRegionWidth, WM_COMMS_PROTOCOL baseProtocol, int baseRegionWidth)
		{
			WM_COMMS_PROTOCOL result = baseProtocol;

			if (registerRegionWidth != baseRegionWidth)
			{
				result = GetProtocolForBitWidth(result, registerRegionWidth);
			}

			return result;
		}
	}
}
