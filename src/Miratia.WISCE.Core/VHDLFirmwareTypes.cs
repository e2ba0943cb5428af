using System;
using System.Collections.Generic;
using Miratia.WISCE.Common;

namespace Miratia.WISCE.Core
{
    /// <summary>
    /// Kind of data held by a firmware data block read from a VHDL register dump
    /// </summary>
    public enum DataType
    {
        Register,
        VHDLString,
        INT_XMem,
        EXT_XMem,
        INT_YMem,
        EXT_YMem
    }

    /// <summary>
    /// Values of the DSP core ID register in a VHDL register dump
    /// </summary>
    public enum ADSPCORE_ID_REGISTER
    {
        ADSP1 = 0x01,
        ADSP2 = 0x02,
        ADSP3 = 0x03
    }

    /// <summary>
    /// Names and tags that identify the DSP memories in VHDL register dumps and their .map files.
    /// Dump and map lines are lower-cased before they are matched, so every name here is lower case.
    /// </summary>
    public static class DSPIdentifier
    {
        /// <summary>
        /// Line prefix of the core registers of each region, e.g. "dspmem_registers_x0010:0000abcd;"
        /// </summary>
        public static readonly Dictionary<DSPMemoryRegionType, string> CoreRegisterPrefixes = new Dictionary<DSPMemoryRegionType, string>
        {
            { DSPMemoryRegionType.Working, "dspmem_registers" },
            { DSPMemoryRegionType.PM, "dspmem_pm_registers" },
        };

        /// <summary>
        /// Number of core registers (the register file holds 256 four-byte registers)
        /// </summary>
        public const uint DSPmem_registers_count = 256;

        /// <summary>
        /// Address of the core ID register
        /// </summary>
        public const uint DSPmem_coreid_reg = 0x00;

        public const string DSPmem_registers_start_vhd_tag = "dspmem_registers_start";
        public const string InternalXRamVHDTag = "internalxram";
        public const string InternalYRamVHDTag = "internalyram";
        public const string ExternalXRamVHDTag = "externalxram";
        public const string ExternalYRamVHDTag = "externalyram";
        public const string ProgramRamVHDTag = "programram";
        public const string RegisterAddressOffset = "registeraddressoffset";
    }

    public static partial class Constants
    {
        /// <summary>
        /// Windows file time ticks (100 ns) per second
        /// </summary>
        public const ulong WINDOWS_TICK = 10000000;

        /// <summary>
        /// Windows file time ticks from 1601-01-01 to the Unix epoch 1970-01-01
        /// </summary>
        public const ulong WINDOWS_TICKS_EPOCH_TO_UNIX = 116444736000000000;
    }

    public static class Fancy
    {
        /// <summary>
        /// Number of bits needed to hold the value (0 for 0)
        /// </summary>
        public static int NumBits(uint value)
        {
            int bits = 0;
            for (; value != 0; value >>= 1)
                bits++;
            return bits;
        }
    }

    public static class Logger
    {
        public static void AddWarning(string message)
        {
            Console.WriteLine("WARNING: {0}", message);
        }
    }

    public static class Helper
    {
        /// <summary>
        /// Converts hex text (two characters per byte) into a block of the given length;
        /// missing bytes stay zero.
        /// </summary>
        public static byte[] StringToMemblock(string hex, int length)
        {
            byte[] block = new byte[length];
            for (int i = 0; i < length && 2 * i + 1 < hex.Length; i++)
                block[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
            return block;
        }
    }
}
