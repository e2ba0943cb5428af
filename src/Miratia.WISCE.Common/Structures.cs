/*
 * Enums naming a device access kind and the highest device address for each bus interface; SPI and
 * HDA both equal 0xf, so those two names are aliases.
 */
using System.Windows.Forms;

using Miratia.WISCE.Common;
using Miratia.WISCE.Common.CoreInterfaces;

namespace Miratia.WISCE.Common
{
	[Scope(Scope.ScopeExtent.Common)]
	public enum PROTOCOL_DEVICE_ACCESS
	{
		MIRATIA,
		USB_MCU,
		INVALID
	};

	[Scope(Scope.ScopeExtent.Common)]
	public enum MAX_INTERFACE_DEVICE_ADDRESSES
	{
		MAX_I2C_DEVICE_ADDRESS = 0xfe,
		MAX_SPI_DEVICE_ADDRESS = 0xf,
		MAX_HDA_DEVICE_ADDRESS = 0xf,
		MAX_AC97_DEVICE_ADDRESS = 0x3
	}

}
