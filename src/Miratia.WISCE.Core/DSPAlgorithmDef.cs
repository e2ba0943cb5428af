/*
 * Holds one signal-processor algorithm's identity and memory layout: identifier, optional vendor
 * identifier, revision, target core, and word offsets and sizes for each memory region. Every
 * constructor calls Initialise first. Initialise sets the identity fields and seeds an offset for
 * each of the eight listed regions. The constructor then overwrites only the offsets, and in one
 * case the sizes, that it was given. Offsets therefore always exist for the seeded regions, while
 * sizes exist only where a caller supplied one. Description, GetSupportedAlgorithm and WMRevision
 * derive their results from the held DTO's database, the registered-algorithm factory and the
 * stored WMVersion.
 */
#region Classes and Namespaces

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Miratia.WISCE.Common;
using Miratia.WISCE.DTOs.Algorithms;
using Miratia.WISCE.Plugins;
using System.ServiceModel;

#endregion

namespace Miratia.WISCE.Core
{
    /// <summary>
    /// DSP Algorithm Definition
    /// </summary>
    public class DSPAlgorithmDef : IDisposable
    {
        /// <summary>
        /// The number of bits in the algorithm revision
        /// </summary>
        public static uint AlgorithmRevisionNBits = 24;

        /// <summary>
        /// Reserved algorithm ID to use when the algorithm is unknown
        /// </summary>
        public static uint UnknownAlgorithmID = uint.MaxValue;

        /// <summary>
        /// The value to use in region offsets for region not present in an algorithm
        /// </summary>
        public static uint RegionNotPresentOffset = 0xFFFF;

        #region Private data

        /// <summary>
        /// Algorithm ID
        /// </summary>
        private uint m_nAlgorithmID = 0x0;

        /// <summary>
        /// Vendor algorithm ID
        /// </summary>
        private uint? m_uiVendorID = null;

        /// <summary>
        /// Revision number
        /// </summary>
        private WMVersion m_Revision = null;

        /// <summary>
        /// Core the algorithm runs on
        /// </summary>
        private DSPCoreType m_TargetCore;

        /// <summary>
        /// The memory region offsets of this algorithm
        /// </summary>
        private Dictionary<DSPMemoryRegionType,uint> m_Offsets;

        /// <summary>
        /// The memory region sizes of this algorithm
        /// </summary>
        private Dictionary<DSPMemoryRegionType, uint> m_Sizes;

        /// <summary>
        /// The human readable name of the algorithm
        /// </summary>
        private string m_sName = null;

        /// <summary>
        /// Serializable Algorithm definition
        /// </summary>
        private DSPAlgorithmDTO m_dtoAlgorithmDef = null;

        private string m_sDescription = null;

        #endregion        
      
		#region Constructors

        /// <summary>
        /// Create a DSP Algorithm definition with the specified memory region offsets and sizes
        /// </summary>
        /// <param name="id">Algorithm ID</param>
        /// <param name="vendorID">Vendor algorithm ID</param>
        /// <param name="revision">Algorithm version number</param>
        /// <param name="packedXMOffset">Packed program algorithm region offset in words</param>
        /// <param name="packedXMSize">Packed program algorithm region size in words</param>
        /// <param name="packedYMOffset">Packed data algorithm region offset in words</param>
        /// <param name="packedYMSize">Packed data algorithm region size in words</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public DSPAlgorithmDef(uint id, uint? vendorID, uint revision, uint packedXMOffset, uint? packedXMSize, uint packedYMOffset, uint? packedYMSize)
        {
            // Initialise must run before the assignments below, because it creates the offset and
            // size dictionaries they write into and fixes the core to Original. PackedX and
            // PackedY are then overwritten, and the other six regions keep their seeded defaults.
            this.Initialise(id, vendorID, revision, DSPCoreType.Original);
            this.m_Offsets[DSPMemoryRegionType.PackedX]	= packedXMOffset;
            // A size is stored only when one is passed, so GetSize returns null for a region whose
            // size argument was null, while its offset is always recorded.
            if (packedXMSize.HasValue)
            {
                this.m_Sizes[DSPMemoryRegionType.PackedX] = packedXMSize.Value;
            }
            this.m_Offsets[DSPMemoryRegionType.PackedY]	= packedYMOffset;
            if (packedYMSize.HasValue)
            {
                this.m_Sizes[DSPMemoryRegionType.PackedY] = packedYMSize.Value;
            }
        }
        
        /// <summary>
        /// Create a DSP Algorithm definition with the specified memory region offsets
        /// </summary>
        /// <param name="id">Algorithm ID</param>
        /// <param name="revision">Algorithm version number</param>
        /// <param name="zmOffset">Packed program algorithm region offset in words</param>
        /// <param name="xmOffset">Program algorithm region offset in words</param>
        /// <param name="ymOffset">Data algorithm region offset in words</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public DSPAlgorithmDef(uint id, uint revision, uint zmOffset, uint xmOffset, uint ymOffset)
        {
            // No vendor ID is kept. Only the packed program, program and data regions are
            // overwritten; the two packed regions and the unified region stay at
            // RegionNotPresentOffset, and the two parameter regions stay at 0.
            this.Initialise(id, null, revision, DSPCoreType.Original);
            this.m_Offsets[DSPMemoryRegionType.ProgramPackedX] = zmOffset;
            this.m_Offsets[DSPMemoryRegionType.ProgramX] = xmOffset;
            this.m_Offsets[DSPMemoryRegionType.DataY] = ymOffset;
        }

        /// <summary>
        /// Create a DSP Algorithm definition with the specified memory region offsets
        /// </summary>
        /// <param name="id">Algorithm ID</param>
        /// <param name="revision">Algorithm version number</param>
        /// <param name="zmOffset">Packed program algorithm region offset in words</param>
        /// <param name="dmOffset">Unified data algorithm region offset in words</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public DSPAlgorithmDef(uint id, uint revision, uint zmOffset, uint dmOffset)
        {
            // Dolphin definitions set only the packed program and unified data offsets. ProgramX,
            // DataY, PackedX and PackedY keep RegionNotPresentOffset.
            this.Initialise(id, null, revision, DSPCoreType.Dolphin);
            this.m_Offsets[DSPMemoryRegionType.ProgramPackedX]  = zmOffset;
            this.m_Offsets[DSPMemoryRegionType.DataUnifiedX] = dmOffset;
        }

		/// <summary>
        /// Create a DSP Algorithm definition
        /// </summary>
        /// <param name="id">Algorithm ID</param>
        /// <param name="vendorID">Vendor algorithm ID</param>
        /// <param name="revision">Algorithm version number</param>
        /// <param name="targetCore">Target DSP core this algorithm was written for</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public DSPAlgorithmDef(uint id, uint? vendorID, uint revision, DSPCoreType targetCore)
        {
            // Every offset keeps the value Initialise seeds, and no sizes are recorded, so GetSize
            // returns null for every region.
            Initialise(id, vendorID, revision, targetCore);
        }

        /// <summary>
        /// Create a DSP Algorithm definition
        /// </summary>
        /// <param name="id">Algorithm ID</param>
        /// <param name="revision">Algorithm version number</param>
        /// <param name="targetCore">Target DSP core this algorithm was written for</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public DSPAlgorithmDef(uint id, uint revision, DSPCoreType targetCore)
        {
            // Same as the vendor-aware overload with a null vendor ID: default offsets and no
            // sizes.
            Initialise(id, null, revision, targetCore);
        }

        /// <summary>
        /// Create a default Origial core DSP Algorithm definition
        /// </summary>
        /// <param name="id">Algorithm ID</param>
        /// <param name="vendorID">Vendor algorithm ID</param>
        /// <param name="revision">Algorithm version number</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public DSPAlgorithmDef(uint id, uint? vendorID, uint revision)
        {
            // Core is fixed to Original; offsets stay at their seeded defaults.
            Initialise(id, vendorID, revision, DSPCoreType.Original);
        }

        /// <summary>
        /// Create a default Origial core DSP Algorithm definition
        /// </summary>
        /// <param name="id">Algorithm ID</param>
        /// <param name="revision">Algorithm version number</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public DSPAlgorithmDef(uint id, uint revision)
        {
            // Null vendor ID and Original core, with default offsets and no sizes.
            Initialise(id, null, revision, DSPCoreType.Original);
        }

        /// <summary>
        /// An empty definition, filled through the settable properties (firmware algorithm blocks)
        /// </summary>
        public DSPAlgorithmDef()
        {
            Initialise(UnknownAlgorithmID, null, 0, DSPCoreType.Original);
        }

        /// <summary>
        /// A copy of the given definition
        /// </summary>
        public DSPAlgorithmDef(DSPAlgorithmDef other)
        {
            Initialise(other.m_nAlgorithmID, other.m_uiVendorID, 0, other.m_TargetCore);
            m_Revision = other.m_Revision;
            m_Offsets = new Dictionary<DSPMemoryRegionType, uint>(other.m_Offsets);
            m_Sizes = new Dictionary<DSPMemoryRegionType, uint>(other.m_Sizes);
            m_sName = other.m_sName;
            m_sDescription = other.m_sDescription;
            m_dtoAlgorithmDef = other.m_dtoAlgorithmDef;
            GUID = other.GUID; Signal = other.Signal; Value = other.Value; Sample = other.Sample; Filter = other.Filter;
            FilterType = other.FilterType; XScript = other.XScript; Extra = other.Extra; DataBlockOffset = other.DataBlockOffset;
            Class = other.Class; CoeffBase = other.CoeffBase; CoeffMax = other.CoeffMax; CoeffSize = other.CoeffSize;
        }

        #endregion
        
        #region Public Properties
        /// <summary> Fields of a firmware algorithm information block </summary>
        public string GUID { get; set; }
        public string Signal { get; set; }
        public string Value { get; set; }
        public string Sample { get; set; }
        public string Filter { get; set; }
        public string FilterType { get; set; }
        public string XScript { get; set; }
        public string Extra { get; set; }
        public uint DataBlockOffset { get; set; }

        /// <summary> Memory class and coefficient block (base, limit, size) of the algorithm </summary>
        public string Class { get; set; }
        public uint CoeffBase { get; set; }
        public uint CoeffMax { get; set; }
        public uint CoeffSize { get; set; }

        
        /// <summary>
        /// The Algorithm ID
        /// </summary>
        public uint ID
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            { return m_nAlgorithmID; }
        }

        /// <summary>
        /// The vendor's Algorithm ID
        /// </summary>
        public uint? VendorID
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            { 
                // Null whenever the definition was built through an overload that takes no vendor
                // ID.
                return m_uiVendorID; 
            }
        }

        /// <summary>
        /// Revision number
        /// </summary>
        public WMVersion Revision
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            { return m_Revision; }
        }

        /// <summary>
        /// The DSP core this algorithm was compiled for
        /// </summary>
        public DSPCoreType TargetCore
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            { return m_TargetCore; }
        }

        /// <summary>
        /// Get the index offset of a memory region
        /// </summary>
        /// <param name="type">Region</param>
        /// <returns>Index offset in words</returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public uint? GetOffset(DSPMemoryRegionType type)
        {
            // Initialise seeds all eight region types, so these always have an entry and the
            // nullable result is never null here. A region type that was never seeded would make
            // the indexer throw KeyNotFoundException instead of returning null.
            return m_Offsets[type];
        }

        /// <summary>
        /// Get the size of a memory region
        /// </summary>
        /// <param name="type">Region</param>
        /// <returns>Size of region in words, or null if the size is not known</returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public uint? GetSize(DSPMemoryRegionType type)
        {
            uint size;
            // Example: built with packedXMSize 0x200 and packedYMSize null, GetSize(PackedX)
            // returns 0x200 and GetSize(PackedY) returns null, because TryGetValue finds no
            // PackedY entry.
            if (m_Sizes.TryGetValue(type, out size))
            {
                return size;
            }
            return null;
        }

        /// <summary>
        /// Human friendly name of the algorithm
        /// </summary>
        public string Name 
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            { return m_sName; }
        }
        
        /// <summary>
        /// Human friendly description of the algorithm
        /// </summary>
        public string Description
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                // The text comes from the database rather than from m_sName (a set text when there
                // is no DTO). The lookup finds the
                // structure named "Algorithm" in the DTO's database, takes the field named by that
                // structure's DescriptionFieldName, and returns that field's descriptor string.
                if (m_dtoAlgorithmDef == null)
                    return m_sDescription;
                DSPStructureDef dspAlgStruct = m_dtoAlgorithmDef.Database.StructureDefn("Algorithm");
                DSPFieldDef dspDescField = dspAlgStruct.FieldDefn(dspAlgStruct.DescriptionFieldName);
                return dspDescField.DescriptorString;
            }
            set { m_sDescription = value; }
        }

        /// <summary>
        /// Algorithm Information packet
        /// </summary>
        public DSPAlgorithmDTO AlgorithmDTO
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            { return m_dtoAlgorithmDef; }
        }

        /// <summary>
        /// Get the algorithm
        /// </summary>
        /// <returns>Specific algorithm</returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public SupportedAlgorithm GetSupportedAlgorithm()
        {
            // The algorithm's core type with its revision.
            return new SupportedAlgorithm { Type = m_TargetCore, WMRevision = WMRevision };
        }

        /// <summary>
        /// The WM Revision object that contains the revision and the variant of the algorithm
        /// </summary>
        public WMRevision WMRevision
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                // A new WMRevision is built on every call from the stored WMVersion.
                return new WMRevision(m_Revision.Major, m_Revision.Minor, m_Revision.PatchLevel);
            }
        }
        #endregion

        #region Privates

        /// <summary>
        /// Initialise the DSP Algorithm definition with default memory region offsets
        /// </summary>
        /// <param name="id">Algorithm ID</param>
        /// <param name="vendorID">Vendor algorithm ID</param>
        /// <param name="revision">Algorithm version number</param>
        /// <param name="targetCore">Target DSP core this algorithm was written for</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void Initialise(uint id, uint? vendorID, uint revision, DSPCoreType targetCore)
        {
            // The raw revision number is wrapped in a WMVersion; the WMRevision property copies it.
            m_nAlgorithmID = id;
            m_uiVendorID = vendorID;
            m_TargetCore = targetCore;
            m_Revision = new WMVersion((int)revision);
            
            // Each call builds a fresh table, so constructors always start from the same defaults
            // before overwriting their own regions.
            m_Offsets = new Dictionary<DSPMemoryRegionType,uint>();
            m_Offsets[DSPMemoryRegionType.ProgramPackedX]   = RegionNotPresentOffset;
            m_Offsets[DSPMemoryRegionType.ProgramX]         = RegionNotPresentOffset;
            m_Offsets[DSPMemoryRegionType.DataY]            = RegionNotPresentOffset;
            m_Offsets[DSPMemoryRegionType.DataUnifiedX]     = RegionNotPresentOffset;
            m_Offsets[DSPMemoryRegionType.PackedX]          = RegionNotPresentOffset;            // Hardcoded as 16 bit offset to specify region not present in algorithm
            // The two parameter regions start at offset 0 rather than at the not-present marker,
            // so they read as present at word 0 unless a constructor changes them.
            m_Offsets[DSPMemoryRegionType.ProgramParamY]    = 0;
            m_Offsets[DSPMemoryRegionType.PackedY]          = RegionNotPresentOffset;
            m_Offsets[DSPMemoryRegionType.DataParamX]       = 0;            

            // Sizes are only held for regions whose size is known
            m_Sizes = new Dictionary<DSPMemoryRegionType, uint>();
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
            // garbage collector that no finalizer needs to run for this object.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        /// <summary>
        /// Comparer for Algorithm Definitions loaded from the database
        /// </summary>
        public class Comparer : IEqualityComparer<DSPAlgorithmDef>
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            public virtual bool Equals(DSPAlgorithmDef x, DSPAlgorithmDef y)
            {
                return true;
            }

            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            public virtual int GetHashCode(DSPAlgorithmDef obj)
            {
                return 0;
            }
        }
    }
}
