/*
 * Turns register traffic into and out of a flat byte stream for the byte-stream transport.
 * ByteStreamPackBlockWrite builds an outgoing block-write frame in the caller's buffer. The frame
 * holds an optional device-address byte, then the register address most significant byte first,
 * then an audio type byte or zero padding bytes depending on the protocol family, then the raw
 * data bytes. ByteStreamUnpackData walks a read-back buffer the other way, rebuilding big-endian
 * values and storing each at consecutive register addresses through AddRegisterValue. Both report
 * problems through a WMErrorCode plus a log line, and the remaining helpers supply fixed sizes,
 * the audio type code and RegisterAccess initialisation.
 */
using System;
using System.Runtime.InteropServices;
using Miratia.WISCE.Common;

internal unsafe partial class Module1
{
    /// <summary>
    /// There is no byte-stream state to release, so the body is empty.
    /// </summary>
    internal static void ByteStreamCleanup()
    {
    }

    /// <summary>
    /// Fixed 14-byte header; the device pointer is not read, so every byte-stream device reports
    /// the same size.
    /// </summary>
    internal static unsafe UInt16 ByteStreamGetHeaderSize(ByteStreamDevice* d)
    {
        {
            return 14;
        }
    }

    /// <summary>
    /// Reports the same 14 as ByteStreamGetHeaderSize; neither the device nor the parameters affect
    /// the result.
    /// </summary>
    internal static unsafe UInt16 ByteStreamGetMessageOverhead(ByteStreamDevice* d, CommunicationParameters parameters)
    {
        {
            return 14;
        }
    }

    /// <summary>
    /// Logs the new setting as "True" or "False" before storing it in the device's packDevAddress
    /// flag.
    /// </summary>
    internal static unsafe void ByteStreamSetPackDeviceAddress(ByteStreamDevice* d, [MarshalAs(UnmanagedType.U1)] bool packAddress)
    {
        {
            string n;

            if (packAddress)
            {
                n = "True";
            }
            else
            {
                n = "False";
            }

            Miratia.WISCE.Logging.Log(string.Format("ByteStream Transport - PackDeviceAddress: {0}", n));

            d->packDevAddress = packAddress;
        }
    }

    /// <summary>
    /// Rounds a bit count up to whole bytes: bits &gt;&gt; 3 gives the full bytes and any of the
    /// low three bits set adds one, so 12 gives 1 + 1 = 2, 16 gives exactly 2 and 0 gives 0.
    /// </summary>
    internal static uint BitsToBytes(uint bits)
    {
        return (bits >> 3) + ((0 != (bits & 7)) ? 1u : 0u);
    }

    /// <summary>
    /// Reads *pValueCount big-endian values of the protocol's data width from pPackedData and
    /// stores each through AddRegisterValue, starting at regAddr and stepping by addressIncrement;
    /// on return *pValueCount holds how many were stored.
    /// </summary>
    internal static unsafe WMErrorCode ByteStreamUnpackData(byte* pPackedData,
                              uint packedDataWidth, uint regAddr,
                              RegisterAccess* pValues,
                              uint* pValueCount, eProtocol protocol, int addressIncrement)
    {
        {
            uint d;
            int i;
            int protocolNumberBits = GetProtocolNumberBits((int)protocol);
            // Despite the name this holds padding in bytes, since the bit count is divided by 8
            // here.
            int protocolPaddingBits = GetProtocolPaddingBits((int)protocol) / 8;
            WMErrorCode retval_v0;
            uint valueCount;
            uint unpacked_data;

            retval_v0 = WMErrorCode.eError_OK;

            // Unpacking is attempted only for protocols that allow read-back, whose data width is
            // a whole number of bytes, and that are not one of the five excluded protocols;
            // anything else sets the count to 0 and returns eError_UnsupportedProtocol.
            if ((0 != ProtocolAllowsReadback((int)protocol)) && 0 == protocolNumberBits % 8 &&
            eProtocol.eProtocol_2WireMultiSlave != protocol &&
            eProtocol.eProtocol_6Wire != protocol &&
            eProtocol.eProtocol_SoundWireEmulation != protocol &&
            eProtocol.eProtocol_SoundWire != protocol &&
            eProtocol.eProtocol_4WireSerial != protocol
            )
            {
                // Because the width was already checked to be a multiple of 8, this is always 0
                // here, so requestedWords is just the byte count per value, e.g. 3 for 24-bit
                // data.
                int protocolNumBytes = (0 != (protocolNumberBits & 7)) ? 1 : 0;

                int requestedWords = (protocolNumberBits >> 3) + protocolNumBytes;

                // The subtraction is done in int and then cast to uint, so a width smaller than
                // the padding wraps to a huge value and fails the > 4 test. Both size checks only
                // log and set the return code; the unpacking below still runs.
                if (((uint)((int)packedDataWidth - protocolPaddingBits) > 4u) || (packedDataWidth > (uint)(requestedWords + protocolPaddingBits)))
                {
                    Miratia.WISCE.Logging.Log("ByteStream transport - unpacked data truncated.");
                    retval_v0 = WMErrorCode.eError_InsufficientBufferCapacity;
                }
                if (packedDataWidth < (uint)requestedWords)
                {
                    Miratia.WISCE.Logging.Log("ByteStream transport - unpacked data smaller than expected.");
                    retval_v0 = WMErrorCode.eError_InsufficientBufferCapacity;
                }

                valueCount = 0;

                // Values start after the padding bytes, except for the four audio protocols, where
                // reading begins at offset 0.
                d = (uint)protocolPaddingBits;
                if (eProtocol.eProtocol_AudioL0 == protocol ||
                    eProtocol.eProtocol_AudioL1 == protocol ||
                    eProtocol.eProtocol_AudioL2 == protocol ||
                    eProtocol.eProtocol_AudioL3 == protocol)
                {
                    d = 0;
                }

                // On entry *pValueCount is the requested number of values, and the loop reads
                // exactly that many.
                for (i = 0; i < *pValueCount; i++)
                {
                    // Unpack data

                    switch (requestedWords - 1)
                    {
                        // The switch is on bytes per value minus one, so cases 0 to 3 handle 1- to
                        // 4-byte values and advance d by that many bytes.
                        case 0:
                            unpacked_data = (pPackedData[d]);
                            d++;
                            break;
                        case 1:
                            unpacked_data = (uint)(pPackedData[d]) << 8 |
                                   (pPackedData[d + 1]);
                            d += 2;
                            break;
                        // Bytes are combined most significant first: for 24-bit data with bytes
                        // 0x12, 0x34, 0x56 this yields 0x123456 and d advances by 3.
                        case 2:
                            unpacked_data = (((uint)(pPackedData[d]) << 8 |
                                     (pPackedData[d + 1])) << 8 |
                                     (pPackedData[d + 2]));
                            d += 3;
                            break;
                        case 3:
                            unpacked_data = ((((uint)(pPackedData[d]) << 8 |
                                      (pPackedData[d + 1])) << 8 |
                                      (pPackedData[d + 2])) << 8 |
                                      (pPackedData[d + 3]));
                            d += 4;
                            break;
                        // Widths above 32 bits reach here and are read as a single byte, so d then
                        // advances by only 1 per value.
                        default:
                            Miratia.WISCE.Logging.Log("ByteStream transport - unsupported data size assuming 8 bit.");
                            unpacked_data = (pPackedData[d]);
                            d += 1;
                            break;
                    }

                    // Pack data into access buffer

                    AddRegisterValue(pValues, (regAddr), unpacked_data);

                    valueCount++;
                    // Adding the int increment after a uint cast lets a negative step count
                    // addresses downward through unsigned wraparound.
                    regAddr += (uint)addressIncrement;
                }

                *pValueCount = valueCount;
            }
            else
            {
                Miratia.WISCE.Logging.Log("ByteStream transport - protocol not supported or does not support read back.");
                *pValueCount = 0;
                retval_v0 = WMErrorCode.eError_UnsupportedProtocol;
            }

            return retval_v0;
        }
    }

    /// <summary>
    /// Builds one block-write frame in pPackedData and reports its length in *bytesPacked. For
    /// 2-wire protocols the size is checked against bufferSize up front. For 3-wire and 4-wire
    /// protocols the address and padding are written first, and only the bounded data copy checks
    /// the size. A supported protocol that is none of these leaves the buffer untouched, with
    /// *bytesPacked at 0 and eError_OK returned.
    /// </summary>
    internal static unsafe WMErrorCode ByteStreamPackBlockWrite(uint startReg, byte* value, uint dataLen, eProtocol protocol, int devAddr,
               [MarshalAs(UnmanagedType.U1)] bool packDevAddr, byte* pPackedData, uint bufferSize, uint* bytesPacked)
    {
        {
            int packetIndex;
            WMErrorCode retval_v0;
            uint bytesToPack;

            packetIndex = 0;
            retval_v0 = WMErrorCode.eError_OK;
            *bytesPacked = 0;

            if (0 != ProtocolSupported((int)protocol))
            {
                int protocolIndexBits;
                int i;
                int protocolPaddingBytes;

                protocolIndexBits = GetProtocolIndexBits((int)protocol);

                if (0 != ProtocolIs2Wire((int)protocol))
                {
                    // We don't support index width > 8 on 2 wire as there's no place to put the msb
                    if ((0 != (protocolIndexBits % 8)))
                    {
                        Miratia.WISCE.Logging.Log(string.Format("Byte Stream Block Write - protocol 0x{0:X4} not supported.", (int)protocol));
                        retval_v0 = WMErrorCode.eError_UnsupportedProtocol;
                    }
                    else
                    {
                        // Check container has space for: Optionally the addressByte + the register address + the data size
                        bytesToPack = (uint)((protocolIndexBits >> 3) + ((0 == (protocolIndexBits & 7)) ? 0 : 1)) + dataLen;
                        // The device-address byte is counted only when the caller asks for it and
                        // the protocol needs it; the same condition guards the write below, so the
                        // count matches what is written.
                        if (packDevAddr && 0 != ProtocolNeedsDeviceAddress((int)protocol))
                            bytesToPack += 1;

                        if ((eProtocol.eProtocol_AudioL0 == protocol) ||
                             (eProtocol.eProtocol_AudioL1 == protocol) ||
                             (eProtocol.eProtocol_AudioL2 == protocol) ||
                             (eProtocol.eProtocol_AudioL3 == protocol))
                        {
                            // Audio modes require the high level protocol in the address
                            bytesToPack++;
                        }

                        // Worked case: a 16-bit index, 10 data bytes, a packed device address and
                        // an audio protocol need 2 + 10 + 1 + 1 = 14 bytes, so a 13-byte buffer
                        // fails here with nothing written.
                        if (bytesToPack > bufferSize)
                        {
                            Miratia.WISCE.Logging.Log("ByteStream transport - buffer too small");
                            *bytesPacked = 0;
                            retval_v0 = WMErrorCode.eError_InsufficientBufferCapacity;
                        }
                        else
                        {
                            if ((packDevAddr) && 0 != ProtocolNeedsDeviceAddress((int)protocol))
                            {
                                pPackedData[0] = (byte)devAddr;
                                packetIndex += 1;
                                *bytesPacked += 1;
                            }

                            // Pack address

                            switch (protocolIndexBits - 8)
                            {
                                // The switch is on index bits minus 8, so cases 0, 8, 16 and 24
                                // cover 8- to 32-bit addresses, written most significant byte
                                // first after any device-address byte; e.g. 16-bit 0x1234 becomes
                                // 0x12, 0x34.
                                case 0:
                                    pPackedData[packetIndex] = (byte)(startReg);
                                    packetIndex++;
                                    *bytesPacked += 1;
                                    break;
                                case 8:
                                    pPackedData[packetIndex] = (byte)(startReg >> 8);
                                    packetIndex++;
                                    pPackedData[packetIndex] = (byte)(startReg);
                                    packetIndex++;
                                    *bytesPacked += 2;
                                    break;
                                case 16:
                                    pPackedData[packetIndex] = (byte)(startReg >> 16);
                                    packetIndex++;
                                    pPackedData[packetIndex] = (byte)(startReg >> 8);
                                    packetIndex++;
                                    pPackedData[packetIndex] = (byte)(startReg);
                                    packetIndex++;
                                    *bytesPacked += 3;
                                    break;
                                case 24:
                                    pPackedData[packetIndex] = (byte)(startReg >> 24);
                                    packetIndex++;
                                    pPackedData[packetIndex] = (byte)(startReg >> 16);
                                    packetIndex++;
                                    pPackedData[packetIndex] = (byte)(startReg >> 8);
                                    packetIndex++;
                                    pPackedData[packetIndex] = (byte)(startReg);
                                    packetIndex++;
                                    *bytesPacked += 4;
                                    break;
                                // Index widths that are multiples of 8 but outside 8 to 32, such
                                // as 40, land here and write only the low address byte.
                                default:
                                    {
                                        Miratia.WISCE.Logging.Log("ByteStream transport - unsupported index size assuming 8 bit.");
                                        pPackedData[packetIndex] = (byte)(startReg);
                                        packetIndex += 1;
                                        *bytesPacked += 1;
                                    }

                                    break;
                            }

                            // If audio pack the high level protocol
                            if ((eProtocol.eProtocol_AudioL0 == protocol) ||
                                (eProtocol.eProtocol_AudioL1 == protocol) ||
                                (eProtocol.eProtocol_AudioL2 == protocol) ||
                                (eProtocol.eProtocol_AudioL3 == protocol))
                            {
                                // The byte after the address carries MapProtocolToAudioType's code
                                // for the data width, e.g. 5 for 24-bit data.
                                pPackedData[packetIndex] = MapProtocolToAudioType(protocol,
                                                                                    GetProtocolNumberBits((int)protocol));
                                packetIndex++;
                                *bytesPacked += 1;
                            }

                            // Pack data
                            if (memcpy_s(&pPackedData[packetIndex], bufferSize, value, dataLen) == 0)
                                *bytesPacked += dataLen;
                            else
                            {
                                // memcpy_s returns nonzero when the data does not fit the
                                // destination size it is given; in that case *bytesPacked leaves
                                // out the data and the call returns
                                // eError_InsufficientBufferCapacity.
                                Miratia.WISCE.Logging.Log("ByteStream transport - Block Write data truncated.");
                                retval_v0 = WMErrorCode.eError_InsufficientBufferCapacity;
                            }
                        }
                    }

                }
                else if (0 != ProtocolIs3Wire((int)protocol) ||
                    0 != ProtocolIs4Wire((int)protocol))
                {
                    // Padding is converted to whole bytes, and each one is written as a zero after
                    // the address.
                    protocolPaddingBytes = GetProtocolPaddingBits((int)protocol) / 8;

                    if (packDevAddr)
                        ProtocolNeedsDeviceAddress((int)protocol);

                    // Pack the address
                    switch (protocolIndexBits - 8)
                    {
                        // In this family each address is written from offset 0, most significant
                        // byte first, with packetIndex set to the number of address bytes.
                        case 0:
                            pPackedData[0] = (byte)startReg;
                            packetIndex = 1;
                            *bytesPacked += 1;
                            break;
                        // 15-bit index: the top byte is masked with 0x7f, so 0x8123 packs as 0x01,
                        // 0x23.
                        case 7:
                            pPackedData[0] = (byte)((startReg >> 8) & 0x7f);
                            pPackedData[1] = (byte)(startReg);
                            packetIndex = 2;
                            *bytesPacked += 2;
                            break;
                        case 8:
                            pPackedData[0] = (byte)(startReg >> 8);
                            pPackedData[1] = (byte)(startReg);
                            packetIndex = 2;
                            *bytesPacked += 2;
                            break;
                        // 31-bit index, masked the same way in its top byte.
                        case 23:
                            pPackedData[0] = (byte)((startReg >> 24) & 0x7f);
                            pPackedData[1] = (byte)(startReg >> 16);
                            pPackedData[2] = (byte)(startReg >> 8);
                            pPackedData[3] = (byte)(startReg);
                            packetIndex = 4;
                            *bytesPacked += 4;
                            break;
                        case 24:
                            pPackedData[0] = (byte)(startReg >> 24);
                            pPackedData[1] = (byte)(startReg >> 16);
                            pPackedData[2] = (byte)(startReg >> 8);
                            pPackedData[3] = (byte)(startReg);
                            packetIndex = 4;
                            *bytesPacked += 4;
                            break;
                        // Any other width, 24 bits among them, is written as one byte.
                        default:
                            {
                                Miratia.WISCE.Logging.Log("ByteStream transport - unsupported index size assuming 8 bit.");
                                pPackedData[0] = (byte)startReg;
                                packetIndex = 1;
                                *bytesPacked += 1;
                            }
                            break;
                    }

                    // Pack addressByteAligner
                    if (0 < protocolPaddingBytes)
                    {
                        // The guard above means this loop writes exactly protocolPaddingBytes zero
                        // bytes, at least one.
                        i = protocolPaddingBytes;
                        do
                        {
                            pPackedData[packetIndex] = 0;
                            packetIndex++;
                            *bytesPacked += 1;
                            i--;
                        } while (0 < i);
                    }

                    // Pack data
                    uint remainingSize = bufferSize > (uint)packetIndex ? bufferSize - (uint)packetIndex : 0u;
                    // remainingSize is the space left after the header, clamped to 0 when the
                    // header already fills the buffer, so the copy reports an error instead of
                    // receiving a wrapped size.
                    if (memcpy_s(&pPackedData[packetIndex], remainingSize, value, dataLen) == 0)
                        *bytesPacked += dataLen;
                    else
                    {
                        Miratia.WISCE.Logging.Log("ByteStream transport - Block Write data truncated.");
                        retval_v0 = WMErrorCode.eError_InsufficientBufferCapacity;
                    }
                }
            }
            else
            {
                Miratia.WISCE.Logging.Log(string.Format("Byte Stream Transport - protocol 0x{0:X4} not supported.", (int)protocol));
                retval_v0 = WMErrorCode.eError_UnsupportedProtocol;
            }

            return retval_v0;
        }
    }

    /// <summary>
    /// True only for the four AudioL0 to AudioL3 protocols, the same set that the pack and unpack
    /// code tests inline.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAudioProtocol(eProtocol protocol)
    {
        return eProtocol.eProtocol_AudioL0 == protocol ||
            eProtocol.eProtocol_AudioL1 == protocol ||
            eProtocol.eProtocol_AudioL2 == protocol ||
            eProtocol.eProtocol_AudioL3 == protocol;
    }

    /// <summary>
    /// Returns 0 for non-audio protocols; for audio ones it returns 3, 5 or 7 for 16, 24 or 32 data
    /// bits and 1 for any other width.
    /// </summary>
    internal static byte MapProtocolToAudioType(eProtocol protocol, int dataBits)
    {
        byte retval = 0;

        if (eProtocol.eProtocol_AudioL0 == protocol ||
       eProtocol.eProtocol_AudioL1 == protocol ||
       eProtocol.eProtocol_AudioL2 == protocol ||
       eProtocol.eProtocol_AudioL3 == protocol)
        {
            retval = 1;
            switch (dataBits)
            {
                case 16:
                    retval = 3;
                    break;
                case 24:
                    retval = 5;
                    break;
                case 32:
                    retval = 7;
                    break;
            }
        }

        return retval;
    }

    /// <summary>
    /// Resets every field to zero or false, except valueBits, which is set to -1, and returns the
    /// same pointer so the call can be used inside an expression.
    /// </summary>
    internal static unsafe RegisterAccess* ConstructRegisterAccess(RegisterAccess* d)
    {
        {
            d->registerAddress = 0;
            d->registerBits = 0;
            d->registerValue = 0;
            d->readBack = false;
            d->valueBits = -1;
            d->readBackData = false;

            return d;
        }
    }

    internal static unsafe void InitRegisterAccess(RegisterAccess* d)
    {
        {
            InitialiseRegisterAccess(d);
        }
    }

    /// <summary>
    /// Reads the USB logging level as an int from the local-machine registry hive into the
    /// transport, passing 0 as the default argument.
    /// </summary>
    internal static unsafe void LoadUsbLoggingLevel(UsbTransport* d)
    {
        d->loggingLevel = RegistryAccess.Read<int>("HKEY_LOCAL_MACHINE", "SOFTWARE\\Miratia Microelectronics\\WISCE", "USB Logging Level", 0);
    }
}
