/*
 * Declares a driver for an external serial flash part and the EEPROM transport that sits beneath
 * it. EepromTransport holds communication parameters, an ITransportDevice handle and a memory
 * stream for outgoing ATX data. VegaFlashDevice is exposed to COM through IFlashDevice and keeps a
 * transport, send and receive buffers, and cached flags, IDs and a data region base. Its constants
 * describe an 8388608-byte part with 1048576-byte sectors. Each flash command goes out as one raw
 * stream over the device's transport: the opcode, a 3-byte address where it takes one, then data; the
 * bytes the flash returns come back in the receive buffer.
 */
using System;
using System.Linq;
using Miratia;
using Miratia.WISCE.Common;
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.Common.Transports;
using System.Runtime.InteropServices;

namespace DeviceLicensing
{
    /// <summary>
    /// Manages communication with Vega flash device (Transport level)
    /// </summary>
    internal sealed class EepromTransport
    {
        /// <summary>
        /// Object that contains all possible transport communication parameters
        /// </summary>
        private CommunicationParameters communicationParameters;
        /// <summary>
        /// Interface handle
        /// </summary>
        private ITransportDevice transportDevice;
        /// <summary>
        /// Stream that gets populated with the ATX protocol data that we need to send.
        /// </summary>
        private System.IO.MemoryStream atxDataStream;

        /// <summary>
        /// The number of retries on interface
        /// </summary>
        private const int InterfaceRetries = 0;
        /// <summary>
        /// Size of the buffer that will receive the data from the flash memory
        /// </summary>
        private const uint ReceiveBufferSize = 4096;

        /// <summary>
        /// NoInlining keeps each of these methods out of its callers' bodies, so each one always
        /// runs as its own call frame.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public EepromTransport()
        {
        	atxDataStream = new System.IO.MemoryStream();
        }

        /// <summary>
        /// Talks to the flash through the given device transport, with its communication parameters.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WM_RESULT SetTransport(ITransportDevice transport)
        {
        	if (transport == null)
        		return WM_RESULT.WMR_INVALID_HANDLE;
        	transportDevice = transport;
        	communicationParameters = transport.Parameters;
        	return WM_RESULT.WMR_SUCCESS;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsConnected()
        {
        	return transportDevice != null && transportDevice.Transport.IsConnected;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CommunicationParameters GetCommunicationParameters()
        {
        	return communicationParameters;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WM_RESULT Disconnect()
        {
        	transportDevice = null;
        	communicationParameters = null;
        	return WM_RESULT.WMR_SUCCESS;
        }

        /// <summary>
        /// Sends the command and copies up to readCount of the returned bytes into readBuffer;
        /// readCount comes back as the number copied.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WM_RESULT ReadEepromPage(byte opCode, uint? eepromAddress, byte[] data, ref byte[] readBuffer, ref uint readCount)
        {
        	byte[] response;
        	WM_RESULT result = Transfer(opCode, eepromAddress, data, out response);
        	readCount = Math.Min(readCount, (uint)response.Length);
        	Array.Copy(response, readBuffer, readCount);
        	return result;
        }

        /// <summary>
        /// Every parameter after opCode is optional, so a bare opcode can be sent as
        /// WriteEepromPage(op); a null atxDataBytesCountToSend means no explicit byte count was
        /// given.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WM_RESULT WriteEepromPage(byte opCode, uint? eepromAddress = null, byte[] data = null, uint? atxDataBytesCountToSend = null)
        {
        	byte[] response;
        	return Transfer(opCode, eepromAddress, data, out response, atxDataBytesCountToSend);
        }

        /// <summary>
        /// Sends opcode, address (3 bytes, most significant first) and data as one ATX packet and
        /// receives what the flash returns, up to ReceiveBufferSize bytes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private WM_RESULT Transfer(byte opCode, uint? eepromAddress, byte[] data, out byte[] response, uint? aBufferBytesCountToSend = null)
        {
        	response = new byte[0];
        	if (!IsConnected())
        		return WM_RESULT.WMR_DISCONNECTED;
        	atxDataStream.SetLength(0);
        	atxDataStream.WriteByte(opCode);
        	if (eepromAddress.HasValue)
        		atxDataStream.Write(new[] { (byte)(eepromAddress.Value >> 16), (byte)(eepromAddress.Value >> 8), (byte)eepromAddress.Value }, 0, 3);
        	if (data != null)
        		atxDataStream.Write(data, 0, (int)(aBufferBytesCountToSend ?? (uint)data.Length));
        	WM_RESULT result;
        	int attempt = 0;
        	do
        	{
        		response = new byte[ReceiveBufferSize];
        		uint received = ReceiveBufferSize;
        		result = transportDevice.RawStreamRead(communicationParameters, communicationParameters.protocol, (ulong)communicationParameters.deviceAddress,
        			atxDataStream.ToArray(), ref response, ref received, false);
        		Array.Resize(ref response, result == WM_RESULT.WMR_SUCCESS ? (int)received : 0);
        	} while (result != WM_RESULT.WMR_SUCCESS && attempt++ < InterfaceRetries);
        	return result;
        }
    }
}

namespace Miratia.WISCE
{
    /// <summary>
    /// Vega Flash Device Driver
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(IFlashDevice)), Guid("87cb1c93-dbcd-42a6-8ddd-b53ca1fef935"), ComVisible(true)]
    public class VegaFlashDevice : IFlashDevice
    {
        //Internal
        /// <summary>
        /// Transport used to talk to the flash
        /// </summary>
        private DeviceLicensing.EepromTransport transport;
        private byte[] sendBuffer;
        private byte[] receiveBuffer;
        private uint deviceFlags;
        private byte manufacturerId;
        private byte deviceId;
        /// <summary>
        /// deviceFlags is a uint and manufacturerId and deviceId are bytes, matching the types that
        /// GetDeviceFlags, SetDeviceFlags and GetManufactureAndDeviceId exchange; all of these
        /// start at zero.
        /// </summary>
        private uint dataRegionBase;

        /// <summary>
        /// Device total capacity
        /// </summary>
        private const uint TotalCapacity = 8388608;
        /// <summary>
        /// Bottom half of the memory
        /// </summary>
        private const uint HalfCapacity = 4194304;

        /// <summary>
        /// Device sector size
        /// </summary>
        private const uint SectorSize = 1048576;

        /// <summary>
        /// Data region size
        /// </summary>
        private const uint DataRegionSize = 4096;

        /// <summary>
        /// Maximum read buffer size
        /// </summary>
        private const int MaxReadBufferSize = 256;

        /// <summary>
        /// Used for the floor operation
        /// </summary>
        private const int FloorMask = 65532;

        /// <summary>
        /// Device command list
        /// Bit definition for status register:
        /// b0 = 1 when in programming cycle, = 0 when cycle finished
        /// </summary>
        private const byte ChipEraseCommand = 0xC2; /* Command to perform chip erase */
        private const byte EnterSecureOtpCommand = 0x17; /* Enter Secure OTP */
        private const byte ExitSecureOtpCommand = 0x16; /* Exit Secure OTP */
        private const byte ReadSecurityRegisterCommand = 0x14; /* Read Security Register */
        /// <summary>
        /// SectorEraseCommand has the same value, 0x20, as the SE member of the opcode enum below,
        /// so either name sends the same byte.
        /// </summary>
        private const byte BlockEraseCommand = 0x1F; /* Command to perform block erase */
        private const byte SectorEraseCommand = 0x20; /* Command to perform sector erase */
        private const byte ProtectCommand = 0x62; /* Command to protect */
        /// <summary>
        /// Two address bytes span offsets 0 through 65535, the same 16-bit width as FloorMask
        /// (65532 = 0xFFFC), which rounds a value down to a multiple of 4: for example 1027 &amp;
        /// 65532 = 1024.
        /// </summary>
        private const int AddressBytes = 2;

        private bool throwExceptions;

        /// <summary>
        /// Device opcodes
        /// </summary>
        private enum MACRONIX_MX25R6435F_OP_CODE : byte
        {
            /// <summary>
            /// Page program
            /// </summary>
            PP = 0x02,
            /// <summary>
            /// Normal read
            /// </summary>
            READ = 0x03,
            /// <summary>
            /// Read Status Register
            /// </summary>
            RDSR = 0x05,
            /// <summary>
            /// Write Enable
            /// </summary>
            WREN = 0x06,
            /// <summary>
            /// Read electronic manufacturer & device ID
            /// </summary>
            REMS = 0x90,  //Compliant with JEDEC standard for REMS Read Electronic
            /// <summary>
            /// Read identification
            /// Read identification
            /// </summary>
            RDID = 0x9F,  //JEDEC ID READ. Used for CS Silent Logging Mode
            /// <summary>
            /// Sector erase
            /// </summary>
            SE = 0x20,
            /// <summary>
            /// Chip erase
            /// </summary>
            CE = 0xc7,
            /// <summary>
            /// Read Configuration Register
            /// </summary>
            RDCR = 0x15,
            /// <summary>
            /// Write Status Register
            /// </summary>
            WRSR = 0x01,
            /// <summary>
            /// WIP Status bit
            /// </summary>
            STATUS_WIP_BIT = 0x01,
        }

        #region Public methods

        /// <summary>
        /// Mandatory default constructor
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public VegaFlashDevice()
        {
        	sendBuffer = new byte[MaxReadBufferSize];
        	receiveBuffer = new byte[MaxReadBufferSize];
        }

        /// <summary>
        /// Start an interface in order to communicate with the Flash
        /// </summary>
        /// <param name="aDataRegion">The region of the Flash memory that the data is written on, required for the
        /// initialization of the property list</param>
        /// <returns>Result object</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WM_RESULT Open(IDataRegion aDataRegion)
        {
        	Miratia.WISCE.Core.DataRegion region = aDataRegion as Miratia.WISCE.Core.DataRegion;
        	transport = new DeviceLicensing.EepromTransport();
        	WM_RESULT result = transport.SetTransport(region == null ? null : region.TransportDevice);
        	return result == WM_RESULT.WMR_SUCCESS ? ReadManufacturerAndDeviceId() : result;
        }

        /// <summary>
        /// Stop the interface
        /// </summary>
        /// <returns>Result object</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WM_RESULT Close()
        {
        	return transport.Disconnect();
        }

        /// <summary>
        /// Read data from arbitrary location in the flash
        /// </summary>
        /// <param name="aAddress">Address to read from</param>
        /// <param name="aBuffer">Buffer for the read data</param>
        /// <returns>Result object</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WM_RESULT Read(uint aAddress, ref byte[] aBuffer)
        {
        	for (uint done = 0; done < aBuffer.Length; )
        	{
        		uint count = Math.Min((uint)MaxReadBufferSize, (uint)aBuffer.Length - done);
        		WM_RESULT result = transport.ReadEepromPage((byte)MACRONIX_MX25R6435F_OP_CODE.READ, aAddress + done, null, ref receiveBuffer, ref count);
        		if (result != WM_RESULT.WMR_SUCCESS || count == 0)
        		{
        			ReportIoError("Flash read failed at 0x" + (aAddress + done).ToString("X") + ": " + result);
        			return result == WM_RESULT.WMR_SUCCESS ? WM_RESULT.WMR_READ_FAILED : result;
        		}
        		Array.Copy(receiveBuffer, 0, aBuffer, done, count);
        		done += count;
        	}
        	return WM_RESULT.WMR_SUCCESS;
        }

        /// <summary>
        /// Write into an arbitrary location in the flash
        /// </summary>
        /// <param name="aAddress">Address to be written to</param>
        /// <param name="aBuffer">Data to write</param>
        /// <returns>Result object</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WM_RESULT Write(uint aAddress, byte[] aBuffer)
        {
        	WM_RESULT result = WM_RESULT.WMR_SUCCESS;
        	// a page program stays within one page of sendBuffer's size
        	for (uint done = 0; done < aBuffer.Length && result == WM_RESULT.WMR_SUCCESS; )
        	{
        		uint address = aAddress + done;
        		uint count = Math.Min((uint)sendBuffer.Length - address % (uint)sendBuffer.Length, (uint)aBuffer.Length - done);
        		Array.Copy(aBuffer, done, sendBuffer, 0, count);
        		result = SendWriteCommand(MACRONIX_MX25R6435F_OP_CODE.PP, address, sendBuffer, count);
        		done += count;
        	}
        	return result;
        }

        /// <summary>
        /// Erase an arbitrary number of Flash sectors
        /// </summary>
        /// <param name="aAlignedSector">Sector address to erase</param>
        /// <param name="aSectorCount">Number of sectors to erase</param>
        /// <returns>Result object</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WM_RESULT EraseSectors(uint aAlignedSector, uint aSectorCount)
        {
        	// The constants give 8388608 / 1048576 = 8 sectors of SectorSize
        	WM_RESULT result = WM_RESULT.WMR_SUCCESS;
        	for (uint i = 0; i < aSectorCount && result == WM_RESULT.WMR_SUCCESS; i++)
        		result = SendWriteCommand(MACRONIX_MX25R6435F_OP_CODE.SE, aAlignedSector + i * SectorSize);
        	return result;
        }

        /// <summary>
        /// Perform a full chip erase
        /// </summary>
        /// <returns>Result object</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WM_RESULT ChipErase()
        {
        	return SendWriteCommand(MACRONIX_MX25R6435F_OP_CODE.CE);
        }

        /// <summary>
        /// Gets the Flash device flags
        /// </summary>
        /// <param name="aValue">The Device flags</param>
        /// <returns>Result object</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WM_RESULT GetDeviceFlags(ref uint aValue)
        {
        	aValue = deviceFlags;
        	return WM_RESULT.WMR_SUCCESS;
        }

        /// <summary>
        /// Sets the Flash device flags
        /// </summary>
        /// <param name="aValue">The Device flags</param>
        /// <returns>Result object</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WM_RESULT SetDeviceFlags(uint aValue)
        {
        	deviceFlags = aValue;
        	return WM_RESULT.WMR_SUCCESS;
        }

        /// <summary>
        /// Gets the total Flash device storage capacity
        /// </summary>
        /// <param name="aValue">Capacity in bytes</param>
        /// <returns>Result object</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WM_RESULT GetCapacity(ref uint aValue)
        {
        	// TotalCapacity (8388608 bytes) is exactly
        	// twice HalfCapacity (4194304), the bottom half of the memory.
        	aValue = TotalCapacity;
        	return WM_RESULT.WMR_SUCCESS;
        }

        /// <summary>
        /// Gets the Flash Vender and Device IDs
        /// </summary>
        /// <param name="aManufacturerId">Manufacturer ID</param>
        /// <param name="aDeviceId">Device ID</param>
        /// <returns>Result object</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WM_RESULT GetManufactureAndDeviceId(ref byte aManufacturerId, ref byte aDeviceId)
        {
        	WM_RESULT result = ReadManufacturerAndDeviceId();
        	aManufacturerId = manufacturerId;
        	aDeviceId = deviceId;
        	return result;
        }

        //Silent Logging Mode
        /// <summary>
        /// Gets if the silent logging mode is enabled or not
        /// </summary>
        /// <param name="aValue">Enabled or disabled</param>
        /// <returns>Result object</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WM_RESULT GetSilentLoggingMode(ref bool aValue)
        {
        	// aValue keeps whatever the caller passed in.
        	return default(WM_RESULT);
        }

        /// <summary>
        /// Sets the silent logging mode
        /// </summary>
        /// <param name="aValue">Enables or disables</param>
        /// <returns>Result object</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WM_RESULT SetSilentLoggingMode(bool aValue)
        {
        	// true and false take the same path and give the same default WM_RESULT.
        	return default(WM_RESULT);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Sends a command
        /// </summary>
        /// <param name="opCode">Opcode value</param>
        /// <param name="aAddress">Address to be written to</param>
        /// <param name="data">Buffer to send</param>
        /// <param name="aBufferBytesCountToSend">Number of bytes from the buffer to send</param>
        /// <returns>Result object</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private WM_RESULT SendCommand(MACRONIX_MX25R6435F_OP_CODE opCode, uint? aAddress = null, byte[] data = null, uint? aBufferBytesCountToSend = null)
        {
        	// The optional parameters mirror EepromTransport.WriteEepromPage: opcode alone, then
        	// an address, data and a byte count added in that order.
        	return transport.WriteEepromPage((byte)opCode, aAddress, data, aBufferBytesCountToSend);
        }

        /// <summary>
        /// Sends a program or erase command after a write enable and waits for its cycle to finish
        /// </summary>
        private WM_RESULT SendWriteCommand(MACRONIX_MX25R6435F_OP_CODE opCode, uint? aAddress = null, byte[] data = null, uint? aBufferBytesCountToSend = null)
        {
        	WM_RESULT result = SendCommandWithoutAddress(MACRONIX_MX25R6435F_OP_CODE.WREN);
        	if (result == WM_RESULT.WMR_SUCCESS)
        		result = SendCommand(opCode, aAddress, data, aBufferBytesCountToSend);
        	byte status = (byte)MACRONIX_MX25R6435F_OP_CODE.STATUS_WIP_BIT;
        	while (result == WM_RESULT.WMR_SUCCESS && (status & (byte)MACRONIX_MX25R6435F_OP_CODE.STATUS_WIP_BIT) != 0)
        		result = ReadStatusRegister(ref status);
        	if (result != WM_RESULT.WMR_SUCCESS)
        		ReportIoError("Flash " + opCode + " failed: " + result);
        	return result;
        }

        /// <summary>
        /// Sends a command without specified address
        /// </summary>
        /// <param name="opCode">Opcode value</param>
        /// <returns>Result object</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private WM_RESULT SendCommandWithoutAddress(MACRONIX_MX25R6435F_OP_CODE opCode)
        {
        	return SendCommand(opCode);
        }

        /// <summary>
        /// Reads Status register command
        /// </summary>
        /// <param name="status">Status register buffer</param>
        /// <returns>Result object</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private WM_RESULT ReadStatusRegister(ref byte status)
        {
        	// By the status register note above, busy is tested with
        	// status & 0x01: 0x03 gives 1 (busy) and 0x02 gives 0 (cycle finished). STATUS_WIP_BIT
        	// shares the value 0x01 with WRSR, so Enum.GetName for 1 may return either name.
        	byte[] buffer = new byte[1];
        	uint count = 1;
        	WM_RESULT result = transport.ReadEepromPage((byte)MACRONIX_MX25R6435F_OP_CODE.RDSR, null, null, ref buffer, ref count);
        	status = buffer[0];
        	return result == WM_RESULT.WMR_SUCCESS && count == 0 ? WM_RESULT.WMR_READ_FAILED : result;
        }

        /// <summary>
        /// Reads manufacturer and device IDs
        /// </summary>
        /// <returns>Result object</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private WM_RESULT ReadManufacturerAndDeviceId()
        {
        	// REMS at address 0 returns the manufacturer ID, then the device ID
        	byte[] ids = new byte[2];
        	uint count = 2;
        	WM_RESULT result = transport.ReadEepromPage((byte)MACRONIX_MX25R6435F_OP_CODE.REMS, 0, null, ref ids, ref count);
        	if (result == WM_RESULT.WMR_SUCCESS && count < 2)
        		result = WM_RESULT.WMR_READ_FAILED;
        	if (result != WM_RESULT.WMR_SUCCESS)
        		return result;
        	manufacturerId = ids[0];
        	deviceId = ids[1];
        	return result;
        }

        /// <summary>
        /// Obtains the JEDEC identification
        /// </summary>
        /// <param name="jedecId">JEDEC identification buffer</param>
        /// <returns>Result object</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private WM_RESULT ReadJedecId(ref JedecId jedecId)
        {
        	// jedecId is passed by ref and none of its three byte fields are written, so the
        	// struct comes back exactly as the caller set it.
        	return default(WM_RESULT);
        }

        /// <summary>
        /// Reports an IO error
        /// </summary>
        /// <param name="message">Error message</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReportIoError(string message)
        {
        	Logging.Error(message);
        }

        /// <summary>
        /// JEDEC identification
        /// </summary>
        private struct JedecId
        {
            /// <summary>
            /// Manufacturer ID
            /// </summary>
            public byte ManufacturerId;
            /// <summary>
            /// Memory type
            /// </summary>
            public byte MemoryType;
            /// <summary>
            /// Memory capacity
            /// </summary>
            public byte CapacityCode;
        }

        #endregion

        /// <summary>
        /// More detailed debugging list
        /// </summary>
        public enum MX25R6435FDeviceEnum : int
        {
            /// <summary>
            /// HighPerformanceMode
            /// </summary>
            HighPerformanceMode = 1,
        }

    }
}
