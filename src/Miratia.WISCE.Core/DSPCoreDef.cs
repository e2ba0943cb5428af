using System;
using System.Collections.Generic;
using Miratia.WISCE.Common;
using Miratia.WISCE.DTOs;

namespace Miratia.WISCE.Core
{
    public partial class DSPCoreDef : IDisposable
    {
        /// <summary>
        /// This will always be the same.
        /// </summary>
        private DSPCoreType _coreType;

        /// <summary>
        /// This may vary.
        /// </summary>
        private WMVersion _revision;

        private string _prefix;

        /// <summary>
        /// This will always be the prefix with the element type concatenated.
        /// </summary>
        private string _xPath;

        private DSPCoreInfo _coreInfo;

        private List<DSPMemoryRegionDef> _memoryRegions;

        private ClockReqFormat _clockReqFormat;

        private ClockRateFormat _clockRateFormat;

        private WDMALengthFormat _wdmaLengthFormat;

        private ClockFrequencyFormat _clockFrequencyFormat;

        private ClockingScheme _clockingScheme;

        private bool _isValid;

        private bool _hasMemEnablePWDNAndEXTNFields;

        private DataRegion _coreRegion;

        private DataRegion _parentRegion;

        private string _name;

        private uint _startIndex;

        private uint _endIndex;

        private List<MPURegionBankDef> _mpuRegionBanks;

        private EnableFormat _enableFormat;

        /// <summary>
        /// Static table of known core types, each with its default revision and the memory region
        /// types it carries, in order. CoreInfo searches it linearly and takes the first entry
        /// whose type matches, so each core type should appear once; a type missing from here makes
        /// CoreInfo assert in debug builds and return null.
        /// </summary>
        private static List<DSPCoreInfo> DspCoreInfoTable = new List<DSPCoreInfo>
        {
            new DSPCoreInfo(DSPCoreType.ADSP, new WMVersion(1, 0, 0, 0),
                new DSPMemoryRegionType[]
                {
                    DSPMemoryRegionType.SYS_CONFIG,
                    DSPMemoryRegionType.PROGRAM,
                    DSPMemoryRegionType.DATA,
                    DSPMemoryRegionType.UMEM,
                }),
            new DSPCoreInfo(DSPCoreType.ADSP2, new WMVersion(1, 8, 0, 0),
                new DSPMemoryRegionType[]
                {
                    DSPMemoryRegionType.SYS_CONFIG,
                    DSPMemoryRegionType.PROGRAM,
                    DSPMemoryRegionType.DATA,
                    DSPMemoryRegionType.UMEM,
                }),
            new DSPCoreInfo(DSPCoreType.ADSP2I, new WMVersion(5, 0, 0, 0),
                new DSPMemoryRegionType[]
                {
                    DSPMemoryRegionType.SYS_CONFIG,
                    DSPMemoryRegionType.PROGRAM,
                    DSPMemoryRegionType.DATA,
                    DSPMemoryRegionType.UMEM,
                }),
            new DSPCoreInfo(DSPCoreType.ADSP2TM, new WMVersion(6, 0, 0, 0),
                new DSPMemoryRegionType[]
                {
                    DSPMemoryRegionType.SYS_CONFIG,
                    DSPMemoryRegionType.ZM,
                    DSPMemoryRegionType.YM,
                    DSPMemoryRegionType.XM,
                    DSPMemoryRegionType.PM,
                    DSPMemoryRegionType.PMDATA,
                    DSPMemoryRegionType.BM,
                }),
            new DSPCoreInfo(DSPCoreType.ADSPTM3, new WMVersion(7, 0, 0, 0),
                new DSPMemoryRegionType[]
                {
                    DSPMemoryRegionType.SYS_CONFIG,
                    DSPMemoryRegionType.ZM,
                    DSPMemoryRegionType.YM,
                    DSPMemoryRegionType.XM,
                    DSPMemoryRegionType.PM,
                    DSPMemoryRegionType.PMDATA,
                    DSPMemoryRegionType.BM,
                }),
            new DSPCoreInfo(DSPCoreType.ADSP21469, new WMVersion(8, 0, 0, 0),
                new DSPMemoryRegionType[]
                {
                    DSPMemoryRegionType.SYS_CONFIG,
                    DSPMemoryRegionType.PM,
                    DSPMemoryRegionType.DM,
                }),
            new DSPCoreInfo(DSPCoreType.ADSPTM5, new WMVersion(9, 0, 0, 0),
                new DSPMemoryRegionType[]
                {
                    DSPMemoryRegionType.SYS_CONFIG,
                    DSPMemoryRegionType.ZM,
                    DSPMemoryRegionType.YM,
                    DSPMemoryRegionType.XM,
                    DSPMemoryRegionType.PM,
                    DSPMemoryRegionType.PMDATA,
                    DSPMemoryRegionType.BM,
                }),
            new DSPCoreInfo(DSPCoreType.PGTTGJ_FFI, new WMVersion(10, 0, 0, 0),
                new DSPMemoryRegionType[]
                {
                    DSPMemoryRegionType.SYS_CONFIG,
                    DSPMemoryRegionType.PM,
                    DSPMemoryRegionType.DM,
                }),
            new DSPCoreInfo(DSPCoreType.MTRADSP, new WMVersion(11, 0, 0, 0),
                new DSPMemoryRegionType[]
                {
                    DSPMemoryRegionType.SYS_CONFIG,
                    DSPMemoryRegionType.PM,
                    DSPMemoryRegionType.DM,
                }),
            new DSPCoreInfo(DSPCoreType.PGTTDCT_ALU, new WMVersion(3, 0, 0, 0),
                new DSPMemoryRegionType[]
                {
                    DSPMemoryRegionType.SYS_CONFIG,
                    DSPMemoryRegionType.ZM,
                    DSPMemoryRegionType.YM,
                    DSPMemoryRegionType.XM,
                    DSPMemoryRegionType.PM,
                    DSPMemoryRegionType.EM,
                }),
            new DSPCoreInfo(DSPCoreType.PGTTGJ_FFTE, new WMVersion(12, 0, 0, 0),
                new DSPMemoryRegionType[]
                {
                    DSPMemoryRegionType.SYS_CONFIG,
                    DSPMemoryRegionType.ZM,
                    DSPMemoryRegionType.YM,
                    DSPMemoryRegionType.XM,
                    DSPMemoryRegionType.PM,
                    DSPMemoryRegionType.EM,
                }),
            new DSPCoreInfo(DSPCoreType.ACSELADSP, new WMVersion(0, 2, 0, 0),
                new DSPMemoryRegionType[]
                {
                    DSPMemoryRegionType.SYS_CONFIG,
                    DSPMemoryRegionType.PM,
                    DSPMemoryRegionType.DM,
                }),
            new DSPCoreInfo(DSPCoreType.PGTTCIC_ASRC, new WMVersion(0, 0, 1, 0),
                new DSPMemoryRegionType[]
                {
                    DSPMemoryRegionType.SYS_CONFIG,
                    DSPMemoryRegionType.PM,
                    DSPMemoryRegionType.DM,
                }),
            new DSPCoreInfo(DSPCoreType.NGEQADSP, new WMVersion(2, 0, 0, 0),
                new DSPMemoryRegionType[]
                {
                    DSPMemoryRegionType.SYS_CONFIG,
                    DSPMemoryRegionType.PM,
                    DSPMemoryRegionType.DM,
                }),
            new DSPCoreInfo(DSPCoreType.FAADFFDSP, new WMVersion(2, 2, 0, 0),
                new DSPMemoryRegionType[]
                {
                    DSPMemoryRegionType.SYS_CONFIG,
                    DSPMemoryRegionType.PM,
                    DSPMemoryRegionType.DM,
                }),
        };

        /// <summary>
        /// Maps a prefix string to its core type. Keys are matched by the default ordinal,
        /// case-sensitive string comparison, and a duplicate key would throw while the static
        /// initializer runs, so the type would fail to load.
        /// </summary>
        private static Dictionary<string, DSPCoreType> PrefixMap = new Dictionary<string, DSPCoreType>
        {
            { "A2PP", DSPCoreType.ADSP },
            { "A2P2", DSPCoreType.ADSP2 },
            { "A2P2I", DSPCoreType.ADSP2I },
            { "A2P2TM", DSPCoreType.ADSP2TM },
            { "A2PTM3", DSPCoreType.ADSPTM3 },
            // No 4, doesn't exist
            { "A21469", DSPCoreType.ADSP21469 },
            { "A2PTM5", DSPCoreType.ADSPTM5 },
            { "PPGTTFI", DSPCoreType.PGTTGJ_FFI },
            { "VTA", DSPCoreType.MTRADSP },
            { "PPGTTDA", DSPCoreType.PGTTDCT_ALU },
            { "PPGTTFE", DSPCoreType.PGTTGJ_FFTE },
            { "CA", DSPCoreType.ACSELADSP },
            { "PPGTTCA", DSPCoreType.PGTTCIC_ASRC },
            { "NEQA", DSPCoreType.NGEQADSP },
            { "AAFDFA", DSPCoreType.FAADFFDSP },
        };


        /// <summary>
        /// Builds nothing from the element: every field keeps its default, so the core type is the
        /// enum's zero value and the revision, prefix and regions are null.
        /// </summary>
        public DSPCoreDef(DataRegion parent, DataElement element)
        {

        }

        /// <summary>
        /// Order matters here: the prefix and core type are set before the DTO is parsed, and the
        /// xPath is derived from the prefix only after parsing, so anything ParsePrototypeDTO
        /// changes about the prefix is reflected in it. The memory regions are built last.
        /// </summary>
        public DSPCoreDef(DataRegion parent, DSPCoreDTO dspCoreDTO)
        {
            // The revision is always built from the same fixed string and never from the DTO.
            _revision = new WMVersion("DSP_REVISION");
            _parentRegion = parent;
            _prefix = dspCoreDTO.Prefix;

            _coreType = dspCoreDTO.CoreType;
            ParsePrototypeDTO(dspCoreDTO);
            _xPath = GetxPathFromPrefix();
            BuildMemoryRegions(dspCoreDTO);
        }

        /// <summary>
        /// Leaves every field at its default; the caller must set Prefix and CoreRegion before
        /// relying on them.
        /// </summary>
        public DSPCoreDef()
        {
        }

        /// <summary>
        /// Name of the DSP core.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Size of each memory region of the core, by region type.
        /// </summary>
        public Dictionary<DSPMemoryRegionType, uint> MemSizes
        {
            get
            {
                Dictionary<DSPMemoryRegionType, uint> sizes = new Dictionary<DSPMemoryRegionType, uint>();
                if (_memoryRegions != null)
                    foreach (DSPMemoryRegionDef region in _memoryRegions)
                        sizes[region.Type] = region.Size;
                return sizes;
            }
        }

        /// <summary>
        /// Bit width of the control registers (those of the parent region).
        /// </summary>
        public uint ControlBitWidth
        {
            get { return _parentRegion == null ? 32u : (uint)_parentRegion.BitWidth; }
        }

        /// <summary>
        /// Type for the DSP core.
        /// </summary>
        public DSPCoreType DSPType
        {
            get { return _coreType; }
        }

        /// <summary>
        /// Type for the DSP core.
        /// </summary>
        public DSPCoreType CoreType
        {
            get { return _coreType; }
        }

        /// <summary>
        /// Revision for the DSP core.
        /// </summary>
        public WMVersion Revision
        {
            get { return _revision; }
        }

        /// <summary>
        /// Return the prefix for the DSP core.
        /// </summary>
        public String Prefix
        {
            get { return _prefix; }
            set { _prefix = value; }
        }

        /// <summary>
        /// Looked up from the static table on every read and never cached, so a change to the core
        /// type shows up on the next read.
        /// </summary>
        public DSPCoreInfo CoreInfo
        {
            get
            {
                foreach (DSPCoreInfo ci in DspCoreInfoTable)
                {
                    if (ci.coreType == _coreType)
                    {
                        return ci;
                    }
                }
                // If this fails you forgot to update the core info, but compiled your code anyway.
                System.Diagnostics.Debug.Assert(false);
                return null;
            }
        }

        /// <summary>
        /// Number of memory regions in this core.
        /// </summary>
        public int RegionCount
        {
            // Always 0, whatever the table lists for this core type; use CoreInfo.GetRegionCount()
            // for the table's count.
            get { return 0; }
        }

        /// <summary>
        /// Is this core definition valid?
        /// </summary>
        public bool IsValid
        {
            // Always true; the _isValid field is never read.
            get { return true; }
        }

        /// <summary>
        /// Data Region representing the core.
        /// </summary>
        public DataRegion CoreRegion
        {
            get { return _coreRegion; }
            set { _coreRegion = value;}
        }

        /// <summary>
        /// The parent section of the core.
        /// </summary>
        public DataRegion ParentRegion
        {
            get { return _parentRegion; }
        }

        /// <summary>
        /// The memory region definitions owned by the DSP core.
        /// </summary>
        public List<DSPMemoryRegionDef> MemoryRegions
        {
            // Returns the stored list itself rather than a copy, so a caller that changes it
            // changes this core's regions.
            get { return _memoryRegions; }
        }

        /// <summary>
        /// Retrieve a specific memory region of the DSP core.
        /// </summary>
        /// <param name="type">The type of memory region to retrieve.</param>
        /// <returns>A DSPMemoryRegionDef object or null.</returns>
        public DSPMemoryRegionDef GetMemoryRegion(DSPMemoryRegionType type)
        {
            return _memoryRegions == null ? null : _memoryRegions.Find(r => r.Type == type);
        }

        /// <summary>
        /// Takes the core's name from the DTO.
        /// </summary>
        private void ParsePrototypeDTO(DSPCoreDTO dspCoreDTO)
        {
            _name = dspCoreDTO.Name;
        }

        /// <summary>
        /// The prefix with the element type concatenated.
        /// </summary>
        private string GetxPathFromPrefix()
        {
            return _prefix + _coreType.ToString();
        }

        /// <summary>
        /// One memory region definition, in the parent region, for each region type of the core.
        /// </summary>
        private void BuildMemoryRegions(DSPCoreDTO dspCoreDTO)
        {
            _memoryRegions = new List<DSPMemoryRegionDef>();
            DSPCoreInfo info = CoreInfo;
            if (info != null)
                foreach (DSPMemoryRegionType type in info.memoryRegions)
                    _memoryRegions.Add(new DSPMemoryRegionDef(_parentRegion, this, type));
        }

        #region Common DSP core nodes

        /// <summary>
        /// Returns the relative xPath of the named field for the DSP core.
        /// </summary>
        /// <param name="suffix">The suffix for the field that we want to get.</param>
        /// <returns>The relative xPath of the DSP core field.</returns>
        public String GetFieldName(String suffix)
        {
            return _prefix + "_" + suffix;
        }

        /// <summary>
        /// The enable suffix of the core's field names: EN or ENA.
        /// </summary>
        private String EnableSuffix
        {
            get { return _enableFormat == EnableFormat.EnFormat ? "EN" : "ENA"; }
        }

        /// <summary>
        /// Returns the DSPn_EN field name for the DSP core.
        /// </summary>
        /// <returns>he xPath to the DSP core ENA field name</returns>
        public String GetDSPnEnableFieldName()
        {
            return GetFieldName(EnableSuffix);
        }

        /// <summary>
        /// Returns the DSPn_SYS_EN field name for the DSP core.
        /// </summary>
        public String GetDSPnSysEnableFieldName()
        {
            return null;
        }

        /// <summary>
        /// Returns the DSPn_MEM_EN field name for the DSP core.
        /// </summary>
        public String GetDSPnMemEnableFieldName()
        {
            return GetFieldName("MEM_" + EnableSuffix);
        }


        /// <summary>
        /// Returns the DSPn_CLK_AVAILABLE field name for the DSP core.
        /// </summary>
        public String GetDSPnClockAvailableFieldName()
        {
            return null;
        }

        /// <summary>
        /// Returns the DSPn_CLK_REQUEST field name for the DSP core.
        /// </summary>
        public String GetDSPnClockRequestFieldName()
        {
            return null;
        }

        /// <summary>
        /// Returns the DSPn_CLK_RATE field name for the DSP core.
        /// </summary>
        public String GetDSPnClockRateFieldName()
        {
            return null;
        }

        /// <summary>
        /// Returns the DSP[n]_CLK_FREQ_STS field name for the DSP core.
        /// </summary>
        public String GetDSPnClkFreqStsFieldName()
        {
            return null;
        }

        /// <summary>
        /// Returns the DSPn_CLK_EN field name for the DSP core.
        /// </summary>
        public String GetClockEnableFieldName()
        {
            return null;
        }

        /// <summary>
        /// Returns the DSP[n]_SYS_CLK_EN field name for the DSP core.
        /// </summary>
        public String GetSysClockEnableFieldName()
        {
            return null;
        }

        /// <summary>
        /// Returns the DSPn_DBG_CLK_EN field name for the DSP core.
        /// </summary>
        public String GetDSPnDebugClockEnableFieldName()
        {
            return GetFieldName("DBG_CLK_" + EnableSuffix);
        }

        /// <summary>
        /// Returns the DSPn_WDMA_LENGTH field name for the DSP core.
        /// </summary>
        public String GetDSPnWDMALengthFieldName()
        {
            return null;
        }

        /// <summary>
        /// Returns the DSPn_WDMA_ENA field name for the DSP core.
        /// </summary>
        public String GetDSPnWDMAEnableFieldName()
        {
            return GetFieldName("WDMA_ENA");
        }

        /// <summary>
        /// Returns the DSPn_RDMA_ENA field name for the DSP core.
        /// </summary>
        public String GetDSPnRDMAEnableFieldName()
        {
            return GetFieldName("RDMA_ENA");
        }

        /// <summary>
        /// Returns the DSPn_CORE_SOFT_RST field name for the DSP core.
        /// </summary>
        public String GetDSPnCoreSoftResetFieldName()
        {
            return GetFieldName("CORE_SOFT_RST");
        }

        /// <summary>
        /// Check to see if the DSP core will have PWDN and EXTN fields for some reason.
        /// </summary>
        /// <returns>True if PWDN and EXTN for any memory are non-optional.</returns>
        public bool HasMemEnablePWDNAndEXTNFields()
        {
            // Always true, whatever the memory regions are.
            return true;
        }

        /// <summary>
        /// Returns the DSPn_SYSm_MEM_EN_PWDN fields. 
        /// 
        /// First one is the DM-type memory's PWDN for the core.
        /// If there is a PM-type memory for the core, the second is that's.
        /// </summary>
        /// <param name="type">The memory type to retrieve the memory enable powerdown for.</param>
        /// <returns>The DSPn_SYSm_MEM_EN_PWDN field names</returns>
        public String[] GetDSPnMemEnablePWDNFieldNames(DSPMemoryRegionType type)
        {
            return null;
        }

        /// <summary>
        /// Returns the DSPn_SYSm_MEM_EN_EXTN field name patterns. 
        /// 
        /// First one is the DM-type memory's EXTN for the core.
        /// If there is a PM-type memory for the core, the second is that's.
        /// </summary>
        /// <param name="type">The memory type to retrieve the memory enable extension pattern for.</param>
        /// <returns>The DSPn_SYSm_MEM_EN_EXTN field name patterns</returns>
        public String[] GetDSPnMemEnableEXTNFieldNamePatterns(DSPMemoryRegionType type)
        {
            return null;
        }

        /// <summary>
        /// Retrieve GENERAL_DD_IN_x_DSPn_CLK_FREQ.
        /// </summary>
        /// <returns>GENERAL_DD_IN_x_DSPn_CLK_FREQ (may be null).</returns>
        public String GetDSPnClockFrequencyFieldName()
        {
            return null;
        }

        /// <summary>
        /// Retrieve GENERAL_CLOCK_FREQ.
        /// </summary>
        /// <returns>GENERAL_CLOCK_FREQ_x (may be null).</returns>
        public String GetClockFrequencyFieldName()
        {
            return null;
        }

        /// <summary>
        /// Retrieve DSP_CLOCK_SOURCE_SHARE.
        /// </summary>
        /// <returns>DSP_CLOCK_SOURCE_SHARE (may be null).</returns>
        public String GetClockSourceFieldName()
        {
            return null;
        }
        #endregion

        #region Common indexes

        /// <summary>
        /// The first known index.
        /// </summary>
        public uint StartIndex
        {
            get { return 0; }
        }

        /// <summary>
        /// The last index can change...
        /// </summary>
        public uint EndIndex
        {
            get { return 0; }
        }

        /// <summary>
        /// Retrieve the clocking scheme.
        /// </summary>
        public ClockingScheme GetClockingScheme
        {
            // Always UNKNOWN; the _clockingScheme field is never read.
            get { return ClockingScheme.UNKNOWN; }
        }
        #endregion

        /// <summary>
        /// Return the MPU region banks collection.
        /// </summary>
        public List<MPURegionBankDef> MPURegionBanksDef
        {
            // Always null, not the _mpuRegionBanks list.
            get { return null; }
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Standard dispose pattern; finalization is suppressed even though no finalizer is
        /// declared.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// One row of the static core table. The region list copies the array passed in, so the
        /// caller's array can change afterwards without affecting this row.
        /// </summary>
        public class DSPCoreInfo
        {
            public DSPCoreType coreType;
            public WMVersion defaultRevision;
            public List<DSPMemoryRegionType> memoryRegions;

            /// <summary>
            /// A null region array throws, because the List constructor rejects a null collection.
            /// </summary>
            public DSPCoreInfo(DSPCoreType nCoreType, WMVersion nDefaultRevision, DSPMemoryRegionType[] nMemoryRegions)
            {
                coreType = nCoreType;
                defaultRevision = nDefaultRevision;
                memoryRegions = new List<DSPMemoryRegionType>(nMemoryRegions);
            }

            /// <summary>
            /// For example, an entry that lists SYS_CONFIG, PM and DM returns 3.
            /// </summary>
            public int GetRegionCount()
            {
                return memoryRegions.Count;
            }
        }

        private enum ClockFrequencyFormat
        {
            GlobalFrequency = 0,
            PerCoreFrequency = 1,
        }

        private enum ClockRateFormat
        {
            CLK_SEL_STS = 0,
            CLK_RATE = 1,
        }

        private enum ClockReqFormat
        {
            CLK_SEL = 0,
            CLK_REQ = 1,
        }

        public enum ClockingScheme
        {
            UNKNOWN = 0,
            SYSTEM = 1,
            TRANSITIONAL = 2,
            CORE = 3,
        }

        private enum EnableFormat
        {
            EnaFormat = 0,
            EnFormat = 1,
        }

        private enum WDMALengthFormat
        {
            SEPARATE = 0,
            MERGED = 1,
        }
    }
}
