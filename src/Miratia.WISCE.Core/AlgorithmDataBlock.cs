/*
 * Holds one algorithm's block inside a firmware file and converts it between its in-memory form
 * and a binary layout. The layout is: a four-byte algorithm ID, a one-byte name length, the ASCII
 * name and zero padding to a four-byte boundary, a two-byte description length, the description
 * and its padding, a two-byte coefficient count, then that many coefficient blocks whose concrete
 * type follows the firmware model. A block is filled either by reading that layout from a
 * BinaryReader or from a DSPAlgorithmDef, whose name, description and coefficient fields come from
 * the algorithm database. The name and description setters report size changes to the owning
 * firmware, and DataLength sums the same fields the writer emits.
 */
#region Classes and Namespaces

using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Miratia.WISCE.Common;
using Miratia.WISCE.DTOs.Algorithms;
using System.ServiceModel;

#endregion

namespace Miratia.WISCE.Core
{ 
    /// <summary>
    /// Class to define a section of data within a piece of firmware that relates
    /// to the definition of a WISCE algorithm.
    /// Simple base class containing common algorithm info such as algorithm ID and description
    /// </summary>
    public partial class AlgorithmDataBlock : IDisposable
   {
        #region Private data
        /// <summary>
        /// DSP firmware
        /// </summary>
        private Firmware m_firmware = null;

        /// <summary>
        /// 4 byte Unique Identifier for the WISCE Algorithm corresponding to this algorithm data block
        /// </summary>
        private uint m_uiAlgorithmID = 0;

        /// <summary>
        /// Algorithm name
        /// </summary>
        private string m_sName = null;

        /// <summary>
        /// Algorithm description
        /// </summary>
        private string m_sDescription = null;

        /// <summary>
        /// 2 byte (4 decimal digits) number specifying the number of coefficients and followed by that number of Coefficient packets
        /// </summary>
        private List<CoefficientBlock> m_CoefficientBlocks = new List<CoefficientBlock>();
        #endregion

        #region Constructors
        /// <summary>
        /// Construct a data block based on a binary file packet starting at the Algorithm ID
        /// </summary>
        /// <param name="firmware">Firmware the block belongs to</param>
        /// <param name="reader">Reader positioned at the Algorithm ID</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public AlgorithmDataBlock(Firmware firmware, BinaryReader reader)
        {
            // m_firmware must be assigned before reading, because the coefficient section switches
            // on m_firmware.Model and each coefficient block gets this firmware. This constructor
            // does not call Initialise, so the block is not added to the firmware's Algorithms
            // list here.
            this.m_firmware = firmware;
            this.ReadFromFile(reader);
        }
        
        /// <summary>
        /// Construct a data block from an algorithm definition
        /// </summary>
        /// <param name="firmware">Firmware the block belongs to</param>
        /// <param name="algorithmDef">Algorithm definition</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public AlgorithmDataBlock(Firmware firmware, DSPAlgorithmDef algorithmDef)
        {
            // Initialise runs first with empty strings. It sets m_firmware and registers the
            // block, and the name and description setters in LoadAlgorithmDefinition need both.
            // They measure the old DataLength before assigning, and Encoding.ASCII.GetByteCount
            // throws ArgumentNullException on a null string.
            this.Initialise(firmware, algorithmDef.ID, string.Empty, string.Empty);
            this.LoadAlgorithmDefinition(algorithmDef);
        }
        
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public AlgorithmDataBlock(Firmware firmware)
        {
            // Name and description start empty, so DataLength and the name and description
            // setters can measure them before both strings are assigned.
            this.Initialise(firmware, DSPAlgorithmDef.UnknownAlgorithmID, string.Empty, string.Empty);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Initialise data block
        /// </summary>
        /// <param name="firmware">Firmware the block belongs to</param>
        /// <param name="algorithmID">Algorithm ID</param>
        /// <param name="name">Algorithm name</param>
        /// <param name="description">Algorithm description</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void Initialise(Firmware firmware, uint algorithmID, string name, string description)
        {
            this.m_firmware = firmware;
            
            this.m_uiAlgorithmID = algorithmID;
            this.m_sName = name;
            this.m_sDescription = description;
            // A null firmware is accepted; the block is then simply not registered anywhere.
            if (m_firmware != null)
            {
                this.m_firmware.Algorithms.Add(this);
            }
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual void WriteAlgorithmDataBlock(BinaryWriter writer)
        {
            // Format1 is the only layout. The method is virtual so a derived block can write a
            // different layout.
            WriteAlgorithmDataBlockFormat1(writer);
        }
        
        #endregion

        #region Properties
        
        /// <summary>
        /// Get the memory region this data block belongs to
        /// </summary>
        public DSPMemoryRegionType BlockID
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                // The region is resolved by the firmware's registry from the algorithm ID, so
                // m_firmware must be set before this is read.
                return this.m_firmware.Registry.AlgorithmIDToRegion(this.m_uiAlgorithmID);
            }
        }

        /// <summary>
        /// Get the length of the data section of this data block
        /// </summary>
        public int DataLength
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                // Padding is computed from each string's length alone, not including its length
                // prefix. Example: name "EQ" (2 bytes, padding 2), description "Gain" (4 bytes,
                // padding 0) and no coefficients give 4 + 1 + 2 + 2 + 2 + 0 + 4 + 2 + 0 = 17
                // bytes.
                int length = 0;

                // add the length of the id
                length += sizeof(uint); // m_AlgorithmID

                // add the block length
                length += sizeof(byte); // m_NameLength

                // add the padding
                length += (int)this.NamePadding; // m_NamePadding

                // add the block length
                length += Encoding.ASCII.GetByteCount(this.m_sName); // m_AlgorithmName

                // add the block length
                length += sizeof(ushort); // m_DescriptionLength

                // add the padding
                length += (int)this.DescriptionPadding; // m_DescriptionPadding

                // add the block length
                length += Encoding.ASCII.GetByteCount(this.m_sDescription); // m_AlgorithmDescription

                // add the block length
                length += 2; // Coefficients Count

                // add the block length of the coefficients
                length += this.CoefficientsDataLength; // Coefficients

                return length;
            }
        }

        /// <summary>
        /// 4 byte Unique Identifier for the WISCE Algorithm corresponding to this algorithm data block
        /// </summary>
        public uint AlgorithmID
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_uiAlgorithmID;
            }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set
            {
                this.m_uiAlgorithmID = value;
            }
        }
        
        /// <summary>
        /// Get the next 1 byte (2 decimal digits) containing the Name length
        /// </summary>
        public byte NameLength
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                // The file holds this length in one byte, so only 0 to 255 fits; the unchecked
                // cast keeps the low eight bits of a longer count.
                return (byte)Encoding.ASCII.GetByteCount(this.m_sName);
            }
        }

        /// <summary>
        /// Get the padding required to reach a four byte boundary in the bytes used for the algorithm name, in the binary file
        /// </summary>
        public uint NamePadding
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                uint NameLength = (uint)Encoding.ASCII.GetByteCount(this.m_sName);
                // Example: a 5-byte name gives Rem 1, so 3 zero bytes follow it; an 8-byte or
                // empty name gives Rem 0 and no padding.
                uint Rem = (NameLength) % sizeof(uint);
                return Rem == 0 ? Rem : 4 - Rem;
            }
        }

        /// <summary>
        /// Ascii String containing Name
        /// </summary>
        public string AlgorithmName
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_sName;
            }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set
            {
                // The old length is captured before the assignment so the firmware can be told the
                // change. Example: renaming "EQ" (2 + 2 padding) to "Limiter" (7 + 1 padding)
                // grows DataLength by 4, so old minus new passes -4.
                uint nOldDataLength = Convert.ToUInt32(this.DataLength);
                this.m_sName = value;
                // Without an owning firmware, the new name is stored and nothing is notified.
                if (null != this.m_firmware)
                {
                    this.m_firmware.RaiseFirmwareModification((int)(nOldDataLength - this.DataLength));
                }
            }
        }
        
        /// <summary>
        /// Get the length of the description to be sent back to the firmware binary file
        /// </summary>
        public ushort DescriptionLength
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                // The file holds this length in two bytes, so descriptions of up to 65535 ASCII
                // bytes fit.
                return (ushort)Encoding.ASCII.GetByteCount(this.m_sDescription);
            }
        }

        /// <summary>
        /// Get the padding required to reach a four byte boundary in the bytes used for description in the binary file
        /// </summary>
        public uint DescriptionPadding
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                // Example: a 6-byte description gives Rem 2, so 2 zero bytes are written after it.
                uint DescriptionLength = this.DescriptionLength;
                uint Rem = (DescriptionLength) % sizeof(uint);
                return Rem == 0 ? Rem : 4 - Rem;
            }
        }

        /// <summary>
        /// Ascii String containing Description
        /// </summary>
        public string AlgorithmDescription
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_sDescription;
            }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set
            {
                // Same notification scheme as AlgorithmName: old length minus new length, sent
                // only when a firmware owns the block.
                uint nOldDataLength = Convert.ToUInt32(this.DataLength);
                this.m_sDescription = value;
               if (null != this.m_firmware)
               {
                    this.m_firmware.RaiseFirmwareModification((int)(nOldDataLength - this.DataLength));
               }
            }
        }
        
        /// <summary>
        /// Return the collection of ALHC coefficient blocks in the Algorithm Data Block
        /// </summary>
        public List<CoefficientBlock> Coefficients
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                // Returns the live list. Blocks added or removed by callers change what
                // CoefficientCount, DataLength and the writer see, without any modification event
                // being raised.
                return this.m_CoefficientBlocks;
            }
        }

        /// <summary>
        /// Return the number of coefficient blocks (ALHC) defined for this Algorithm
        /// </summary>
        public int CoefficientCount
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_CoefficientBlocks.Count;
            }
        }

        /// <summary>
        /// Total data length of the coefficient blocks
        /// </summary>
        public int CoefficientsDataLength
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                // Adds up each coefficient block's own DataLength; an empty list gives 0.
                int nLength = 0;
                foreach (CoefficientBlock coefficientBlock in this.m_CoefficientBlocks)
                {
                    nLength += coefficientBlock.DataLength;
                }
                return nLength;
            }
        }
        
        /// <summary>
        /// The Firmware file that this algorithm data block is defined in
        /// </summary>
        public Firmware FirmwareFile
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_firmware;
            }
        }
        
        #endregion

        #region writers
        #region Reading from File methods

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected void ReadFromFile(BinaryReader reader)
        {
            // Delegates to the only reader, which expects the reader positioned at the algorithm
            // ID.
            this.ReadFromFileFormat1(reader);
        }
        
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected void ReadFromFileFormat1(BinaryReader reader)
        {
            // Fields are read in exactly the order WriteAlgorithmDataBlockFormat1 writes them.
            this.m_uiAlgorithmID = reader.ReadUInt32();
            uint numberOfBytesInString = (uint)reader.ReadByte();
            char[] name = new char[numberOfBytesInString];
            for (uint counter = numberOfBytesInString; counter != 0; --counter)
            {
                // Each byte is widened straight to a char, one character per byte, with no text
                // decoding.
                name[(int)(numberOfBytesInString - counter)] = (char)reader.ReadByte();
            }
            // m_sName must be assigned before the padding loop below, because NamePadding is
            // computed from the name just read.
            this.m_sName = new string(name);
            // Trailing data add to trailing space
            for (uint padding = NamePadding; padding > 0; padding--)
            {
                reader.ReadByte();
            }

            // The description length is two bytes, unlike the one-byte name length.
            numberOfBytesInString = (uint)reader.ReadUInt16();
            char[] description = new char[numberOfBytesInString];
            for (uint counter = numberOfBytesInString; counter != 0; --counter)
            {
                description[(int)(numberOfBytesInString - counter)] = (char)reader.ReadByte();
            }
            this.m_sDescription = new string(description);
            // Trailing data add to trailing space
            for (uint padding = DescriptionPadding; padding > 0; padding--)
            {
                reader.ReadByte();
            }

            // The coefficient count decides how many blocks follow, and the firmware model decides
            // their type. Classic builds CoefficientBlock and Blackwood builds
            // CoefficientBlockBlackwood. For any other model no blocks are created and the reader
            // stays just after the count.
            uint nCoefficientsCount = (uint)reader.ReadUInt16();
            switch (this.m_firmware.Model)
            {
                case FirmwareModel.Classic:
                    for (uint counter = 0; counter < nCoefficientsCount; ++counter)
                    {
                        // Back-references are assigned before the block reads itself. A block is
                        // added only after its read returns, so an exception leaves earlier blocks
                        // in the list but not the one that failed.
                        CoefficientBlock dataCoefficientBlock = new CoefficientBlock();
                        dataCoefficientBlock.FirmwareFile = this.m_firmware;
                        dataCoefficientBlock.AlgorithmDataBlock = this;
                        dataCoefficientBlock.ReadFromFile(reader);
                        this.m_CoefficientBlocks.Add(dataCoefficientBlock);
                    }
                    break;
                case FirmwareModel.Blackwood:
                    for (uint counter = 0; counter < nCoefficientsCount; ++counter)
                    {
                        // Same sequence as the Classic branch, using the Blackwood subclass so
                        // each block reads the Blackwood coefficient layout.
                        CoefficientBlockBlackwood blackwoodDataCoefficientBlock = new CoefficientBlockBlackwood();
                        blackwoodDataCoefficientBlock.FirmwareFile = this.m_firmware;
                        blackwoodDataCoefficientBlock.AlgorithmDataBlock = this;
                        blackwoodDataCoefficientBlock.ReadFromFile(reader);
                        this.m_CoefficientBlocks.Add(blackwoodDataCoefficientBlock);
                    }
                    break;
                default:
                    break;
            }
            
        }
        #endregion
        
        #region WriteAlgorithmDataBlock methods
        
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public virtual void WriteAlgorithmDataBlockFormat1(BinaryWriter writer)
        {
            // The write order matches ReadFromFileFormat1, so a written block can be read back
            // field for field.
            writer.Write(this.m_uiAlgorithmID);

            // Write(char) and Write(char[]) go through the writer's text encoding. The
            // one-byte-per-character layout the reader expects holds when that encoding yields one
            // byte per ASCII character, as UTF-8 and ASCII do.
            writer.Write((char)this.NameLength);
            writer.Write(this.m_sName.ToCharArray());
            // Add trailing space
            for (uint counter = 0; counter < this.NamePadding; ++counter)
            {
                // Zero bytes fill the name out to the next four-byte boundary, matching the bytes
                // the reader skips.
                writer.Write((char)0);
            }

            writer.Write((ushort)this.DescriptionLength);
            writer.Write(this.m_sDescription.ToCharArray());
            // Add trailing space
            for (uint counter = 0; counter < this.DescriptionPadding; ++counter)
            {
                writer.Write((char)0);
            }

            // The count is written as two bytes, then each block writes itself in list order.
            writer.Write((ushort)this.m_CoefficientBlocks.Count);

            foreach (CoefficientBlock coefficientBlock in m_CoefficientBlocks)
            {
                coefficientBlock.WriteCoefficientBlock(writer);
            }
        }
       #endregion

        /// <summary>
        /// Fill the data block from an algorithm definition
        /// </summary>
        /// <param name="algorithmDef">Algorithm</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void LoadAlgorithmDefinition(DSPAlgorithmDef algorithmDef)
        {
            try
            {
                // Name and description are assigned through the properties rather than the fields,
                // so the owning firmware receives modification events. Both values are field
                // values of the "Algorithm" structure, evaluated for the DTO's applicable
                // revision.
                DSPStructureDef dspAlgStruct = algorithmDef.AlgorithmDTO.Database.StructureDefn("Algorithm");

                this.AlgorithmName = (string)dspAlgStruct.FieldDefn(dspAlgStruct.NameFieldName).GetFieldValue(algorithmDef.AlgorithmDTO, algorithmDef.AlgorithmDTO.ApplicableRevision);
                this.AlgorithmDescription = (string)dspAlgStruct.FieldDefn(dspAlgStruct.DescriptionFieldName).GetFieldValue(algorithmDef.AlgorithmDTO, algorithmDef.AlgorithmDTO.ApplicableRevision);
            }
            catch (DSPException ex)
            {
                // Only DSPException is wrapped, with the algorithm ID added to the message and the
                // original kept as the inner exception; other exceptions propagate unchanged.
                throw new Exception("Error in Algo " + algorithmDef.ID + ": could not save Algorithm, " + ex.Message, ex);
            }

            // The control structures are walked once for each pair of DataRegion and
            // VisibilityType values, so one field can yield entries under several regions and
            // visibilities.
            foreach (DataRegion dataRegion in Enum.GetValues(typeof(DataRegion)))
            {
                // A one-element array is passed by ref so GetRegionOffsetFromID can fill in this
                // algorithm's offset for the current region; it starts at 0.
                uint[] xAddrOffset = new uint[1] { 0 };
                DSPInterface.GetRegionOffsetFromID(algorithmDef.ID, dataRegion, ref xAddrOffset);

                {
                    foreach (VisibilityType visibility in Enum.GetValues(typeof(VisibilityType)))
                    {
                        string name = null;
                        // Visibility values are tested as bit flags: 1 selects HardwareControls, 4
                        // selects DisplayControls, and 2, 8, 16 and 32 select AudioControls. Any
                        // other value, including None, leaves name null, so that visibility adds
                        // nothing.
                        switch ((uint)visibility)
                        {
                            case 1u:
                                name = algorithmDef.AlgorithmDTO.Database.StructureDefn("HardwareControls").Name;
                                break;
                            case 4u:
                                name = algorithmDef.AlgorithmDTO.Database.StructureDefn("DisplayControls").Name;
                                break;
                            case 2u:
                            case 8u:
                            case 16u:
                            case 32u:
                                name = algorithmDef.AlgorithmDTO.Database.StructureDefn("AudioControls").Name;
                                break;
                        }
                        if (name != null)
                        {
                            DSPStructureDef dspStruct = algorithmDef.AlgorithmDTO.Database.StructureDefn(name);

                            // Fields are visited by index, from 0 to FieldDefnCount - 1.
                            for (uint Field = 0; Field < dspStruct.FieldDefnCount; Field++)
                            {
                                DSPFieldDef dspField = dspStruct.FieldDefn(Field);
                                // The first two fields of each structure are added for every
                                // region and visibility pass, without any visibility test, with
                                // address offset {0}.
                                if (Field < 2)
                                {
                                    this.AddFieldCoefficient(dspField, name, algorithmDef.AlgorithmDTO.Name, dataRegion, new uint[1] { 0 }, new DSPMemoryRegionType[1] { 0 }, 0);

                                } 
                                else 
                                {
                                    VisibilityType fieldVisibility = VisibilityType.None;
                                    // A field with no applicable revision, or with this
                                    // algorithm's revision, uses its own Visibility. Otherwise the
                                    // union of all its per-revision sets is used. Example:
                                    // revision sets 2 and 8 give 10, which matches the visibility
                                    // passes 2 and 8. No revisions gives None.
                                    if (dspField.ApplicableRevision == null || dspField.ApplicableRevision == algorithmDef.AlgorithmDTO.ApplicableRevision)
                                    {
                                        fieldVisibility = dspField.Visibility;
                                    } 
                                    else if (dspField.Revisions != null)
                                    {
                                        foreach (VisibilityType set in dspField.Revisions.Values)
                                        {
                                            fieldVisibility |= set;
                                        }
                                    } 

                                    // Zero means none of the current visibility's bits are set, so
                                    // the field adds nothing in this pass.
                                    if (0 != (fieldVisibility & visibility))
                                    {
                                        // Matching fields are added with the Program region and
                                        // the offset looked up for the current region.
                                        this.AddFieldCoefficient(dspField, name, algorithmDef.AlgorithmDTO.Name, DataRegion.Program, xAddrOffset, new DSPMemoryRegionType[1] {0}, 0);
                                    }
                                }

                                // This test uses the field's base Visibility rather than the
                                // revision-resolved fieldVisibility computed above.
                                if (0 != (dspField.Visibility & visibility))
                                {
                                    // Fields a bit more complicated and specified per region
                                    this.AddRegionFieldCoefficient(dspField, name, algorithmDef.AlgorithmDTO.Name,
                                        new uint[0], new uint[0], new VisibilityType[0], new ControlTypeEnum[0], new DSPMemoryRegionType[0], 0);
                                    
                                }

                            }
                        }
                    }
                }
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void AddStructureCoefficient(DSPStructureDef structure, string definitionName, uint[] idOffset, DataRegion region, uint[] addressOffset, DSPMemoryRegionType[] memoryRegion, VisibilityType[] ramVisibility)
        {
            CoefficientBlock coefficientBlock;
            
            if (this.m_firmware.Model == FirmwareModel.Blackwood)
            {
                coefficientBlock = new CoefficientBlockBlackwood();
            }
            else
            {
                coefficientBlock = new CoefficientBlock();
            }
            coefficientBlock.FirmwareFile = this.FirmwareFile;
            coefficientBlock.AlgorithmDataBlock = this;
            coefficientBlock.DefinitionName = definitionName ;
            coefficientBlock.StructureName = structure.Name;
            coefficientBlock.IDOffset = idOffset;
            coefficientBlock.Region = region;
            coefficientBlock.AddressOffset = addressOffset;
            coefficientBlock.MemoryRegion = memoryRegion;
            coefficientBlock.AlgorithmID = structure.ParentDefnDTO.ID;
            coefficientBlock.RAMVisibility = ramVisibility;
            this.m_CoefficientBlocks.Add(coefficientBlock);

        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void AddFieldCoefficient(DSPFieldDef field, string structureName, string algorithmName, DataRegion region, uint[] addressOffset, DSPMemoryRegionType[] memoryRegion, uint offset)
        {
            // Every entry gets the same preset name. The Name and Description fields of a
            // structure called "Algorithm" take a ValueSpecifier holding this block's current
            // strings; any other field takes its database default.
            string names = "No preset name";
            object value = null;
            SpecifierBase specifierBase = null;
            if (structureName == "Algorithm")
            {
                if (field.Name == "Name")
                {
                    specifierBase = new ValueSpecifier(this.AlgorithmName, null);
                }
                else if (field.Name == "Description")
                {
                    specifierBase = new ValueSpecifier(this.AlgorithmDescription, null);
                }
            } 
            // The default value is read only when no specifier was chosen, so Name and Description
            // entries never consult field.Defaults.
            if (specifierBase == null)
            {
                value = field.Defaults.DefaultValue;
            }
            CoefficientBlock coefficientBlock;
            // Blackwood firmware gets the Blackwood subclass, and every other model gets the base
            // class.
            if (this.m_firmware.Model == FirmwareModel.Blackwood)
            {
                coefficientBlock = new CoefficientBlockBlackwood();
            }
            else
            {
                coefficientBlock = new CoefficientBlock();
            }
            // The new block's structure name is the field name, and its region and address offset
            // are the ones passed in.
            coefficientBlock.FirmwareFile = FirmwareFile;
            coefficientBlock.AlgorithmDataBlock = this;
            coefficientBlock.PresetName = names;
            coefficientBlock.DefinitionName = structureName;
            coefficientBlock.StructureName = field.Name;
            coefficientBlock.IDOffset = new uint[1] { 0 };
            coefficientBlock.Region = region;
            coefficientBlock.AddressOffset = addressOffset;
            coefficientBlock.MemoryRegion = memoryRegion;
            coefficientBlock.AlgorithmID = this.AlgorithmID;
            coefficientBlock.RAMVisibility = new VisibilityType[1] { 0 };
            if (specifierBase == null)
            {
                // The ParameterSpecifier is named with the preset name, and the field default is
                // assigned as its Value after construction.
                coefficientBlock.Preset = new ParameterSpecifier(names);
                (coefficientBlock.Preset as ParameterSpecifier).Value = value;
            }
            else
            {
                coefficientBlock.Preset = specifierBase;
            }
            // Both flags are cleared, so the entry is built with AddressOf and OffsetOf set to
            // false.
            coefficientBlock.AddressOf = false;
            coefficientBlock.OffsetOf = false;
            this.m_CoefficientBlocks.Add(coefficientBlock);
        }
        
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void AddRegionFieldCoefficient(DSPFieldDef field, string structureName, string algorithmName, uint[] idOffset, uint[] addressOffset, VisibilityType[] ramVisibility, ControlTypeEnum[] controlTypes, DSPMemoryRegionType[] memoryRegion, uint offset)
        {
        }
        #endregion

        #region IDisposable Members

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool bDisposing)
        {
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // Runs the overridable Dispose(bool) hook, which is empty here, and then tells the
            // garbage collector that no finalizer needs to run for this block.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
