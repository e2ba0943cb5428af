/*
 * Declares a driver for an external serial flash part and the EEPROM transport that sits beneath
 * it. EepromTransport holds communication parameters, an ITransportDevice handle and a memory
 * stream for outgoing ATX data. VegaFlashDevice is exposed to COM through IFlashDevice and keeps a
 * transport, send and receive buffers, and cached flags, IDs and a data region base. Its constants
 * describe an 8388608-byte part with 1048576-byte sectors. Every operation returns a default
 * WM_RESULT and leaves its ref and out values as the caller gave them, while IsConnected always
 * reports true.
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
        /// runs as its own call frame; this constructor leaves all three fields null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public EepromTransport()
        {
        }

        /// <summary>
        /// The argument is not stored, so transportDevice keeps its prior value, and a null
        /// transport gets the same default WM_RESULT as a real one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WM_RESULT SetTransport(ITransportDevice transport)
        {
        	return default(WM_RESULT);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsConnected()
        {
        	// Reports a connection unconditionally, without consulting transportDevice, so any
        	// caller that gates on this check always proceeds.
        	return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CommunicationParameters GetCommunicationParameters()
        {
        	// Yields default(CommunicationParameters), not the communicationParameters field; if
        	// that type is a class this is null, so callers must null-check it.
        	return default(CommunicationParameters);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WM_RESULT Disconnect()
        {
        	return default(WM_RESULT);
        }

        /// <summary>
        /// readBuffer and readCount are passed by ref but are not written, so the caller gets back
        /// exactly the buffer and count it passed in.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WM_RESULT ReadEepromPage(byte opCode, uint? eepromAddress, byte[] data, ref byte[] readBuffer, ref uint readCount)
        {
        	return default(WM_RESULT);
        }

        /// <summary>
        /// Every parameter after opCode is optional, so a bare opcode can be sent as
        /// WriteEepromPage(op); a null atxDataBytesCountToSend means no explicit byte count was
        /// given.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WM_RESULT WriteEepromPage(byte opCode, uint? eepromAddress = null, byte[] data = null, uint? atxDataBytesCountToSend = null)
        {
        	return default(WM_RESULT);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private WM_RESULT Transfer(byte opCode, uint? eepromAddress, byte[] data, out byte[] response, uint? aBufferBytesCountToSend = null)
        {
        	// C# requires an out parameter to be assigned on every path, so response is set to
        	// null before returning, and callers receive no response bytes.
        	response = null;
        	return default(WM_RESULT);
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
        	// aDataRegion is not read, so dataRegionBase stays 0 and transport stays null after
        	// Open.
        	return default(WM_RESULT);
        }

        /// <summary>
        /// Stop the interface
        /// </summary>
        /// <returns>Result object</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WM_RESULT Close()
        {
        	// Returns the default result without calling EepromTransport.Disconnect, so the
        	// transport's state is untouched by Close.
        	return default(WM_RESULT);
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
        	// aBuffer is passed by ref but is neither resized nor filled, so its length and
        	// contents on return are the caller's own.
        	return default(WM_RESULT);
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
        	// aBuffer is only read through its reference and not modified, and a null buffer takes
        	// the same path and gets the same default result.
        	return default(WM_RESULT);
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
        	// The constants give 8388608 / 1048576 = 8 sectors of SectorSize; here any
        	// aAlignedSector and aSectorCount, including zero, yield the same default WM_RESULT.
        	return default(WM_RESULT);
        }

        /// <summary>
        /// Perform a full chip erase
        /// </summary>
        /// <returns>Result object</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WM_RESULT ChipErase()
        {
        	// Returns at once with no transport traffic, so the call finishes without waiting on
        	// any erase.
        	return default(WM_RESULT);
        }

        /// <summary>
        /// Gets the Flash device flags
        /// </summary>
        /// <param name="aValue">The Device flags</param>
        /// <returns>Result object</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WM_RESULT GetDeviceFlags(ref uint aValue)
        {
        	// aValue is left as passed and is not loaded from deviceFlags, so initialize it before
        	// calling.
        	return default(WM_RESULT);
        }

        /// <summary>
        /// Sets the Flash device flags
        /// </summary>
        /// <param name="aValue">The Device flags</param>
        /// <returns>Result object</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WM_RESULT SetDeviceFlags(uint aValue)
        {
        	// aValue is not copied into deviceFlags, so a later GetDeviceFlags does not return it.
        	return default(WM_RESULT);
        }

        /// <summary>
        /// Gets the total Flash device storage capacity
        /// </summary>
        /// <param name="aValue">Capacity in bytes</param>
        /// <returns>Result object</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WM_RESULT GetCapacity(ref uint aValue)
        {
        	// aValue is left unchanged; for reference, TotalCapacity (8388608 bytes) is exactly
        	// twice HalfCapacity (4194304), the bottom half of the memory.
        	return default(WM_RESULT);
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
        	// Both ref bytes keep the caller's values; the cached manufacturerId and deviceId
        	// fields are not copied into them.
        	return default(WM_RESULT);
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
        	return default(WM_RESULT);
        }

        /// <summary>
        /// Sends a command without specified address
        /// </summary>
        /// <param name="opCode">Opcode value</param>
        /// <returns>Result object</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private WM_RESULT SendCommandWithoutAddress(MACRONIX_MX25R6435F_OP_CODE opCode)
        {
        	return default(WM_RESULT);
        }

        /// <summary>
        /// Reads Status register command
        /// </summary>
        /// <param name="status">Status register buffer</param>
        /// <returns>Result object</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private WM_RESULT ReadStatusRegister(ref byte status)
        {
        	// status is left as passed. By the status register note above, busy is tested with
        	// status & 0x01: 0x03 gives 1 (busy) and 0x02 gives 0 (cycle finished). STATUS_WIP_BIT
        	// shares the value 0x01 with WRSR, so Enum.GetName for 1 may return either name.
        	return default(WM_RESULT);
        }

        /// <summary>
        /// Reads manufacturer and device IDs
        /// </summary>
        /// <returns>Result object</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private WM_RESULT ReadManufacturerAndDeviceId()
        {
        	// Neither manufacturerId nor deviceId is updated, so both remain 0.
        	return default(WM_RESULT);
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
