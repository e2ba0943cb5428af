using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Miratia.WISCE.Common;
using System.ComponentModel;

namespace Miratia.WISCE.Core
{
    /// <summary>
    /// Header block for an ADSPx firmware file.
    /// </summary>
    [LicenseProvider(typeof(Licence.WISCE3Licence.WISCE3LicenceProvider))]
    public class HeaderBlock : IDisposable
    {
        #region Static Members
        /// <summary>
        /// Version 0 of firmware format
        /// </summary>
        public static byte FormatVersionInitial = 0x00;

        /// <summary>
        /// Version 1 of firmware format version, contains algorithm/datablock association info
        /// </summary>
        public static byte FormatVersionAlgorithmData = 0x01;

        /// <summary>
        /// Version 2 of firmware format version, APIRevision 1, contains info for ALSA/ADSPX integration (and marks when .hex was less important)
        /// </summary>
        public static byte FormatVersionALSAUpdates = 0x02;

        /// <summary>
        /// Version 3 of firmware format
        /// </summary>
        public static byte FormatVersionVendorID = 0x03;

        /// <summary>
        /// Current revision of the firmware format
        /// </summary>
        public static byte CurrentFormatVersion = HeaderBlock.FormatVersionVendorID;

        /// <summary>
        /// Default revision for DSP Core API
        /// </summary>
        public static byte ADSPxDefaultVersion = 0x01;
        #endregion

        #region Internal Members
        /// <summary>
        /// Firmware file this header is for.
        /// </summary>
        private Firmware m_FirmwareFile;

        /// <summary>
        /// ALSA required Magic ID for firmware file: ADSP-WISCE-DSP-FIRMWARE
        /// </summary>
        private String m_MagicID;

        /// <summary>
        /// Version of firmware format that this header is for.
        /// </summary>
        private byte m_FileFormatVersion;

        /// <summary>
        /// Array containing memory sizes of each firmware region.
        /// </summary>
        private Dictionary<DSPMemoryRegionType, byte> m_FileFormatOverides;

        /// <summary>
        /// The core this image is designed for
        /// </summary>
        private DSPCoreType m_TargetCore;

        /// <summary>
        /// The revision of the API that the target core expects
        /// </summary>
        private UInt16 m_TargetRevision;

        /// <summary>
        /// Array containing memory sizes of each firmware region.
        /// </summary>
        private Dictionary<DSPMemoryRegionType, UInt32> m_MemorySizes;

        /// <summary>
        /// Timestamp for .this
        /// </summary>
        private UInt64 m_Timestamp;

        /// <summary>
        /// Checksum for database
        /// </summary>
        private UInt32 m_Checksum;
        #endregion

        #region Constructor(s)
        /// <summary>
        /// Constructur, creates a header by reading it from the specified reader of a HEX map file.
        /// </summary>
        /// <param name="firmware">Firmware this header is for.</param>
        /// <param name="reader"></param>
        public HeaderBlock(Firmware firmware, BinaryReader reader)
        {
            // Both dictionaries are created before ReadFromFile runs, because the read fills them
            // through SetMemorySize and SetFormatOverride.
            m_FirmwareFile = firmware;
            m_FileFormatOverides = new Dictionary<DSPMemoryRegionType, byte>();
            m_MemorySizes = new Dictionary<DSPMemoryRegionType, UInt32>();
            ReadFromFile(reader);
        }

        /// <summary>
        /// Constructor, creates a default header.
        /// </summary>
        /// <param name="firmware">Firmware this header is for.</param>
        public HeaderBlock(Firmware firmware)
        {
            // The firmware may be null here, as Firmware(string) passes.
            m_FirmwareFile = firmware;
            m_FileFormatVersion = 0;
            m_MagicID = "ADSP-WISCE-DSP-FIRMWARE";
            m_TargetCore = DSPCoreType.NULL;
            m_TargetRevision = 0;
            m_FileFormatOverides = new Dictionary<DSPMemoryRegionType, byte>();
            m_MemorySizes = new Dictionary<DSPMemoryRegionType, UInt32>();
            // Every region key, Invalid included, starts at 0, so GetMemorySize never throws for
            // these keys on a header built by this constructor.
            m_MemorySizes[DSPMemoryRegionType.Invalid] = 0;
            m_MemorySizes[DSPMemoryRegionType.Working] = 0;
            m_MemorySizes[DSPMemoryRegionType.DM_IM] = 0;
            m_MemorySizes[DSPMemoryRegionType.PM] = 0;
            m_MemorySizes[DSPMemoryRegionType.ExternalRamX] = 0;
            m_MemorySizes[DSPMemoryRegionType.ExternalRamY] = 0;
            m_MemorySizes[DSPMemoryRegionType.LooseData] = 0;
            m_MemorySizes[DSPMemoryRegionType.TimeStamp] = 0;
            m_Timestamp = 0;
            m_Checksum = 0;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Sets the size of the specified firmware region.
        /// </summary>
        /// <param name="region">The region the size is for.</param>
        /// <param name="size">The size of the region.</param>
        public void SetMemorySize(DSPMemoryRegionType region, UInt32 size)
        {
            // Setting a size adds the key if it is missing or overwrites it if present.
            m_MemorySizes[region] = size;
        }

        /// <summary>
        /// Gets the size of the specified framework data region.
        /// </summary>
        /// <param name="region">Type of region to get the size of.</param>
        /// <returns>Size of the region</returns>
        public UInt32 GetMemorySize(DSPMemoryRegionType region)
        {
            // Unlike Firmware.GetMemorySize, a missing key throws KeyNotFoundException here
            // instead of returning 0.
            return m_MemorySizes[region];
        }

        /// <summary>
        /// Writes this header to the specified Binary Writer.
        /// </summary>
        /// <param name="writer">Binary writer to write header to.</param>
        public void WriteHeader(BinaryWriter writer)
        {
            // Write magic ID (24 bytes, NUL padded)
            writer.Write(m_MagicID.PadRight(24, '\0').ToCharArray());

            // Write header length
            writer.Write(HeaderLength);

            // Write version
            writer.Write(m_FileFormatVersion);
            
            // Write core type
            writer.Write((byte)m_TargetCore);
            // The target revision is written as 2 bytes in BinaryWriter's little-endian order,
            // directly after the 1-byte core type.
            writer.Write((UInt16)m_TargetRevision);

            // Write memory area sizes
            // Skip last three because they are handled below
            for (int i = 0; i < (int)DSPMemoryRegionType.Invalid; i++)
            {
                // Write memory size
                writer.Write((UInt32)GetMemorySize((DSPMemoryRegionType)i));

                // Write internal memory format
                if (m_FileFormatVersion >= HeaderBlock.FormatVersionAlgorithmData)
                    writer.Write(GetFormatOverride((DSPMemoryRegionType)i));
            }

            // Skip over Working & Loose Data memory
            writer.Write((UInt32)0);
            // The padding after the region sizes mirrors ReadFromFile, and so does the override
            // byte, which is written only from FormatVersionAlgorithmData on; reader and writer
            // have to stay in step.
            if (m_FileFormatVersion >= FormatVersionAlgorithmData)
                writer.Write((byte)0);

            // Store the timestamp (ADSPx: Corrected endianess)
            writer.Write((UInt32)((m_Timestamp >> 32) & 0xffffffff));
            // The timestamp goes out as its high 32-bit word first and then the low word, which is
            // the order ReadFromFile rebuilds it in.
            writer.Write((UInt32)(m_Timestamp & 0xffffffff));
            
            // Store the checksum
            writer.Write(m_Checksum);
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Magic ID of this image
        /// </summary>
        public String MagicID
        {
            get { return m_MagicID; }
            set { m_MagicID = value; }
        }

        /// <summary>
        /// Length of this header when written to a binary file.
        /// </summary>
        public UInt32 HeaderLength
        {
            // The stored length is 20 plus 4 bytes for each region below Invalid. It does not
            // count the per-region override bytes written from format version 1 on.
            get { return (UInt32)(20 + 4 * (UInt32)DSPMemoryRegionType.Invalid); }
        }

        /// <summary>
        /// Format version of the HEX file
        /// </summary>
        public byte FormatVersion
        {
            // Setting the version to ALSAUpdates or higher needs the time record (Timestamp);
            // otherwise the setter throws and the old version is kept.
            get { return m_FileFormatVersion; }
            set 
            {
                // Check if we are using a version below what this member needs, or what the
                // .hex file given to us requires
                if (value >= HeaderBlock.FormatVersionALSAUpdates && m_Timestamp == 0)
                {
                    throw new Exception("Format version " + value + " requires time record information");
                }

                // Lowering the version is always accepted.
                m_FileFormatVersion = value; 
            }
        }

        /// <summary>
        /// The DSP core this image is designed for
        /// </summary>
        public DSPCoreType TargetCore
        {
            // The core type is written and read as a single byte, so only enum values up to 255
            // survive a round trip.
            get { return m_TargetCore; }
            set { m_TargetCore = value; }
        }

        /// <summary>
        /// The revision of the API that the target core expects
        /// </summary>
        public UInt16 TargetRevision
        {
            get { return m_TargetRevision; }
            set { m_TargetRevision = value; }
        }
        
        /// <summary>
        /// Sizes of each memory area in the firmware.
        /// </summary>
        public Dictionary<DSPMemoryRegionType, UInt32> MemorySizes
        {
            // This is the live dictionary, not a copy, so callers who change it change the header
            // directly.
            get { return m_MemorySizes; }
        }

        /// <summary>
        /// Timestamp that the firmware image was generated
        /// </summary>
        public UInt64 Timestamp
        {
            // This holds seconds since the Unix epoch when CreateFirmware set it, and it is stored
            // in the header as two 32-bit words.
            get { return m_Timestamp; }
            set { m_Timestamp = value; }
        }

        /// <summary>
        /// Checksum applied to the whole image
        /// </summary>
        public UInt32 Checksum
        {
            get { return m_Checksum; }
            set { m_Checksum = value; }
        }

        /// <summary>
        /// Firmware this header is for.
        /// </summary>
        public Firmware FirmwareFile
        {
            // This is null on the empty header that Firmware(string) creates, up to the point
            // where LoadFirmware replaces it.
            get { return m_FirmwareFile; }
        }
        #endregion

        #region Public Methods (from original Hex->Bin tool)
        /// <summary>
        /// Updates the format version of a firmware memory region, determines is this region
        /// can be packed more efficiently by remapping registers to a smaller space, or if it is 
        /// safe to describe the data as ASCII.
        /// </summary>
        /// <param name="region">Region to set format of.</param>
        /// <param name="formatOverride">Format to override to.</param>
        public void SetFormatOverride(DSPMemoryRegionType region, byte formatOverride)
        {
            // Don't save redundant settings
            if(formatOverride != HeaderBlock.FormatVersionInitial)
                m_FileFormatOverides[region] = formatOverride;
        }

        /// <summary>
        /// Clears settings for register optimization.
        /// </summary>
        public void ClearFormatOverrides()
        {
            // The overrides are replaced with a new dictionary rather than cleared, so a reference
            // taken earlier still sees the old entries.
            m_FileFormatOverides = new Dictionary<DSPMemoryRegionType, byte>();
        }

        /// <summary>
        /// Gets the format to use for the specified firmware memory region.
        /// </summary>
        /// <param name="region">The region to set the format for.</param>
        /// <returns>The format the region should be described in</returns>
        public byte GetFormatOverride(DSPMemoryRegionType region)
        {
            // If no override has been determined, default to previous/native version (for loading)
            if (m_FileFormatOverides.ContainsKey(region) == false)
                return HeaderBlock.FormatVersionInitial;
            else
                return m_FileFormatOverides[region];
        }

        /// <summary>
        /// Clear all the settings in the header block.
        /// </summary>
        public void ClearHeaderBlock()
        {
            // Resetting Magic: ID to ADSPX firmware
            this.MagicID = "ADSP-WISCE-DSP-FIRMWARE";

            // Resetting FormatVersion
            this.FormatVersion = HeaderBlock.CurrentFormatVersion;
            
            // Resetting DSP Core to NULL
            this.TargetCore = DSPCoreType.NULL;
            // Through the FormatVersion setter above, this reset needs the time record (Timestamp) to be
            // present, or it throws.
            this.TargetRevision = 0;
            
            // Resetting all memory sizes to 0 
            foreach (DSPMemoryRegionType region in m_MemorySizes.Keys.ToList())
                m_MemorySizes[region] = 0;

            // Resetting the timestamp
            this.Timestamp = 0;

            // Resetting the checksum
            this.Checksum = 0;
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Reads in the header from the specified BinaryReader of a HEX map file
        /// </summary>
        /// <param name="reader">BinaryReader of HEX map file to read header from.</param>
        protected void ReadFromFile(BinaryReader reader)
        {
            // Read the magic ID (24 bytes)
            String IDString = "";
            // The magic ID always reads 24 chars. Through BinaryReader's encoding, a multi-byte
            // char reads more than one byte and moves every field after it.
            for (int i = 0; i < 24; i++)
                IDString += reader.ReadChar();

            // Only save up to null to avoid garbage
            int nullIndex = IDString.IndexOf('\0');
            // The ID is cut at the first NUL. With no NUL, all 24 chars are kept.
            m_MagicID = nullIndex >= 0 ? IDString.Substring(0, nullIndex) : IDString;

            // Read the header length
            reader.ReadUInt32();

            // Read the format version
            m_FileFormatVersion = reader.ReadByte();

            // Read the target core
            this.m_TargetCore = (DSPCoreType)reader.ReadByte();
            this.m_TargetRevision = reader.ReadUInt16();

            // Read the memory sizes into a dictionary
            // Note - skip WORKING region
            for (byte region = (byte)DSPMemoryRegionType.Working; 
                region < (byte)DSPMemoryRegionType.Invalid; 
                region++)
            {
                // One size is read for each region, followed by its override byte from version 1
                // on. That byte goes through SetFormatOverride, so a 0 byte is not recorded.
                this.SetMemorySize((DSPMemoryRegionType)region, reader.ReadUInt32());

                if (m_FileFormatVersion >= HeaderBlock.FormatVersionAlgorithmData)
                    this.SetFormatOverride((DSPMemoryRegionType)region, reader.ReadByte());
            }

            // Skip over Working & Loose Data memory
            reader.ReadUInt32();
            if (m_FileFormatVersion >= FormatVersionAlgorithmData)
                reader.ReadByte();
            
            // Read in the time stamps.
            this.Timestamp = (UInt64)reader.ReadUInt32() << 32;
            // The high word is read first and shifted up 32 bits, then the low word is added. For
            // example, 1 and 2 give 0x100000002.
            this.Timestamp += (UInt64)reader.ReadUInt32();

            // Read in the checksum
            this.Checksum = reader.ReadUInt32();
        }
        #endregion



        #region IDisposable Members

        /// <summary>
        /// Cleanup function: Releases managed resources if explicitly disposed
        /// </summary>
        /// <param name="disposing">Indicates an explicit user call through Dispose()</param>
        protected virtual void Dispose(bool disposing)
        {
            // The header has nothing of its own to release; the hook is here for subclasses.
            if (disposing)
            {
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

        #region Static Constructor

        /// <summary>
        /// Static constructor: validates the licence for this type.
        /// </summary>
        static HeaderBlock()
        {
            // As in the other core types, a failed licence check makes every later use of this
            // type throw TypeInitializationException.
            LicenseManager.Validate(typeof(HeaderBlock));
        }

        #endregion
    }
}
