using System;
using System.Linq;
using System.ComponentModel;
using Miratia.WISCE.Common;

namespace Miratia.WISCE.Core
{
	// A hardware module can be determined to be paged if it has the following criteria:
	// 1.	A defined page entry register
	// 2.	The start address + size cannot all be stored in one device register

	[LicenseProvider(typeof(Miratia.WISCE.Core.Licence))]
	/// <summary>
	/// Class to hold information about a DSP memory region
	/// </summary>
	public class DSPMemoryRegionDef : IDisposable
    {
		/// <summary>
		/// A region is treated as paged exactly when a page base element has been set.
		/// </summary>
		private DSPMemoryRegionType m_regionType;
		private DSPCoreDef m_core = null;

        private uint m_startIndex = 0;
        private uint m_endIndex = 0;

		private DataRegion m_region = null;
		private DataRegion m_subRegion = null;
		private DataElement m_pageBase = null;
		private bool m_valid = true;

		/// <summary>
		/// Short constructor
		/// </summary>
		/// <param name="region">The corresponding register region</param>
		public DSPMemoryRegionDef(DataRegion region, DSPCoreDef core, DSPMemoryRegionType regionType)
        {
			m_core  = core;
			m_region = region;
			m_regionType = regionType;

			// Runs after all fields are assigned so that any validity or paging state it derives
			// sees the final values.
			this.UpdateValidPaged();
		}

		public DSPMemoryRegionDef()
		{
		}

		/// <summary>
		/// Finds the region's memory: the registers of the register region named
		/// prefix_memory_..., from the first (StartIndex) to the last (EndIndex).
		/// </summary>
		private void UpdateValidPaged()
		{
			if ((m_region == null) || (m_core == null))
				return;
			m_valid = false;
			string prefix = Prefix + "_";
			foreach (DataElement register in m_region.Registers)
			{
				if ((register.Name == null) || !register.Name.StartsWith(prefix))
					continue;
				if (!m_valid || (register.Address < m_startIndex))
					m_startIndex = register.Address;
				if (!m_valid || (register.Address > m_endIndex))
					m_endIndex = register.Address;
				m_valid = true;
			}
		}

		/// <summary>
		/// Get the type of a given DSP memory region
		/// </summary>
		public DSPMemoryRegionType Type
		{
			get { return m_regionType;}
			set { m_regionType = value; }
		}

		/// <summary>
		/// Get the valid state of a memory region defintion
		/// </summary>
		public bool IsValid
		{
			get { return m_valid; } 
		}

		/// <summary>
		/// Get whether the device memory region is paged or not, 
		/// (i.e. whether there is a page base register defined in the region)
		/// </summary>
		public bool IsPaged
		{
			// Only the presence of a page base register decides paging; StartIndex and EndIndex
			// play no part here.
			get { return m_pageBase != null; } 
		}

        /// <summary>
        /// Get/set the DSP algorithm start index
        /// </summary>
        public uint StartIndex
        {
            get
            {
                return m_startIndex;
            }
            set
            {
                m_startIndex = value;
            }
        }

        /// <summary>
        /// Get/set the DSP algorithm end index
        /// </summary>
        public uint EndIndex
        {
            get
            {
                return m_endIndex;
            }
            set
            {
                m_endIndex = value;
            }
        }

        /// <summary>
        /// Get the size (in bytes) that this memory region will occupy	
        /// </summary>
        public uint Size
        {
            get
            {
                return RegisterCount * BitWidth / 8;
            }
        }

		/// <summary>
		/// Get the register page size for this memory region
		/// </summary>
		public uint PageSize
		{
			get 
			{
				return 0;
			}
		}

		/// <summary>
		/// Get the number of registers that the DSP memory region definition occupies
		/// </summary>
		public uint RegisterCount
		{
			get
			{
				return m_valid && (m_region != null) ? m_endIndex - m_startIndex + 1 : 0;
			}
		}

		/// <summary>
		/// Get the DSP register prefix for this region
		/// </summary>
		public string Prefix
		{
			get 
			{
				return m_core == null ? null : JoinFieldName(m_core.Prefix, GetRegionName());
			}
		}

		/// <summary>
		/// Get the page base register of this region (if it exists)
		/// </summary>
		public DataElement PageBaseReg
		{
			get { return m_pageBase; }
			// The validity and paging state is refreshed every time the page base is assigned.
			set { m_pageBase = value; this.UpdateValidPaged(); }
		}

		/// <summary>
		/// Get/set the corresponding register region
		/// </summary>
		public DataRegion Region
		{
			get { return m_region; }
			set { m_region = value; }
		}

		/// <summary>
		/// Get/set the corrsponding core definition
		/// </summary>
		public DSPCoreDef Core
		{
			get { return m_core; }
			set { m_core = value; }
		}

		/// <summary>
		/// Get the number of bits required in the DSP for a given property type
		/// </summary>
		/// <param name="type">The type to check</param>
		/// <returns>The bit count</returns>
		public static uint FieldBitCount(DSPMemoryRegionType type)
		{
			// Every region type currently maps to 32 bits.
			switch(type)
			{
				default:
					return 32;
			}
		}

		/// <summary>
		/// Get the number of bits required in the DSP for a given property type for this memory region
		/// </summary>
		/// <returns>The bit count</returns>
		public uint FieldBitCount()
		{
			// If there is a page register, width will be 32 bits
			if(m_pageBase != null)
				return 32;
			else // Otherwise it will be at least a byte
			{
				uint requiredBits = 0;

				return Math.Max(requiredBits, 8);
			}
		}

		/// <summary>
		/// Get the bit width of the memory region
		/// </summary>
		public uint BitWidth
		{
			get
			{
				return m_region == null ? 0 : (uint)m_region.BitWidth;
			}
		}

		/// <summary>
		/// Get the number of device registers required for a given property type
		/// </summary>
		/// <param name="regionType">The type to check</param>
		/// <param name="bitWidth">The device bit width</param>
		/// <returns>The variable count</returns>
		public static uint DeviceRegisterCount(DSPMemoryRegionType regionType, uint bitWidth, uint dspFieldCount)
		{
			return 0;
		}

		/// <summary>
		/// Get the number of device registers required for a given property type for this memory region
		/// </summary>
		/// <param name="bitWidth">The device bit width</param>
		/// <returns>The variable count</returns>
		public uint DeviceRegisterCount(uint bitWidth, uint dspFieldCount)
		{
			return DeviceRegisterCount(Type,bitWidth, dspFieldCount);
		}

		/// <summary>
		/// Get the number of device registers required for a given property type for this memory region
		/// </summary>
		/// <returns>The variable count</returns>
		public uint DeviceRegisterCount(uint dspFieldCount)
		{
			// Uses the core's control bit width, so Core must be set before this is called or a
			// NullReferenceException results.
			return DeviceRegisterCount(Type,m_core.ControlBitWidth, dspFieldCount);
		}

		/// <summary>
		/// Get the number of DSP field registers required for a given property type
		/// </summary>
		/// <param name="regionType">The type to check</param>
		/// <param name="bitWidth">The device bit width</param>
		/// <returns>The variable count</returns>
		public static uint DSPFieldCount(DSPMemoryRegionType regionType, uint bitWidth, uint registerCount)
		{
			return 0;

		}

		/// <summary>
		/// Get the number of DSP field registers required for a given property type for this memory region
		/// </summary>
		/// <param name="bitWidth">The device bit width</param>
		/// <returns>The variable count</returns>
		public uint DSPFieldCount(uint bitWidth, uint registerCount)
		{
			return DSPFieldCount(Type, bitWidth, registerCount);
		}

		/// <summary>
		/// Get the number of DSP field registers required for a given property type for this memory region
		/// </summary>
		/// <returns>The variable count</returns>
		public uint DSPFieldCount(uint registerCount)
		{
			// Like the other overload, this needs Core to be non-null.
			return DSPFieldCount(Type, m_core.ControlBitWidth, registerCount);
		}

		/// <summary>
		/// Get the actual register address in an unpaged data block for use with unpaged memory
		/// </summary>
		/// <param name="regionAddress">The read address</param>
		/// <param name="pageBase">The out page value</param>
		/// <param name="registerAddress">The out adress value</param>
		public void GetPagedRegisterAddresses(uint regionAddress, ref uint pageBase, ref uint registerAddress)
		{
		}

		/// <summary>
		/// Get a device address from a binary region offset
		/// </summary>
		/// <param name="offset">The offset to find an address for</param>
		/// <returns>The device address</returns>
		public uint GetRegionRegister(uint offset)
		{
			return m_startIndex + offset / Math.Max(1, BitWidth / 8);
		}

		/// <summary>
		/// Get the start field name in the current DSP core
		/// </summary>
		/// <returns>The field name</returns>
		public string GetStartFieldName()
		{
			return DataBlockValueName.OFFSET_START;
		}

	
		/// <summary>
		/// Get the end field name in the current DSP core
		/// </summary>
		/// <returns>The field name</returns>
		public string GetEndFieldName()
		{
			return DataBlockValueName.OFFSET_END;
		}

		/// <summary>
		/// Get the name of the entry in the firmware
		/// extension header that contains the extended offset
		/// used only if the limits are greater than 32b
		/// </summary>
		/// <returns>The field name</returns>
		public string GetExtEndFieldName()
		{
			string s = GetEndFieldName();
			
			// For example, an end field name "X" produces "XEx".
			s += "Ex";

			return s;
		}

		/// <summary>
		/// Get the size field name in the current DSP core
		/// </summary>
		/// <returns>The field name</returns>
		public string GetSizeFieldName()
		{
			return DataBlockValueName.SIZE;
		}

		/// <summary>
		/// Get the page base field name in the current DSP core
		/// </summary>
		/// <returns>The field name</returns>
		public string GetPageBaseFieldName()
		{
			// Unpaged regions have no page base field name and return null.
			if(IsPaged)
				return DataBlockValueName.PAGE_BASE;
			return null;
		}

		/// <summary>
		/// Get a value name 
		/// </summary>
		/// <param name="suffix">The spec string to get the name for</param>
		/// <returns>The field name</returns>
		public string GetFieldName(string suffix)
		{
			return null;
		}

		/// <summary>
		/// Get the name of the header core id field
		/// </summary>
		/// <param name="prefix">The register prefix</param>
		/// <returns>The field name</returns>
		public static string GetDataHeaderCoreIDFieldName(string prefix)
		{
			// JoinFieldName returns an empty string when the prefix is null or empty, so every
			// header name built here is empty in that case.
			return JoinFieldName(prefix, DataBlockValueName.DATAHEADER_COREID);
		}

		/// <summary>
		// Get the name of the header vendor id field
		/// </summary>
		/// <param name="prefix">The register prefix</param>
		/// <returns>The field name</returns>
		public static string GetDataHeaderVendorIDFieldName(string prefix)
		{
			return JoinFieldName(prefix, DataBlockValueName.DATAHEADER_VENDORID);
		}

		/// <summary>
		/// Get the name of the header core revision field
		/// </summary>
		/// <param name="prefix">The register prefix</param>
		/// <returns>The field name</returns>
		public static string GetDataHeaderCoreRevisionFieldName(string prefix)
		{
			return JoinFieldName(prefix, DataBlockValueName.DATAHEADER_COREREVISION);
		}

		/// <summary>
		/// Get the name of the API revision
		/// </summary>
		/// <param name="prefix">The register prefix</param>
		/// <returns>The field name</returns>
		public static string GetDataHeaderApiRevisionFieldName(string prefix)
		{
			return JoinFieldName(prefix, DataBlockValueName.DATAHEADER_APIREVISION);
		}

		/// <summary>
		/// Get the name of the firmware ID field
		/// </summary>
		/// <param name="prefix">The register prefix</param>
		/// <returns>The field name</returns>
		public static string GetDataHeaderFirmwareIDFieldName(string prefix)
		{
			return JoinFieldName(prefix, DataBlockValueName.DATAHEADER_FIRMWAREID);
		}

		/// <summary>
		/// Get the name of the firmware revision field
		/// </summary>
		/// <param name="prefix">The register prefix</param>
		/// <returns>The field name</returns>
		public static string GetDataHeaderFirmwareRevisionFieldName(string prefix)
		{
			return JoinFieldName(prefix, DataBlockValueName.DATAHEADER_FIRMWAREVERSION);
		}

		/// <summary>
		/// Get the name of the header firmware base field
		/// </summary>
		/// <param name="prefix">The register prefix</param>
		/// <returns>The field name</returns>
		public static string GetDataHeaderFirmwareBaseFieldName(string prefix, DSPMemoryRegionType baseType)
		{
			// The type name is first joined to the base prefix and the base suffix is appended,
			// and the register prefix then goes in front of the result, giving
			// prefix_basePrefix_Type followed by the suffix.
			return JoinFieldName(prefix, JoinFieldName(DataBlockValueName.DATAHEADER_FIRMWAREBASEPREFIX, baseType.ToString())+DataBlockValueName.DATAHEADER_FIRMWAREBASESUFFIX);
		}

		/// <summary>
		/// Get the name of the header firmware size field
		/// </summary>
		/// <param name="prefix">The register prefix</param>
		/// <returns>The field name</returns>
		public static string GetDataHeaderFirmwareSizeFieldName(string prefix, DSPMemoryRegionType baseType)
		{
			return JoinFieldName(prefix, JoinFieldName(DataBlockValueName.DATAHEADER_FIRMWARESIZEPREFIX, baseType.ToString())+DataBlockValueName.DATAHEADER_FIRMWARESIZESUFFIX);
		}

		/// <summary>
		/// Get the name of the header algorithm count field
		/// </summary>
		/// <param name="prefix">The register prefix</param>
		/// <returns>The field name</returns>
		public static string GetDataHeaderAlgorithmCountFieldName(string prefix)
		{
			return JoinFieldName(prefix, DataBlockValueName.DATAHEADER_ALGORITHMCOUNT);
		}

		/// <summary>
		/// Get the name of the header algorithm list ID field
		/// </summary>
		/// <param name="prefix">The register prefix</param>
		/// <returns>The field name</returns>
		public static string GetAlgorithmHeaderIDFieldName(string prefix, int index)
		{
			// The algorithm index comes before the algorithm suffix and the ID name, and the
			// register prefix goes in front of that, with an underscore in between.
			return JoinFieldName(prefix, index.ToString()+DataBlockValueName.DATAHEADER_ALGORITHM_SUFFIX+DataBlockValueName.DATAHEADER_ALGORITHM_ID);
		}

		/// <summary>
		/// Get the name of the header algorithm list revision field
		/// </summary>
		/// <param name="prefix">The register prefix</param>
		/// <returns>The field name</returns>
		public static string GetAlgorithmHeaderRevisionFieldName(string prefix, int index)
		{
			return JoinFieldName(prefix, index.ToString()+DataBlockValueName.DATAHEADER_ALGORITHM_SUFFIX+DataBlockValueName.DATAHEADER_ALGORITHM_REVISION);
		}

		/// <summary>
		/// Get the name of the header algorithm list base field
		/// </summary>
		/// <param name="prefix">The register prefix</param>
		/// <returns>The field name</returns>
		public static string GetAlgorithmHeaderBaseFieldName(string prefix, int index, DSPMemoryRegionType baseType)
		{
			// Builds Type_index followed by the suffix, then puts the register prefix in front, so
			// type YM, index 2 and prefix P give "P_YM_2" followed by the suffix.
			return JoinFieldName(prefix, IndexedFieldName(baseType.ToString(), index, DataBlockValueName.DATAHEADER_ALGORITHM_TYPEBASESUFFIX));
		}

		/// <summary>
		/// Get the name of the header algorithm list base field
		/// </summary>
		/// <param name="prefix">The register prefix</param>
		/// <returns>The field name</returns>
		public static string GetAlgorithmHeaderSizeFieldName(string prefix, int index, DSPMemoryRegionType baseType)
		{
			return JoinFieldName(prefix, IndexedFieldName(baseType.ToString(), index, DataBlockValueName.DATAHEADER_ALGORITHM_TYPESIZESUFFIX));
		}

		/// <summary>
		/// Get the name of a field using an indexed prefix string
		/// </summary>
		/// <param name="prefix">The register prefix</param>
		/// <returns>The field name</returns>
		public static string GetAlgorithmHeaderIndexedName(string prefix, int index)
		{
			return JoinFieldName(prefix, index.ToString()+DataBlockValueName.DATAHEADER_ALGORITHM_SUFFIX);
		}

		/// <summary>
		/// Get the name of the header algorithm list terminator field
		/// </summary>
		/// <param name="prefix">The register prefix</param>
		/// <returns>The field name</returns>
		public static string GetAlgorithmListTerminatorFieldName(string prefix)
		{
			return JoinFieldName(prefix, DataBlockValueName.DATAHEADER_ALGORITHM_TERMINATOR);
		}

		/// <summary>
		/// Get the firmware region name for a given region type
		/// </summary>
		/// <param name="type">The region type to check</param>
		/// <returns>The name of the region</returns>
		private static string GetRegionName(DSPMemoryRegionType type, DSPCoreType coreType)
		{
			switch(type)
			{
				case DSPMemoryRegionType.SYS_CONFIG: return "SYS_CONFIG";
				case DSPMemoryRegionType.PROGRAM: return "PROGRAM";
				case DSPMemoryRegionType.DATA: return "DATA";
				case DSPMemoryRegionType.UMEM: return "UMEM";
				case DSPMemoryRegionType.PMDATA: return "PMDATA";
				case DSPMemoryRegionType.BM: return "BM";
				case DSPMemoryRegionType.EM: return "EM";
				case DSPMemoryRegionType.PM: return "PM";
				case DSPMemoryRegionType.DM: return "DM";
				case DSPMemoryRegionType.ZM: return "ZM";
				case DSPMemoryRegionType.XM: return "XM";
				case DSPMemoryRegionType.YM: return "YM";
				default:
					return "UNKNOWN COEFFICIENT TYPE!!";
			}
		}

		/// <summary>
		/// Get the firmware region name for this region type
		/// </summary>
		/// <returns>The name of the region</returns>
		private string GetRegionName()
		{
			// Needs Core to be set, because the core's DSP type is read here.
			return GetRegionName(Type, Core.DSPType);
		}

		/// <summary>
		/// Get the type of DSP memory region, defined in DSPMemoryRegionType
		/// </summary>
		/// <param name="type">The region type to check</param>
		/// <returns>The name of the type</returns>
		public static string GetTypeString(DSPMemoryRegionType type)
		{
			return type.ToString();
		}

        private void Reset()
        {
        }
        /// <summary>
        /// A null or empty prefix or name produces an empty string instead of a partial name, so
        /// callers can test for an empty result.
        /// </summary>
        private static string JoinFieldName(string prefix, string name)
        {
            string x = name;
            if ((x == null) || (prefix == null))
                return "";
            if ((x.Length == 0) || (prefix.Length == 0))
                return "";
            return prefix + "_" + x;
        }
        private static string IndexedFieldName(string typeName, int index, string suffix)
        {
            // Unlike JoinFieldName this does no null or empty check, so a null type name simply
            // leaves the text before the underscore empty.
            return typeName + "_" + index.ToString() + suffix;
        }
        #region IDisposable Members

        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Follows the standard dispose pattern; suppressing finalization means any cleanup must
        /// happen in Dispose(bool).
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
