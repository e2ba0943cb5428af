using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Miratia.WISCE.Common;
using System.ComponentModel;
using Miratia.WISCE.Plugins;

namespace Miratia.WISCE.Core
{
    /// <summary>
    /// Representation of a register region in a DSP firmware image
    /// </summary>
    [LicenseProvider(typeof(Licence.WISCE3Licence.WISCE3LicenceProvider))]
    public class MemoryRegion : IDisposable
    {
        #region Member Variables

        /// <summary>
        /// Root firmware image
        /// </summary>
        private Firmware m_FirmwareFile;

        /// <summary>
        /// The DSP core type that this region is for
        /// </summary>
        private DSPCoreType m_CoreType;

        /// <summary>
        /// This is the revision of the DSP core that this firmware image is for.
        /// </summary>
        private UInt16 m_APIRevision;

        /// <summary>
        /// The region type that this memory region represents
        /// </summary>
        private DSPMemoryRegionType m_RegionType;

        /// <summary>
        /// List of data blocks that make up this memory region
        /// </summary>
        private List<DataBlock> m_DataBlocks;

        #endregion

        #region Constructor(s)

        /// <summary>
        /// Main constructor
        /// </summary>
        /// <param name="filePath"></param>
        public MemoryRegion(Firmware firmware, string filePath, DSPCoreType coreType)
        {
            // The firmware reference is stored before LoadRegion runs, so anything LoadRegion
            // reads through it already sees the owning image. ExtractCoreType passes null here.
            m_FirmwareFile = firmware;

            // Loading happens in the constructor, so a bad path or a malformed line throws out of
            // construction and no half-built region is returned.
            LoadRegion(filePath, coreType);
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Extract the DSP core type from the specified file
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns>The DSP core type, or NULL if no register found</returns>
        public static DSPCoreType ExtractCoreType(string filePath)
        {
            // NULL is what callers get back when no core ID is found and also when loading or
            // parsing throws, because the catch below swallows every exception.
            DSPCoreType result = DSPCoreType.NULL;
            MemoryRegion tempRegion = null;

            // Construction can throw partway through the load, so tempRegion is only disposed when
            // it was actually assigned.
            try
            {
                // Create a memory region for this file
                tempRegion = new MemoryRegion(null, filePath, DSPCoreType.NULL);

                // Extract core info from file
                tempRegion.ExtractCoreDetails(filePath);

                // Pull the core type from the region
                result = tempRegion.CoreType;
            }
            catch (Exception)
            {

            }
            finally
            {
                // Disposal runs even when extraction failed, releasing any data blocks that were
                // built before the exception.
                if (tempRegion != null)
                    tempRegion.Dispose();
            }

            return result;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Type of region represented by this object
        /// </summary>
        public DSPMemoryRegionType RegionType
        {
            get { return m_RegionType; }
            set { m_RegionType = value; }
        }

        /// <summary>
        /// DSP core this region is for
        /// </summary>
        public DSPCoreType CoreType
        {
            get { return m_CoreType; }
            set { m_CoreType = value; }
        }

        /// <summary>
        /// API revision of DSP core this region is for
        /// </summary>
        public UInt16 APIRevision
        {
            get { return m_APIRevision; }
            set { m_APIRevision = value; }
        }

        /// <summary>
        /// Data blocks in this region
        /// </summary>
        public List<DataBlock> DataBlocks
        {
            get { return m_DataBlocks; }
        }

        /// <summary>
        /// Largest base address in this region
        /// </summary>
        public UInt32 MaximumOffset
        {
            get
            {
                // With no blocks, or with only the common register block at offset 0, the result
                // is 0.
                UInt32 result = 0;
                foreach (DataBlock block in m_DataBlocks)
                {
                    // Only base offsets are compared and block sizes are ignored. A block at 0x100
                    // holding 64 bytes still gives 0x100, not 0x140.
                    if (block.BaseOffset > result)
                        result = block.BaseOffset;
                }

                return result;
            }
        }

        /// <summary>
        /// Gets a list of algorithms specified in firmware file
        /// </summary>
        /// <returns>List of algorithms</returns>
        public DSPAlgorithmDef[] GetAlgorithmDetails()
        {
            // Images older than FormatVersionAlgorithmData carry no algorithm blocks, so for them
            // the result is an empty array rather than null.
            List<DSPAlgorithmDef> result = new List<DSPAlgorithmDef>();

            // See if we have any algorithm data blocks
            if (m_FirmwareFile.Header.FormatVersion >= HeaderBlock.FormatVersionAlgorithmData)
            {
                // Check through the firmware for info blocks
                foreach (AlgorithmDataBlock block in m_FirmwareFile.GetAlgorithmDataBlocks())
                {
                    // Each algorithm block is copied field by field into a new definition, so the
                    // returned array holds fresh objects and not the blocks themselves.
                    DSPAlgorithmDef algDef = new DSPAlgorithmDef();
                    algDef.GUID = block.AlgorithmGUID;
                    algDef.Description = block.Description;
                    algDef.Signal = block.SignalName;
                    algDef.Value = block.AlgorithmValue;
                    algDef.Sample = block.AlgorithmSample;
                    algDef.Filter = block.AlgorithmFilter;
                    algDef.FilterType = block.AlgorithmFilterType;
                    algDef.DataBlockOffset = block.DataOffset;
                    algDef.XScript = block.XScript;
                    algDef.Extra = block.Extra;
                    result.Add(algDef);
                }
            }

            // Return algorithms as an array
            return result.ToArray();
        }

        public Firmware FirmwareFile
        {
            get { return m_FirmwareFile; }
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Cleanup resources associated with this memory region
        /// </summary>
        protected void CleanupRegion()
        {
            // Release datablock resources
            if (m_DataBlocks != null)
            {
                // Cleanup resources associated with each data block
                foreach (DataBlock block in m_DataBlocks)
                {
                    // Each block is disposed before the list is cleared, so none of them is
                    // dropped while it still holds resources.
                    block.Dispose();
                }

                m_DataBlocks.Clear();
            }
            // The list reference is set to null after cleanup, so any later use of DataBlocks or
            // MaximumOffset on a disposed region throws.
            m_DataBlocks = null;
        }

        /// <summary>
        /// Load a memory region from the specified file
        /// </summary>
        /// <param name="filePath">Root location for register map file</param>
        /// <param name="coreType">DSP core type that this region is for</param>
        protected void LoadRegion(string filePath, DSPCoreType coreType)
        {
            // Initialize area
            m_DataBlocks = new List<DataBlock>();
            // The core type and API revision are set here before any line is read; a "firmwarerev"
            // line in the file can later replace the revision.
            m_CoreType = coreType;
            // The revision starts at the default so that register values are stored even when the
            // file has no "firmwarerev" line.
            m_APIRevision = HeaderBlock.ADSPxDefaultVersion;

            // Add the registers common to all firmware
            DataBlock commonRegisters = new DataBlock();
            // Block 0 always exists at offset 0. The loop below creates new register blocks sized
            // from whichever block was added last.
            commonRegisters.BaseOffset = 0;
            commonRegisters.DataType = DataType.Register;
            commonRegisters.RealMemory = true;
            // Buffer can grow as needed up to maximum DSP register file size
            commonRegisters.Buffer = new byte[256 * 4];
            m_DataBlocks.Add(commonRegisters);

            // Load the firmware
            StreamReader regmap = new StreamReader(filePath);
            String line;

            // Read common registers
            UInt32 lastAddress = UInt32.MaxValue;
            DataBlock thisBlock = commonRegisters;
            // Peek returns -1 at end of stream, so the loop stops cleanly on an empty file.
            try
            {
            while (regmap.Peek() >= 0)
            {
                // Get next line
                line = regmap.ReadLine().ToLower();

                // Extract just the DSPn_REGISTER part of the line
                UInt32 address;
                // Lines are lower-cased before matching, so every prefix and keyword compared
                // against them must be lower case.
                UInt64 regvalue;
                if (ExtractRegister(line, DSPMemoryRegionType.Working, out address, out regvalue))
                {
                    // Do memory management if we weren't just added to the last block
                    if (thisBlock != commonRegisters)
                    {
                        // Create a new buffer object for the block
                        UInt32 bufferSize = 32 * 4;
                        // Each new register block is 128 bytes larger than the previous last
                        // block. For example, 1024 bytes becomes 1152, and 1152 becomes 1280.
                        if (m_DataBlocks.Count > 1)
                            bufferSize = (UInt32)(m_DataBlocks[m_DataBlocks.Count - 1].Buffer.Length + 32 * 4);
                        thisBlock = new DataBlock();
                        thisBlock.DataType = DataType.Register;
                        thisBlock.BaseOffset = address;
                        thisBlock.RealMemory = true;
                        thisBlock.Buffer = new byte[bufferSize];
                        m_DataBlocks.Add(thisBlock);
                    }

                    // Save the data in the correct area
                    if (address < DSPIdentifier.DSPmem_registers_count)
                    {
                        // Register values are only stored when the revision is at least the
                        // default; for lower revisions the block keeps its zero bytes for that
                        // address.
                        if (m_APIRevision >= HeaderBlock.ADSPxDefaultVersion)
                        {
                            // API Rev 1 saves registers in the 8bit buffer as IMAGE_REG_IDX register values
                            thisBlock.Buffer[address * 4] = (byte)((regvalue & 0x00000000ff000000) >> 24);
                            // Each register takes 4 bytes, written big-endian from the low 32 bits
                            // of the value. For example, 0x12345678 at address 2 fills bytes 8 to
                            // 11 with 12 34 56 78.
                            thisBlock.Buffer[address * 4 + 1] = (byte)((regvalue & 0x0000000000ff0000) >> 16);
                            thisBlock.Buffer[address * 4 + 2] = (byte)((regvalue & 0x000000000000ff00) >> 8);
                            thisBlock.Buffer[address * 4 + 3] = (byte)(regvalue & 0x00000000000000ff);
                        }
                    }

                    // Remember last address used
                    lastAddress = address;
                }
                else
                {
                    // Check for firmware revision
                    if (line.Contains("firmwarerev"))
                    {
                        // Process firmware revision
                        UInt32 revision;
                        // The revision is the hex text between the first ':' and the first ';'.
                        // For example, "firmwarerev:0002;" gives 2. If the line has no ';',
                        // Substring throws.
                        int end = line.IndexOf(";");

                        // Extract portion containing the revision
                        int offset = line.IndexOf(":");
                        revision = UInt32.Parse(line.Substring(offset + 1, end - offset - 1), System.Globalization.NumberStyles.HexNumber);

                        // The parsed value is narrowed to 16 bits, so any higher bits are dropped.
                        m_APIRevision = (UInt16)revision;
                    }
                    // Determine if we're past the register area, and have valid data
                    else if (line.Length > 0 && lastAddress != UInt32.MaxValue)
                    {
                        // We've run out of registers.  All that's left are extra memory datablocks.

                        // Figure out how long this line is
                        string[] tokens = line.Split(':');
                        int length = tokens[1].Length / 2;
                        // Figure out where to store it
                        if (tokens[0].StartsWith("internalxram"))
                            thisBlock = new DataBlock(DataType.INT_XMem, m_APIRevision >= HeaderBlock.ADSPxDefaultVersion);
                        else if (tokens[0].StartsWith("externalxram"))
                            thisBlock = new DataBlock(DataType.EXT_XMem, m_APIRevision >= HeaderBlock.ADSPxDefaultVersion);
                        else if (tokens[0].StartsWith("internalyram"))
                            thisBlock = new DataBlock(DataType.INT_YMem, m_APIRevision >= HeaderBlock.ADSPxDefaultVersion);
                        else if (tokens[0].StartsWith("externalyram"))
                            thisBlock = new DataBlock(DataType.EXT_YMem, m_APIRevision >= HeaderBlock.ADSPxDefaultVersion);
                        else
                            thisBlock = new DataBlock(DataType.VHDLString, false);
                        // Memory and string blocks always start at offset 0, and their buffers
                        // come from the hex text after the first ':'. A line with no ':' makes
                        // tokens[1] throw.
                        m_DataBlocks.Add(thisBlock);
                        thisBlock.BaseOffset = 0;
                        thisBlock.Buffer = Helper.StringToMemblock(tokens[1], length);
                    }
                }
            }
            }
            finally
            {
                // The reader is closed also when a parse throws.
                regmap.Close();
            }
        }

        /// <summary>
        /// Extracts just the register number and full register value from a line in the hex output file.
        /// </summary>
        /// <param name="line">The line to extract the info from.</param>
        /// <param name="regionType">The type of region that we're extracting info from.</param>
        /// <param name="address">[Out] The address of the register being retrieved.</param>
        /// <param name="value">[Out] The value of the register being retrieved.</param>
        /// <returns>True if the line contained valid register data, false if not.</returns>
        protected static bool ExtractRegister(string line, DSPMemoryRegionType regionType, out UInt32 address, out UInt64 value)
        {
            // MaxValue in both outputs marks the result of a line that did not match.
            address = UInt32.MaxValue;
            value = UInt64.MaxValue;

            // Extract just the DSPn_REGISTER portion of the line
            if (line.StartsWith(DSPIdentifier.CoreRegisterPrefixes[regionType]))
            {
                // The address starts 11 characters after the start of "registers": the 9 letters
                // of the word plus one separator, plus the extra 1 already added. The offset
                // assumes "registers" appears in the line.
                int parseoffset1 = line.IndexOf("registers") + 1 + 10;
                int parseoffset2 = line.IndexOf(":");
                // The address is the text from there up to the first ':'. A line without ':' gives
                // a negative length, and Substring throws.
                String part = line.Substring(parseoffset1, parseoffset2 - parseoffset1);

                // Convert to a number and save the data
                address = Convert.ToUInt32(part, 16);

                // Extract register value based on current memory region
                int valueoffset2 = line.IndexOf(";");
                // The value is the text between the first ':' and the first ';'. If ';' comes
                // before ':' or is missing, Substring throws.
                String value_part = line.Substring(parseoffset2 + 1, valueoffset2 - parseoffset2 - 1);

                // If we got data for the PM, we need to read an extra 8 chars to get all 24 bits
                if (regionType != DSPMemoryRegionType.PM)
                    value = (UInt64)UInt32.Parse(value_part, System.Globalization.NumberStyles.HexNumber);
                else
                {
                    // Extract OP, and then 40bit data separately
                    String op = value_part.Substring(0, 6);
                    // PM values need at least 16 hex characters. The first 6 go into bits 32 and
                    // up, and the next 10 are OR-ed into the low bits. Because the 10-character
                    // part can reach 40 bits, its top byte overlaps the high part.
                    String reg = value_part.Substring(6, 10);
                    value = UInt64.Parse(op, System.Globalization.NumberStyles.HexNumber) << 32;
                    value |= UInt64.Parse(reg, System.Globalization.NumberStyles.HexNumber);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Extracts the DSP core type from the specified register file.
        /// </summary>
        /// <returns>True if core type was found</returns>
        protected bool ExtractCoreDetails(string filePath)
        {
            StreamReader regMap = new StreamReader(filePath);
            String line;
            try
            {
            while (regMap.Peek() >= 0)
            {
                // Get next line
                line = regMap.ReadLine().ToLower();

                // Check for identification info embedded in firmware
                if (line.StartsWith(DSPIdentifier.CoreRegisterPrefixes[DSPMemoryRegionType.Working]))
                {
                    UInt32 address;
                    UInt64 value;

                    // Determine if it is ID info encoded in firmware
                    if (ExtractRegister(line, DSPMemoryRegionType.Working, out address, out value))
                    {
                        // Only the core ID register decides the core type. Any ID value that is
                        // not listed maps to UNDEFINED rather than NULL.
                        if (address == DSPIdentifier.DSPmem_coreid_reg)
                        {
                            switch ((ADSPCORE_ID_REGISTER)value)
                            {
                                case ADSPCORE_ID_REGISTER.ADSP1:
                                    m_CoreType = DSPCoreType.ADSP1;
                                    break;
                                case ADSPCORE_ID_REGISTER.ADSP2:
                                    m_CoreType = DSPCoreType.ADSP2;
                                    break;
                                case ADSPCORE_ID_REGISTER.ADSP3:
                                    m_CoreType = DSPCoreType.ADSP3;
                                    break;
                                default:
                                    m_CoreType = DSPCoreType.UNDEFINED;
                                    break;
                            }
                            // This break leaves only the switch, not the loop, so scanning
                            // continues and a later ID line overwrites the core type.
                            break;
                        }
                    }

                    // Check for firmware revision
                    if (line.Contains("firmwarerev"))
                    {
                        // Process firmware revision
                        UInt32 revision;
                        int end = line.IndexOf(";");

                        // Extract portion containing the revision
                        int offset = line.IndexOf(":");
                        revision = UInt32.Parse(line.Substring(offset + 1, end - offset - 1), System.Globalization.NumberStyles.HexNumber);

                        // A revision is only taken from lines that also start with the
                        // working-region prefix; revision lines elsewhere are ignored here.
                        m_APIRevision = (UInt16)revision;
                    }
                }
            }
            }
            finally
            {
                regMap.Close();
            }
            // The method returns true whether or not an ID was found; callers read CoreType to
            // find out.

            // Default some settings, regardless
            return true;
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Actual cleanup method
        /// </summary>
        /// <param name="disposing">Indicates that this is an explicit user call</param>
        protected virtual void Dispose(bool disposing)
        {
            // Only an explicit Dispose releases the data blocks. The class has no finalizer, so
            // dispose-false has nothing to clean up.
            if (disposing)
            {
                CleanupRegion();
            }
        }

        /// <summary>
        /// Cleanup object resources by calling Dispose(disposing)
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        #endregion

        #region Static Constructor

        /// <summary>
        /// Static constructor: validates the licence for this type.
        /// </summary>
        static MemoryRegion()
        {
            // The licence check runs once per AppDomain before first use of the type. If it fails,
            // every later use of the type throws TypeInitializationException.
            LicenseManager.Validate(typeof(MemoryRegion));
        }

        #endregion
    }
}
