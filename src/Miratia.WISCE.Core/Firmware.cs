using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Miratia.WISCE.Common;
using System.Windows.Forms;
using System.ComponentModel;
using Miratia.WISCE.Common.ICore;

namespace Miratia.WISCE.Core
{
    [LicenseProvider(typeof(Licence.WISCE3Licence.WISCE3LicenceProvider))]
    public partial class Firmware : IDisposable, IDSPFirmware
    {
        #region Static Members
        /// <summary>
        /// Vendor ID signifying that no vendor ID has been assigned
        /// </summary>
        public static uint UNSPECIFIED_VENDOR_ID = 0;

        /// <summary>
        /// Vendor ID signifying a default (or customer) image
        /// </summary>
        public static uint CUSTOMER_DEFAULT_VENDOR_ID = 1;
        #endregion

        #region Private Members
        /// <summary>
        /// Specifies the file that firmware is loaded from
        /// </summary>
        private String m_sFileName;

        /// <summary>
        /// The header block for this firmware file
        /// </summary>
        private HeaderBlock m_headerBlock;

        /// <summary>
        /// The comment associated with this firmware
        /// </summary>
        private String m_sComment;

        /// <summary>
        /// Memory regions
        /// </summary>
        private Dictionary<DSPMemoryRegionType, MemoryRegion> m_MemoryRegions;

        /// <summary>
        /// Location of VHDL files
        /// </summary>
        private Dictionary<DSPMemoryRegionType, string> m_VHDLFiles;

        /// <summary>
        /// Sizes of each memory region for this firmware
        /// </summary>
        private Dictionary<DSPMemoryRegionType, uint> m_MemorySizes;

        /// <summary>
        /// Algorithm information
        /// </summary>
        private List<AlgorithmDataBlock> m_AlgorithmData;

        /// <summary>
        /// Indicates that the overall coefficient support should be explicitly disabled via register
        /// Should be NEW_ADSP_SRCLKS_ENABLE on DSP3/4
        /// </summary>
        private bool m_bDisableCoefficients;
        #endregion




        #region Constructor(s)


        /// <summary>
        /// Contructor: Loads firmware from the specified file.
        /// </summary>
        public Firmware(String fileName)
        {
            // Create temporary memory regions in firmware
            m_MemoryRegions = new Dictionary<DSPMemoryRegionType, MemoryRegion>();
            // The dictionaries are created before LoadFirmware runs, but m_AlgorithmData stays
            // null on this path.
            m_VHDLFiles = new Dictionary<DSPMemoryRegionType, string>();
            m_MemorySizes = new Dictionary<DSPMemoryRegionType, uint>();

            // Create an empty header
            m_headerBlock = new HeaderBlock(null);

            // Load the firmware from the file
            this.LoadFirmware(fileName);
        }

        /// <summary>
        /// Constructor: Creates an empty firmware file.
        /// </summary>
        public Firmware(byte formatVersion)
        {
            m_MemoryRegions = new Dictionary<DSPMemoryRegionType, MemoryRegion>();
            m_VHDLFiles = new Dictionary<DSPMemoryRegionType, string>();
            m_MemorySizes = new Dictionary<DSPMemoryRegionType, uint>();
            m_sFileName = null;

            // Format versions from ALSAUpdates on need the time record, so it is set first
            m_headerBlock = new HeaderBlock(this);
            m_headerBlock.Timestamp = (UInt64)(((UInt64)System.DateTime.Now.ToFileTime() - Constants.WINDOWS_TICKS_EPOCH_TO_UNIX) / Constants.WINDOWS_TICK);
            m_headerBlock.FormatVersion = formatVersion;
        }

        /// <summary>
        /// Constructor: Creates an empty firmware file.
        /// </summary>
        public Firmware()
            : this(HeaderBlock.CurrentFormatVersion)
        {
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Do the VHDL processing to re-create the old VHDL parsing code.
        /// </summary>
        /// <param name="vhdlFile">Location of the file to make firmware from.</param>
        /// <returns>A WM_RESULT object specifying the error that occured (or WM_RESULT.WM_OK if no error occured).</returns>
        private static WM_RESULT ProcessVHDL(String vhdlFile, Dictionary<DSPMemoryRegionType, String> vhdlFiles, Dictionary<DSPMemoryRegionType, UInt32> memorySizes, out DSPCoreType coreType, out DSPMemoryRegionType infoRegion)
        {
            // Determine if we can extract the core type
            coreType = Firmware.ExtractVHDLCoreType(vhdlFile, out infoRegion);
            // A readable core type means the file is parsed into the given dictionaries; the
            // public overload passes null ones.
            if (coreType != DSPCoreType.INVALID)
            {
                // Process the specified vhdl file
                Firmware.ParseVHDLFile(vhdlFile, vhdlFiles, memorySizes);

                return WM_RESULT.WM_OK;
            }
            else if (null != vhdlFiles)
            {
                // We know the files we want already
                infoRegion = DSPMemoryRegionType.Working;
                // When the core cannot be read but dictionaries were supplied, ADSP1 with a
                // Working info region is assumed and success is returned.
                coreType = DSPCoreType.ADSP1;

                return WM_RESULT.WM_OK;
            }

            // The invalid-core result is only reached from the public overload, which passes null
            // dictionaries.
            return WM_RESULT.WM_INVALIDCORE;
        }

        /// <summary>
        /// Reads the DSP core type from the core ID register of a .vhd or .qsys file.
        /// </summary>
        /// <param name="infoRegion">[OUT] The region whose blocks carry the algorithm information.</param>
        /// <returns>The core type, or INVALID if the file holds no core ID.</returns>
        private static DSPCoreType ExtractVHDLCoreType(String vhdlFile, out DSPMemoryRegionType infoRegion)
        {
            infoRegion = DSPMemoryRegionType.Working;
            DSPCoreType coreType = MemoryRegion.ExtractCoreType(vhdlFile);
            return (coreType == DSPCoreType.NULL) ? DSPCoreType.INVALID : coreType;
        }

        /// <summary>
        /// Records the file for each firmware region of a .vhd or .qsys file: its registers make the
        /// Working region, and its internal/external X/Y RAM lines the memory regions.
        /// </summary>
        private static void ParseVHDLFile(String vhdlFile, Dictionary<DSPMemoryRegionType, String> vhdlFiles, Dictionary<DSPMemoryRegionType, UInt32> memorySizes)
        {
            if (vhdlFiles == null)
                return;

            vhdlFiles[DSPMemoryRegionType.Working] = vhdlFile;
            foreach (String line in File.ReadAllLines(vhdlFile))
            {
                DSPMemoryRegionType region = GetRegionForDataType(GetDataTypeOfLine(line.ToLower()));
                if (region != DSPMemoryRegionType.Working)
                    vhdlFiles[region] = vhdlFile;
            }
        }

        /// <summary>
        /// The kind of memory a line of a VHDL file holds, from its label
        /// </summary>
        private static DataType GetDataTypeOfLine(String line)
        {
            if (line.StartsWith(DSPIdentifier.InternalXRamVHDTag))
                return DataType.INT_XMem;
            if (line.StartsWith(DSPIdentifier.InternalYRamVHDTag))
                return DataType.INT_YMem;
            if (line.StartsWith(DSPIdentifier.ExternalXRamVHDTag))
                return DataType.EXT_XMem;
            if (line.StartsWith(DSPIdentifier.ExternalYRamVHDTag))
                return DataType.EXT_YMem;
            return DataType.Register;
        }

        /// <summary>
        /// The firmware region that holds data blocks of the given kind
        /// </summary>
        private static DSPMemoryRegionType GetRegionForDataType(DataType dataType)
        {
            switch (dataType)
            {
                case DataType.INT_XMem:
                case DataType.INT_YMem:
                    return DSPMemoryRegionType.DM_IM;
                case DataType.EXT_XMem:
                    return DSPMemoryRegionType.ExternalRamX;
                case DataType.EXT_YMem:
                    return DSPMemoryRegionType.ExternalRamY;
            }
            return DSPMemoryRegionType.Working;
        }

        /// <summary>
        /// Determines the firmware type of a specified .vhd or .qsys file
        /// </summary>
        /// <param name="vhdlFile">Path to the .vhd or .qsys file</param>
        /// <param name="coreType">[OUT] The DSP core type specified in the .vhd model.</param>
        /// <returns>WM_OK if operation was successful, another WM_... error code if not.</returns>
        protected WM_RESULT DetermineFirmwareCoreType(string vhdlFile, out DSPCoreType coreType, out DSPMemoryRegionType infoRegion)
        {
            // Do the processing
            // Process the specified vhdl file
            Dictionary<DSPMemoryRegionType, string> locations = new Dictionary<DSPMemoryRegionType, string>();
            // Throwaway dictionaries are used so that probing the core type leaves this firmware's
            // own maps untouched.
            Dictionary<DSPMemoryRegionType, uint> sizes = new Dictionary<DSPMemoryRegionType, uint>();
            return Firmware.ProcessVHDL(vhdlFile, locations, sizes, out coreType, out infoRegion);
        }

        /// <summary>
        /// Determines the firmware type of a specified .vhd or .qsys file
        /// </summary>
        /// <param name="vhdlFile">Path to the .vhd or .qsys file</param>
        /// <param name="coreType">[OUT] The DSP core type specified in the .vhd or .qsys model</param>
        /// <returns>WM_OK if operation successful, another WM_... error code if not</returns>
        public static WM_RESULT DetermineFirmwareCoreType(string vhdlFile, out DSPCoreType coreType)
        {
            // Do the processing
            // Process the specified vhdl file
            DSPMemoryRegionType infoRegion;
            // With null dictionaries, an unreadable core reports WM_INVALIDCORE instead of falling
            // back to ADSP1.
            return Firmware.ProcessVHDL(vhdlFile, null, null, out coreType, out infoRegion);
        }

        /// <summary>
        /// Returns the default firmware version for each core type
        /// </summary>
        /// <param name="coreType"></param>
        /// <returns></returns>
        public static byte GetDefaultFormatForCoreType(DSPCoreType coreType)
        {
            // All supported cores coming.
            switch (coreType)
            {
                // ADSP2 and ADSP2_lp both default to the ALSA format, and ADSP3 and ADSP4 to the
                // vendor-ID format.
                case DSPCoreType.ADSP2:
                case DSPCoreType.ADSP2_lp:
                    return HeaderBlock.FormatVersionALSAUpdates;
                case DSPCoreType.ADSP3:
                case DSPCoreType.ADSP4:
                    return HeaderBlock.FormatVersionVendorID;
            }

            // Every other core type, NULL included, gets the initial format.
            return HeaderBlock.FormatVersionInitial;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Retrieve a memory region from the firmware image
        /// </summary>
        /// <param name="region">Region to retrieve</param>
        /// <returns>MemoryRegion for requested type, or null if not present</returns>
        public MemoryRegion GetMemoryRegion(DSPMemoryRegionType region)
        {
            // A missing region returns null rather than throwing; FormatVersion's time-record
            // check depends on that.
            if (m_MemoryRegions.ContainsKey(region))
                return m_MemoryRegions[region];
            else
                return null;
        }

        /// <summary>
        /// Builds a firmware (.BIN) file out of the specified VHDL file.
        /// </summary>
        /// <param name="vhdlFile">VHDL file to use when determining what registers represent
        /// (can be .vhd or .qsys)</param>
        /// <param name="savefile">Where to save the resulting firmware file.</param>
        /// <param name="comment">Comment to append to the firmware file.</param>
        /// <returns>WM_OK if successful or a WM_ERR... error code, describing the nature of the failure.</returns>
        public WM_RESULT CreateFirmware(String vhdlFile, String savefile, String comment)
        {
            // Clear loaded firmware
            ClearLoadedFirmware();

            try
            {
                // Parse the file
                DSPCoreType coreType;
                DSPMemoryRegionType infoRegion;
                // A non-OK result returns straight away, with the regions already cleared but with
                // m_VHDLFiles and m_MemorySizes left as they were.
                WM_RESULT vhdlResult = Firmware.ProcessVHDL(vhdlFile, m_VHDLFiles, m_MemorySizes, out coreType, out infoRegion);
                if (vhdlResult != WM_RESULT.WM_OK)
                    return vhdlResult;

                // Generate timestamp and store in header
                m_headerBlock.Timestamp = (UInt64)(((UInt64)System.DateTime.Now.ToFileTime() - Constants.WINDOWS_TICKS_EPOCH_TO_UNIX) / Constants.WINDOWS_TICK);

                // Create firmware regions
                foreach (DSPMemoryRegionType region in m_VHDLFiles.Keys)
                {
                    // Build the .bin file
                    MemoryRegion newRegion = new MemoryRegion(this, GetVHDLFile(region), coreType);

                    // Save the new memory region, keeping only the blocks that belong to it
                    newRegion.RegionType = region;
                    if (region != DSPMemoryRegionType.Working)
                        newRegion.DataBlocks.RemoveAll(b => GetRegionForDataType(b.DataType) != region);
                    // Every region except Working is forced to the default API revision, whatever
                    // its file declared.
                    if (region != DSPMemoryRegionType.Working)
                        newRegion.APIRevision = HeaderBlock.ADSPxDefaultVersion;
                    // Add throws if the region is already present, but ClearLoadedFirmware above
                    // makes sure it is not.
                    m_MemoryRegions.Add(region, newRegion);

                    // Sort the datablocks by ascending base offset to optimize register merging
                    newRegion.DataBlocks.Sort(delegate(DataBlock x, DataBlock y)
                    {
                        // The comparison is reversed, so blocks end up sorted by descending base
                        // offset. In the merge below, index i+1 is therefore the block at the
                        // lower address.
                        return y.BaseOffset.CompareTo(x.BaseOffset);
                    });

                    // Try and optimize data into fewer blocks where possible
                    for (int i = 0; i < newRegion.DataBlocks.Count - 1; i += 1)
                    {
                        DataBlock block = newRegion.DataBlocks[i];
                        DataBlock prevBlock = newRegion.DataBlocks[i + 1];

                        // A block is merged only if it is real memory and starts exactly where the
                        // lower block ends. For example, a lower block at 0x100 with 0x80 bytes
                        // ends at 0x180.
                        uint addressOfFirstUnused = prevBlock.BaseOffset + (uint)prevBlock.Size;
                        // Only the higher block's RealMemory flag is checked.
                        if (block.RealMemory == true && block.BaseOffset == addressOfFirstUnused)
                        {
                            // Create a new buffer big enough to hold both datablocks' data
                            byte[] newBuffer = new byte[block.Size + prevBlock.Size];
                            byte[] existingData = block.Buffer;
                            byte[] prevBlockData = prevBlock.Buffer;

                            // Copy in old buffer data (previous block first, then this block)
                            Array.Copy(prevBlockData, 0, newBuffer, 0, prevBlockData.Length);
                            // The lower block's bytes are copied first, followed by the higher
                            // block's, and the result is kept at the lower block's base offset.
                            Array.Copy(existingData, 0, newBuffer, prevBlockData.Length, existingData.Length);

                            // Store the new buffer
                            prevBlock.Buffer = newBuffer;

                            // Cleanup this data block's resources
                            block.Dispose();

                            // Remove the datablock that we merged into the lower one
                            newRegion.DataBlocks.Remove(block);
                            i -= 1;
                        }
                    }
                }

                // Algorithm data is only gathered when the info region has a file. Otherwise
                // m_AlgorithmData stays as it was, which is null on a new instance.
                if (m_VHDLFiles.ContainsKey(infoRegion))
                {
                    // Check the template datablocks for additional algorithm information
                    m_AlgorithmData = new List<AlgorithmDataBlock>();
                    // The Working region is assumed to exist here, because the indexer throws if
                    // it does not.
                    foreach (DataBlock block in m_MemoryRegions[DSPMemoryRegionType.Working].DataBlocks)
                    {
                        // Register blocks carry no algorithm information
                        if (block.DataType == DataType.Register)
                        {
                            continue;
                        }
                        else if (block.DataType == DataType.VHDLString)
                        {
                            // Pull out relevant text from data block
                            AlgorithmDataBlock algorithmData = AlgorithmDataBlock.ParseISSDIString(block.Buffer, this);
                            // Strings that are not recognised come back as null and are skipped.
                            if (algorithmData != null)
                                m_AlgorithmData.Add(algorithmData);
                        }
                    }
                    // All Working blocks are dropped once their algorithm strings have been read,
                    // so that region is written out empty.
                    m_MemoryRegions[DSPMemoryRegionType.Working].DataBlocks.Clear();
                }

                // Store template path path
                m_sFileName = savefile;

                // Store the comment
                m_sComment = comment;

                // Generate sizes for each block and store internally
                this.LoadMemorySizes(Path.ChangeExtension(vhdlFile, ".map"));

                // Save first firmware version as initial for firmware format
                foreach (DSPMemoryRegionType r in m_MemoryRegions.Keys)
                {
                    // SetFormatOverride ignores FormatVersionInitial, so this loop records nothing
                    // and leaves all existing overrides in place.
                    m_headerBlock.SetFormatOverride(r, HeaderBlock.FormatVersionInitial);
                }

                // The target core is set only on success. The target revision is not touched here.
                m_headerBlock.TargetCore = coreType;

                // Write the header with the region sizes, then the blocks of each region
                foreach (KeyValuePair<DSPMemoryRegionType, uint> size in m_MemorySizes)
                    m_headerBlock.SetMemorySize(size.Key, size.Value);
                using (BinaryWriter writer = new BinaryWriter(File.Create(savefile)))
                {
                    m_headerBlock.WriteHeader(writer);
                    foreach (DSPMemoryRegionType region in m_MemoryRegions.Keys)
                        WriteAllBlocks(writer, region);
                }

                return WM_RESULT.WM_OK;
            }
            catch (Exception e)
            {
                // On failure the partly built regions are disposed before the exception is passed
                // on; rethrowing with "throw e" resets its stack trace.
                ClearLoadedFirmware();
                // The exception is rethrown after cleanup.
                throw e;
            }
        }

        /// <summary>
        /// Clear previously loaded firmware
        /// </summary>
        public void ClearLoadedFirmware()
        {
            // Cleanup memory regions
            foreach (MemoryRegion region in m_MemoryRegions.Values)
                region.Dispose();
            // The region map is emptied after disposal, so disposing twice does not touch the same
            // region again.
            m_MemoryRegions.Clear();
        }

        /// <summary>
        /// Algorithm information found in the firmware (empty if none)
        /// </summary>
        public List<AlgorithmDataBlock> GetAlgorithmDataBlocks()
        {
            return m_AlgorithmData ?? new List<AlgorithmDataBlock>();
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// File this firmware was loaded from
        /// </summary>
        public String FileName
        {
            // This is null for a new empty firmware, and set to the save path by CreateFirmware or
            // to the loaded path by LoadFirmware.
            get { return m_sFileName; }
        }

        /// <summary>
        /// Comment for this firmware
        /// </summary>
        public String Comment
        {
            get { return m_sComment; }
            // The comment is only held in memory; nothing in these files writes it out.
            set { m_sComment = value; }
        }

        /// <summary>
        /// The header block for the firmware.
        /// </summary>
        public HeaderBlock Header
        {
            // LoadFirmware replaces this object, so a reference held from before a load goes
            // stale.
            get { return m_headerBlock; }
        }

        /// <summary>
        /// Indicates if we should disable overall coefficient support in the hardware
        /// </summary>
        public bool DisableOverallCoefficients
        {
            // This flag is only stored; nothing in these files acts on it.
            get { return m_bDisableCoefficients; }
            set { m_bDisableCoefficients = value; }
        }
        #endregion

        #region Public Methods (from original Hex->Bin tool)
        /// <summary>
        /// Gets a list of algorithms specified in firmware file
        /// </summary>
        /// <returns>List of algorithms</returns>
        public DSPAlgorithmDef[] GetFirmwareAlgorithms()
        {
            // This throws NullReferenceException when the image has no DM_IM region.
            return this.GetMemoryRegion(DSPMemoryRegionType.DM_IM).GetAlgorithmDetails();
        }

        /// <summary>
        /// Checks if this firmware's vendor ID indicates it is targeted for a production chip
        /// </summary>
        public bool HasProductionVendorID()
        {
            // Don't support vendor ID's until format version 3
            if (Header.FormatVersion == HeaderBlock.FormatVersionInitial ||
                Header.FormatVersion == HeaderBlock.FormatVersionAlgorithmData)
                return false;

            // Valid vendor ID's are customer-specific, so assume any non-predefined value is
            // valid.
            uint vendorID = m_MemorySizes[DSPMemoryRegionType.AudioIfacePeriphAddr] >> 16;
            return (Firmware.UNSPECIFIED_VENDOR_ID != vendorID) && (Firmware.CUSTOMER_DEFAULT_VENDOR_ID != vendorID);
        }
        

        /// <summary>
        /// Determines if this firmware will fit on the specified core
        /// </summary>
        public bool FitsCoreMemory(DSPCoreDef core)
        {
            // Every firmware region other than Invalid and AudioIfacePeriphAddr must be a key in
            // the core's map, or the lookup below throws.
            Dictionary<DSPMemoryRegionType, uint> coreMemSizes = core.MemSizes;

            foreach (DSPMemoryRegionType mem in m_MemorySizes.Keys)
            {
                uint memSize = m_MemorySizes[mem];

                // Check that this firmware will fit in the memory provided on this core.
                if ((DSPMemoryRegionType.Invalid == mem) ||
                    (DSPMemoryRegionType.AudioIfacePeriphAddr == mem))
                {
                    // Not an actual region of memory
                    continue;
                }
                else if (memSize > coreMemSizes[mem])
                {
                    // Found a memory region that we'd overflow
                    System.Diagnostics.Debug.Print("Firmware '" + FileName + "' is not compatible with target: " + core.Name + ": insufficient memory");
                    // The first region that overflows stops the check. A size equal to the core's
                    // size still fits.
                    return false;
                }
            }

            // A firmware with no recorded sizes fits every core.
            return true;
        }

        /// <summary>
        /// Determines if this firmware is intended for the specified DSP core
        /// </summary>
        public bool MatchesCore(DSPCoreDef core)
        {
            // Both the core type and the revision must match exactly.
            return
                core.CoreType == this.Header.TargetCore &&
                core.Revision.GetVersion == this.Header.TargetRevision;
        }

        /// <summary>
        /// Determines if the firmware is a valid format for the specified DSP core.
        /// </summary>
        /// <param name="coreType"></param>
        /// <returns>True if the file is valid for the specified DSP core</returns>
        public bool IsValidFormatForCore(DSPCoreType coreType)
        {
            // Check for valid revisions for DSP formats
            switch (coreType)
            {
                case DSPCoreType.ADSP1:
                case DSPCoreType.ADSP_1_0:
                    // ADSP1 accepts only the initial format, and any other version is reset to it.
                    // The first branch cannot be reached because the byte can never be below 0.
                    if (m_headerBlock.FormatVersion < HeaderBlock.FormatVersionInitial)
                    {
                        Logger.AddWarning("The firmware version specified (" + m_headerBlock.FormatVersion + ") is invalid for ADSP1 and will be changed to " + HeaderBlock.FormatVersionInitial + ".");
                        // Resetting the version through the setter is allowed, because going to
                        // the initial format never needs the time record.
                        m_headerBlock.FormatVersion = HeaderBlock.FormatVersionInitial;
                        // The method always returns true; formats that do not fit are corrected in
                        // place with a warning.
                        return true;
                    }
                    else if (m_headerBlock.FormatVersion > HeaderBlock.FormatVersionInitial)
                    {
                        Logger.AddWarning("The firmware version specified (" + m_headerBlock.FormatVersion + ") is invalid for ADSP1 and will be changed to " + HeaderBlock.FormatVersionInitial + ".");
                        m_headerBlock.FormatVersion = HeaderBlock.FormatVersionInitial;
                        return true;
                    }
                    break;
                case DSPCoreType.ADSP2_lp:
                    // Check for firmware version 1 or higher
                    if (m_headerBlock.FormatVersion < HeaderBlock.FormatVersionAlgorithmData)
                    {
                        Logger.AddWarning("The firmware version specified (" + m_headerBlock.FormatVersion + ") is invalid for ADSP2 and will be changed to " + HeaderBlock.FormatVersionAlgorithmData + ".");
                        // Raising ADSP2_lp to FormatVersionAlgorithmData stays below ALSAUpdates,
                        // so this does not need the time record.
                        m_headerBlock.FormatVersion = HeaderBlock.FormatVersionAlgorithmData;
                        return true;
                    }
                    break;
                case DSPCoreType.ADSP2:
                    break;
                case DSPCoreType.ADSP3:
                    if (m_headerBlock.FormatVersion < HeaderBlock.FormatVersionVendorID)
                    {
                        Logger.AddWarning("The firmware version specified (" + m_headerBlock.FormatVersion + ") is invalid for ADSP3 and will be changed to " + HeaderBlock.FormatVersionVendorID + ".");
                        // Raising ADSP3 to the vendor-ID format goes through the setter, which
                        // throws when there is no time record.
                        m_headerBlock.FormatVersion = HeaderBlock.FormatVersionVendorID;
                        return true;
                    }
                    break;
                case DSPCoreType.ADSP4:
                    break;

            }

            // Cores that are not listed, and ADSP2 and ADSP4, pass without any change.
            return true;
        }

        /// <summary>
        /// Loads the specified file into the firmware.  If the specified file is not a firmware file, loads
        /// firmware from the registers stored inside the specified file.
        /// </summary>
        /// <param name="filePath">Path to the file to load.</param>
        public void LoadFirmware(String filePath)
        {
            // Load header from file
            BinaryReader reader = null;
            try
            {
                // Any open failure is wrapped as FileNotFoundException, including access errors,
                // with the original kept as the inner exception.
                reader = new BinaryReader(File.Open(filePath, FileMode.Open, FileAccess.Read));
            }
            catch (Exception e)
            {
                throw new FileNotFoundException("Unable to open binary file: " + e.Message, e);
            }

            if (m_headerBlock != null)
                m_headerBlock.Dispose();
            // The new header is read with this firmware as its owner. If the read throws, the
            // reader is still closed, but the old header has already been disposed.
            try
            {
                m_headerBlock = new HeaderBlock(this, reader);
            }
            finally
            {
                // Only the header is read, not the memory regions.
                reader.Close();
            }

            // Save the file path
            m_sFileName = filePath;
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Stores the specified VHDL (or QSYS) file for the working region.
        /// </summary>
        /// <param name="filePath">Path of the VHDL (or QSYS) file.</param>
        protected void StoreVHDLFile(String filePath)
        {
            // Store the VHDL (or QSYS) file path
            m_VHDLFiles.Add(DSPMemoryRegionType.Working, this.GetTimeString() + Path.GetFileName(filePath));
        }

        /// <summary>
        /// Gets the corresponding filename for the specified memory region
        /// </summary>
        /// <param name="region">The region in firmware to retrieve</param>
        /// <returns>The file corresponding to the provided memory region</returns>
        protected string GetVHDLFile(DSPMemoryRegionType region)
        {
            // A missing region returns null, which MemoryRegion then hands to StreamReader, and
            // that throws.
            if (m_VHDLFiles.ContainsKey(region))
                return m_VHDLFiles[region];
            else
                return null;
        }

        /// <summary>
        /// Writes all blocks to the specified firmware memory range
        /// </summary>
        /// <param name="writer">Writer to write blocks to.</param>
        /// <param name="region">Memory region to output.</param>
        protected void WriteAllBlocks(BinaryWriter writer, DSPMemoryRegionType region)
        {
            // Send each block to the memory region
            foreach (DataBlock block in m_MemoryRegions[region].DataBlocks)
                block.WriteBlockBinary(writer);
        }

        /// <summary>
        /// Returns a string representing the current time, used as a prefix to some memory
        /// fields recorded in the .bin firmware.
        /// </summary>
        protected string GetTimeString()
        {
            // The time comes from the current culture, so the prefix format depends on the
            // machine. Separators that are not allowed in file names are swapped for '_', and a
            // space ends the prefix.
            string time = DateTime.Now.ToString();
            return time.Replace(@"\", "_").Replace(@"/", "_").Replace(":", "_") + " ";
        }

        /// <summary>
        /// Get the size of the specified memory region.
        /// </summary>
        /// <param name="region">Region type to get the size of.</param>
        /// <returns>The size of the specifed region.</returns>
        protected uint GetMemorySize(DSPMemoryRegionType region)
        {
            // Unlike HeaderBlock.GetMemorySize, a region that was never set returns 0 instead of
            // throwing.
            uint result;

            // See if we have determined the size of the memory
            if (m_MemorySizes.TryGetValue(region, out result))
                // Return the size of the requested region
                return result;
            else
                // Return zero if we didn't find the region size information
                return 0;
        }

        /// <summary>
        /// Loads firmware memory region sizes from the specified .map file.
        /// </summary>
        /// <param name="mapFile">File to load sizes from.</param>
        protected void LoadMemorySizes(string mapFile)
        {
            // Open the file
            StreamReader reader =  new StreamReader(mapFile);
            
            // Watch for each keyword
            String currentLine;
            // The register size uses the address of the last "mem " line seen, and 0 if none came
            // before.
            UInt32 nextAddress = 0;
            // This appends to m_MemorySizes. CreateFirmware does not clear it first, so a second
            // build adds onto the first one's sizes.
            try
            {
            while (reader.Peek() >= 0)
            {
                // The line is lower-cased before any tag or keyword is compared against it.
                currentLine = reader.ReadLine().ToLower();

                // Grab the address offset when we encounter a mem entry
                if (currentLine.StartsWith("mem "))
                {
                    // Remove unnecessary whitespace
                    while (currentLine.Contains("  "))
                        currentLine = currentLine.Replace("  ", " ");

                    // Tokenize it to identify the parts we're looking for
                    String[] tokens = currentLine.Split(' ');

                    // Check what address it is at
                    if (tokens.Length >= 5)
                        nextAddress = Convert.ToUInt32(tokens[4], 16);
                }

                // Look for memory sizes in the line
                if (currentLine.Contains(DSPIdentifier.DSPmem_registers_start_vhd_tag))
                {
                    // The size is (register count / 32) * 4 * NumBits(address) + 4, where the
                    // extra 4 holds the firmware revision; the register count is divided by 32 in
                    // integer division, so any remainder is lost.
                    UInt32 registerSize = (UInt32)(DSPIdentifier.DSPmem_registers_count / 32) * 4 * (UInt32)Fancy.NumBits(nextAddress) + 4; // (Extra 4 is for firmware revision)
                    // A second register tag adds the size minus 1, while the first occurrence
                    // stores the full size.
                    if (m_MemorySizes.ContainsKey(DSPMemoryRegionType.Working))
                    {
                        // Update the size
                        m_MemorySizes[DSPMemoryRegionType.Working] += registerSize - 1;
                    }
                    else
                        m_MemorySizes.Add(DSPMemoryRegionType.Working, registerSize);
                }
                // Internal X and Y RAM sizes are both added into DM_IM.
                if (currentLine.Contains(DSPIdentifier.InternalXRamVHDTag))
                {
                    String[] tokens = currentLine.Split(' ');
                    if (tokens.Length >= 4)
                    {
                        // The size is the fourth token, read as hex. Split here is done on single
                        // spaces, with no prior squeezing of whitespace.
                        if (m_MemorySizes.ContainsKey(DSPMemoryRegionType.DM_IM))
                            m_MemorySizes[DSPMemoryRegionType.DM_IM] += Convert.ToUInt32(tokens[3], 16);
                        else
                            m_MemorySizes.Add(DSPMemoryRegionType.DM_IM, Convert.ToUInt32(tokens[3], 16));
                    }
                }
                if (currentLine.Contains(DSPIdentifier.InternalYRamVHDTag))
                {
                    String[] tokens = currentLine.Split(' ');
                    if (tokens.Length >= 4)
                    {
                        if (m_MemorySizes.ContainsKey(DSPMemoryRegionType.DM_IM))
                            m_MemorySizes[DSPMemoryRegionType.DM_IM] += Convert.ToUInt32(tokens[3], 16);
                        else
                            m_MemorySizes.Add(DSPMemoryRegionType.DM_IM, Convert.ToUInt32(tokens[3], 16));
                    }
                }
                // External RAM lines are not length-checked, so fewer than four tokens throws
                // IndexOutOfRangeException.
                if (currentLine.Contains(DSPIdentifier.ExternalXRamVHDTag))
                {
                    String[] tokens = currentLine.Split(' ');
                    if (m_MemorySizes.ContainsKey(DSPMemoryRegionType.ExternalRamX))
                        m_MemorySizes[DSPMemoryRegionType.ExternalRamX] += Convert.ToUInt32(tokens[3], 16);
                    else
                        m_MemorySizes.Add(DSPMemoryRegionType.ExternalRamX, Convert.ToUInt32(tokens[3], 16));
                }
                // The Y external RAM line follows the same rule as X.
                if (currentLine.Contains(DSPIdentifier.ExternalYRamVHDTag))
                {
                    String[] tokens = currentLine.Split(' ');
                    if (m_MemorySizes.ContainsKey(DSPMemoryRegionType.ExternalRamY))
                        m_MemorySizes[DSPMemoryRegionType.ExternalRamY] += Convert.ToUInt32(tokens[3], 16);
                    else
                        m_MemorySizes.Add(DSPMemoryRegionType.ExternalRamY, Convert.ToUInt32(tokens[3], 16));
                }
                // PM uses Add, so a second program-RAM line throws on the duplicate key.
                if (currentLine.Contains(DSPIdentifier.ProgramRamVHDTag))
                {
                    String[] tokens = currentLine.Split(' ');
                    if (tokens.Length >= 4)
                        m_MemorySizes.Add(DSPMemoryRegionType.PM, Convert.ToUInt32(tokens[3], 16));
                }
                // The sixth token has its first two characters removed before it is parsed as hex.
                // The upper 16 bits of the result are later read by HasProductionVendorID.
                if (currentLine.Contains(DSPIdentifier.RegisterAddressOffset))
                {
                    String[] tokens = currentLine.Split(' ');
                    if (tokens.Length >= 6)
                        m_MemorySizes.Add(DSPMemoryRegionType.AudioIfacePeriphAddr, Convert.ToUInt32(tokens[5].Remove(0, 2), 16));
                }
            }
            
            }
            finally
            {
                // Close the file
                reader.Close();
            }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Cleanup function: Releases managed resources if explicity disposed
        /// </summary>
        /// <param name="disposing">Indicates an explicit user call through Dispose()</param>
        protected virtual void Dispose(bool disposing)
        {
            // Only an explicit Dispose releases the regions; there is no finalizer.
            if (disposing)
            {
                ClearLoadedFirmware();
            }
        }

        /// <summary>
        /// Cleanup function, calls Dispose(disposing)
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        #endregion

        #region IDSPFirmware Members

        /// <summary>
        /// The DSP core this firmware was loaded onto (null until it is loaded).
        /// </summary>
        public DSPCore Core { get; set; }

        string IDSPAlgorithm.Name { get { return Path.GetFileNameWithoutExtension(m_sFileName); } }
        // The image header carries no algorithm or vendor ID.
        uint IDSPAlgorithm.ID { get { return DSPAlgorithmDef.UnknownAlgorithmID; } }
        uint IDSPAlgorithm.VendorID { get { return UNSPECIFIED_VENDOR_ID; } }
        bool IDSPAlgorithm.VendorIDHasValue { get { return false; } }
        // The core revision the image was built for.
        WMVersion IDSPAlgorithm.Revision { get { return new WMVersion(m_headerBlock.TargetRevision, 16); } }
        IDSPCore IDSPAlgorithm.Core { get { return Core; } }
        IDataRegion IDSPAlgorithm.GetRegion(DSPMemoryRegionType type) { return Core == null ? null : Core.GetMemoryRegion(type); }
        IDSPAlgorithmCollection IDSPFirmware.Algorithms { get { return new DSPAlgorithmCollection(new IDSPAlgorithm[0]); } }

        #endregion

        #region Static Constructor

        /// <summary>
        /// Static constructor: validates the licence for this type.
        /// </summary>
        static Firmware()
        {
            // As in the other core types, a failed licence check makes every later use of this
            // type throw TypeInitializationException.
            LicenseManager.Validate(typeof(Firmware));
        }

        #endregion
    }
}
