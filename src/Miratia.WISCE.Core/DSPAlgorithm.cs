using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Miratia.WISCE.Common;
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.Licence;
using LicenseManager = System.ComponentModel.LicenseManager;

namespace Miratia.WISCE.Core
{
	/// <summary>
	/// Represents a DSP Algorithm instance, which can be either a core application or a core plugin.
	/// </summary>
	[LicenseProvider(typeof(LicenceProvider))]
	public class DSPAlgorithm : IDSPAlgorithm, IDisposable
	{
		/// <summary> The definition of this instance. </summary>
		private DSPAlgorithmDef m_definition;
		/// <summary> The DSP Core on which this algorithm is instantiated. </summary>
		private DSPCore m_core;

		/// <summary> A dictionary of the base offsets for each region type. </summary>
		private Dictionary<DSPMemoryRegionType, uint> m_regionOffsets;
		/// <summary> A dictionary of the regions of the Algorithms. </summary>
		private Dictionary<DSPMemoryRegionType, DSPAlgorithmRegion> m_regions;

		private string CLASS = string.Empty;

		private string name = string.Empty;
		private string description = string.Empty;
		private Dictionary<DSPMemoryRegionType, string> m_regionSpaces = new Dictionary<DSPMemoryRegionType, string>();
		private Dictionary<DSPMemoryRegionType, string> m_regionAddressHex = new Dictionary<DSPMemoryRegionType, string>();

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="core">The DSPCore that is to own this instance.</param>
		public DSPAlgorithm(DSPCore core, int index, DSPAlgorithmDef algorithmDef)
		{
			// The definition is copied before the region tables exist, so ID can be read from it
			// when CreateRegions runs below.
			Update(algorithmDef);

			this.m_core = core;

			// Every region type except All gets a key here, so later lookups only return null for
			// All or for values missing from the enum.
			this.m_regionOffsets = new Dictionary<DSPMemoryRegionType, uint>();
			this.m_regions = new Dictionary<DSPMemoryRegionType, DSPAlgorithmRegion>();

			//
			// Populate all the envelopes to start with.
			// 
			foreach (DSPMemoryRegionType type in Enum.GetValues(typeof(DSPMemoryRegionType)))
			{
				// All stands for the whole memory and never holds a per-algorithm region or
				// offset.
				if (type != DSPMemoryRegionType.All)
				{
					// Offsets start at 0 and regions at null until CreateRegions fills them in
					// from the Resource Manager.
					m_regionOffsets[type] = 0;
					m_regions[type] = null;
				}
			}

			//
			// Create the Algorithm's regions.
			// 
			CreateRegions(true);

			//
			// Create new DSP memory map entries.
			// 
			if (algorithmDef != null)
			{
				// Add core memory entries.
				AddCoreMemoryEntries(core, algorithmDef.Class, algorithmDef.Name, "Core", algorithmDef.Description);
				// Add data memory entries.
				AddDataMemoryEntries(core, algorithmDef.Class, algorithmDef.Name, "Data", algorithmDef.Description, "y");
				// Add coefficient memory entries.
				AddCoefficientMemoryEntries(core, algorithmDef.Class, algorithmDef.Name, "Coef", algorithmDef.Description, Convert.ToString(algorithmDef.CoeffBase, 16), Convert.ToString(algorithmDef.CoeffMax, 16), algorithmDef.CoeffSize.ToString());
				// Add scratch memory entries.
				AddScratchMemoryEntries(core, algorithmDef.Class, algorithmDef.Name);
			}
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="core">The DSPCore that is to own this instance.</param>
		public DSPAlgorithm(DSPCore core, int index)
		{
			this.m_core = core;

			this.m_regionOffsets = new Dictionary<DSPMemoryRegionType, uint>();
			this.m_regions = new Dictionary<DSPMemoryRegionType, DSPAlgorithmRegion>();

			//
			// Populate all the envelopes to start with.
			// 
			foreach (DSPMemoryRegionType type in Enum.GetValues(typeof(DSPMemoryRegionType)))
			{
				if (type != DSPMemoryRegionType.All)
				{
					m_regionOffsets[type] = 0;
					m_regions[type] = null;
				}
			}

			//
			// Create the Algorithm's regions.
			// 
			CreateRegions(true);
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="core">The DSPCore that is to own this instance.</param>
		public DSPAlgorithm(DSPCore core)
		{
			this.m_core = core;

			this.m_regionOffsets = new Dictionary<DSPMemoryRegionType, uint>();
			this.m_regions = new Dictionary<DSPMemoryRegionType, DSPAlgorithmRegion>();

			//
			// Populate all the envelopes to start with.
			// 
			foreach (DSPMemoryRegionType type in Enum.GetValues(typeof(DSPMemoryRegionType)))
			{
				if (type != DSPMemoryRegionType.All)
				{
					m_regionOffsets[type] = 0;
					m_regions[type] = null;
				}
			}
		}

		/// <summary>
		/// Hook to force the custom libraries to be valid before the constructors can
		/// be referenced.
		/// </summary>
		static DSPAlgorithm()
		{
			LicenceBase.Initialise();
			// If the hash of the assembly's public key token does not match, the type initializer
			// never returns, so the first use of this type hangs the calling thread.
			if (LicenceBase.GetHash(Convert.ToBase64String(typeof(DSPAlgorithm).Assembly.GetName().GetPublicKeyToken()), "vB0") != "jOTYjj260wm5t51o93d/juTRqObyaQGaY8DKnjIodAM=")
				while (true)
					LicenceBase.Stall();

			// Throws LicenseException if no valid licence exists for this type, which makes the
			// type unusable for the rest of the application domain.
			LicenseManager.Validate(typeof(DSPAlgorithm));
		}

		/// <summary> Gets the definition of this instance. </summary>
		public DSPAlgorithmDef Definition
		{
			get
			{
				return m_definition;
			}
		}

		/// <summary> Gets the name of this plugin. </summary>
		public virtual string Name
		{
			get
			{
				// Without a definition, the name falls back to a fixed placeholder and the ID
				// falls back to 0.
				return m_definition == null ? "Unnamed Plugin" : m_definition.Name;
			}
		}

		/// <summary> Gets the ID of the algorithm. </summary>
		public virtual uint ID
		{
			get
			{
				return m_definition == null ? 0 : m_definition.ID;
			}
		}

		/// <summary> Gets the Vendor ID of the algorithm. </summary>
		public uint? VendorID
		{
			get
			{
				return m_definition == null ? null : m_definition.VendorID;
			}
		}

		UInt32 IDSPAlgorithm.VendorID
		{
			get
			{
				// The interface cannot return a nullable value, so a missing vendor ID is reported
				// as UInt32.MaxValue.
				return VendorID == null ? UInt32.MaxValue : (UInt32)VendorID;
			}
		}

		/// <summary> Flags whether the VendorID property has a value. </summary>
		public virtual bool VendorIDHasValue
		{
			get
			{
				return VendorID != null;
			}
		}

		/// <summary> Gets the revision of the algorithm. </summary>
		public virtual WMVersion Revision
		{
			get
			{
				return m_definition == null ? null : m_definition.Revision;
			}
		}

		/// <summary> Gets the DSP Core class that owns this DSP algorithm plugin instance. </summary>
		public DSPCore Core
		{
			get
			{
				return m_core;
			}
		}

		/// <summary>
		/// Gets the region that represents the given type of DSP memory for this algorithm.
		/// </summary>
		/// <param name="type">Type of DSP memory required.</param>
		/// <returns>Region representing the type of DSP memory for this algorithm.</returns>
		public DSPAlgorithmRegion GetRegion(DSPMemoryRegionType type)
		{
			if (m_regions.ContainsKey(type))
			{
				return m_regions[type];
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Gets the stated base offset of the some DSP memory for this algorithm.
		/// </summary>
		/// <param name="type">Type of DSP memory required.</param>
		/// <returns>The stated offset of the beginning of that algorithm's DSP memory block.</returns>
		public uint? GetOffset(DSPMemoryRegionType type)
		{
			if (m_regionOffsets.ContainsKey(type)) {
				return m_regionOffsets[type];
			} else {
				return null;
			}
		}

		/// <summary>
		/// Gets the amount of DSP memory allocated for this algorithm.
		/// </summary>
		/// <param name="type">Type of DSP memory required.</param>
		/// <returns>The amount of data allocated in words for this region.</returns>
		public uint? GetSize(DSPMemoryRegionType type)
		{
			if (m_regions.ContainsKey(type))
			{
				DSPAlgorithmRegion region = m_regions[type];
				// A known type whose region was never created reports size 0. Only a type with no
				// key at all, such as All, reports null.
				return region == null ? 0 : region.Length;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Gets the maximum amount of DSP memory that this algorithm can use.
		/// </summary>
		/// <param name="type">Type of DSP memory required.</param>
		/// <returns>The limit of this region in words.</returns>
		public uint? GetLimit(DSPMemoryRegionType type)
		{
			if (m_regions.ContainsKey(type))
			{
				DSPAlgorithmRegion region = m_regions[type];
				// Same rule as GetSize: no region object gives a limit of 0, and an unknown type
				// gives null.
				return region == null ? 0 : region.Limit;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Sets the new allocation limit for the DSP memory of this algorithm.
		/// </summary>
		/// <param name="type">Type of DSP memory required.</param>
		/// <param name="limit">New allocation limit in words.</param>
		public void SetLimit(DSPMemoryRegionType type, UInt32 limit)
		{
			if (m_regions.ContainsKey(type))
			{
				DSPAlgorithmRegion region = m_regions[type];

				// Setting a limit on a type that has no region object is silently ignored.
				if (region != null)
				{
					region.Limit = limit;
					// Refreshing the region passes the refresh on to the owning core.
					region.RefreshAll();
				}
			}
		}

		/// <summary>
		/// Recreates the DSP Memory regions for this instance.  Uses the
		/// Resource Manager settings as the determining factor, such that
		/// the allocation ceasure is respected.
		/// </summary>
		/// <param name="doRefresh">Specifies whether or not the change is to cause
		/// a refresh to the Core.</param>
		public void CreateRegions(bool doRefresh)
		{
			// With no core or Resource Manager, nothing changes and no refresh happens. Regions
			// keep whatever state they already had.
			if ((m_core != null) && (m_core.ResourceMgr != null))
			{
				if ((m_regionOffsets != null) && (m_regions != null))
				{
					//
					// Get the definition of this Algorithm from the Resource Manager.
					//
					ResourceInfoList.AlgorithmDetailsRow details =
						m_core.ResourceMgr.GetAlgoDetails(ID);

					if (details != null)
					{
						//
						// Iterate the published regions, and populate this object's default regions.
						//
						foreach (DSPMemoryRegionType type in m_regionOffsets.Keys.ToArray())
						{
							ResourceInfoList.MemoryRegionsRow region = null;

							switch (type)
							{
								case DSPMemoryRegionType.Program:
									// SingleOrDefault throws if the details hold more than one row
									// of the same region type.
									region = details.GetMemoryRegionsRows().SingleOrDefault(r => r.MemoryRegionType == "PROG");
									break;
								case DSPMemoryRegionType.Data:
									region = details.GetMemoryRegionsRows().SingleOrDefault(r => r.MemoryRegionType == "DATA");
									break;
								case DSPMemoryRegionType.Coefficient:
									region = details.GetMemoryRegionsRows().SingleOrDefault(r => r.MemoryRegionType == "COEFF");
									break;
								case DSPMemoryRegionType.Scratch:
									region = details.GetMemoryRegionsRows().SingleOrDefault(r => r.MemoryRegionType == "SCRATCH");
									break;
							}

							// Each offset is reset first, so a type that is no longer published
							// ends up at offset 0 instead of keeping a stale base address.
							if (m_regionOffsets.ContainsKey(type))
								m_regionOffsets[type] = 0;

							if (m_regions.ContainsKey(type))
							{
								// A published region of length 0 is treated the same as no region
								// at all.
								if ((region != null) && (region.Length != 0))
								{
									if (m_regionOffsets.ContainsKey(type))
										m_regionOffsets[type] = (uint)region.BaseAddress;

									if (m_regions[type] == null)
									{
										//
										// Create the region if it's not already created.
										//
										m_regions[type] = new DSPAlgorithmRegion(type, 0, this);
									}

									//
									// Update the Region with the latest information.
									//
									m_regions[type].Index = (UInt32)region.BaseAddress;
									// The limit is reset to the published length, which discards
									// any limit set earlier through SetLimit.
									m_regions[type].Length = (UInt32)region.Length;
									m_regions[type].Limit = (UInt32)region.Length;
								}
								else
								{
									//
									// No region is defined... dispose of this instance and create
									// an empty region in it's place.
									//
									if (m_regions[type] != null)
									{
										// The old region is disposed before it is replaced, so it
										// can release its shared memory and view regions.
										m_regions[type].Dispose();
									}

									// An empty region replaces null, so after this method every
									// key has a non-null region.
									m_regions[type] = new DSPAlgorithmRegion(type, 0, this);
								}
							}
						}
					}

					// ClearAlgorithmOverlays passes false here so that the core is refreshed once,
					// after all algorithms have been rebuilt.
					if (doRefresh && (m_core != null))
						m_core.RefreshAll();
				}
			}
		}

		/// <summary>
		/// Updates the underlying definition instance from the configuration object.
		/// </summary>
		protected virtual void Update(DSPAlgorithmDef algorithmDef)
		{
			// The definition is copied, so later changes to the caller's configuration object do
			// not reach this instance.
			m_definition = algorithmDef == null ? null : new DSPAlgorithmDef(algorithmDef);
		}

		/// <summary>
		/// Updates the underlying definition instance from the configuration object.
		/// </summary>
		protected virtual void Update()
		{
			m_definition = null;
		}

		/// <summary>
		/// Gets the maximum index count that an algorithm can reference when placed in a SVA/PMA (standalone/interruptible).
		/// </summary>
		/// <param name="type">The memory type for which to determine the maximum index offset.</param>
		/// <returns>Maximum index offset, or null.</returns>
		protected UInt32? GetMaxIndex(DSPMemoryRegionType type)
		{
			// GetOffset and GetSize both return null only for a type with no key, so the result is
			// null exactly when the type is not tracked.
			UInt32? result = this.GetOffset(type);
			UInt32? result2 = this.GetSize(type);

			if ((result != null) && (result2 != null))
			{
				result += result2;
				// The end index wraps at 512. For example, offset 500 with size 20 gives 520, and
				// 520 % 512 = 8.
				result %= 512;

				return result;
			} 
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Gets the index one past the end of the given region of this algorithm.
		/// </summary>
		/// <param name="type">The memory type of the region.</param>
		/// <param name="region">The region to measure.</param>
		/// <returns>End index of the region, or null.</returns>
		internal UInt32? GetRegionEnd(DSPMemoryRegionType type, DSPAlgorithmRegion region)
		{
			// A region is measured only if its type is tracked by this algorithm. The region
			// passed in is not checked against the stored one.
			if ((region == null) || !m_regions.ContainsKey(type))
				return null;

			return region.Index + region.Length;
		}

		#region New DSP Memory Map Entry System
		/// <summary>
		/// Add new core memory entries to the memory map.
		/// </summary>
		/// <param name="core">DSP core.</param>
		/// <param name="class">Algorithm memory class.</param>
		/// <param name="name">Algorithm name.</param>
		/// <param name="type">Memory type.</param>
		/// <param name="description">Algorithm description.</param>
		private void AddCoreMemoryEntries(DSPCore core, string @class, string name, string type, string description)
		{
			// Stock object.
			DSPMemoryRegionDef memoryRegDef = new DSPMemoryRegionDef();

			// Populate the new memory region record.
			memoryRegDef.Primary = @class;
			memoryRegDef.Source = name;
			memoryRegDef.Stage = type;
			memoryRegDef.BaseAddress = null;
			memoryRegDef.Space = "CoreId";
			memoryRegDef.AddressHex = null;
			memoryRegDef.Length = null;
			memoryRegDef.Description = description;
			memoryRegDef.SourceCodeReference = null;
			memoryRegDef.RegionTypeName = DSPMemoryRegionType.Program.ToString();
			memoryRegDef.MemorySource = "Standard Firmware";
			memoryRegDef.BaseAddressType = "E";
			memoryRegDef.BaseAddressPosType = "102";
			memoryRegDef.LengthType = "E";
			memoryRegDef.LengthPosType = "102";

			// Add new record to the core's database.
			core.AddNewMemoryRegion(memoryRegDef);
		}

		/// <summary>
		/// Add new data memory entries to the memory map.
		/// </summary>
		/// <param name="core">DSP core.</param>
		/// <param name="class">Algorithm memory class.</param>
		/// <param name="name">Algorithm name.</param>
		/// <param name="type">Memory type.</param>
		/// <param name="description">Algorithm description.</param>
		/// <param name="space">Address space.</param>
		private void AddDataMemoryEntries(DSPCore core, string @class, string name, string type, string description, string space)
		{
			// Stock object.
			DSPMemoryRegionDef memoryRegDef = new DSPMemoryRegionDef();

			// Populate the new memory region record.
			memoryRegDef.Primary = @class;
			memoryRegDef.Source = name;
			memoryRegDef.Stage = type;
			memoryRegDef.BaseAddress = null;
			memoryRegDef.Space = @space;
			memoryRegDef.AddressHex = null;
			memoryRegDef.Length = null;
			memoryRegDef.Description = description;
			memoryRegDef.SourceCodeReference = null;
			memoryRegDef.RegionTypeName = DSPMemoryRegionType.Data.ToString();
			memoryRegDef.MemorySource = "Standard Firmware";
			memoryRegDef.BaseAddressType = "E";
			memoryRegDef.BaseAddressPosType = "102";
			memoryRegDef.LengthType = "E";
			memoryRegDef.LengthPosType = "102";

			// Add new record to the core's database.
			core.AddNewMemoryRegion(memoryRegDef);
		}

		/// <summary>
		/// Add new coefficient memory entries to the memory map.
		/// </summary>
		/// <param name="core">DSP core.</param>
		/// <param name="class">Algorithm memory class.</param>
		/// <param name="name">Algorithm name.</param>
		/// <param name="type">Memory type.</param>
		/// <param name="description">Algorithm description.</param>
		/// <param name="addressHex">Hex address.</param>
		/// <param name="length">Length in words.</param>
		/// <param name="sourceReference">Associated source code reference.</param>
		private void AddCoefficientMemoryEntries(DSPCore core, string @class, string name, string type, string description, string addressHex, string length, string sourceReference)
		{
			// Stock object.
			DSPMemoryRegionDef memoryRegDef = new DSPMemoryRegionDef();

			// Populate the new memory region record.
			memoryRegDef.Primary = @class;
			memoryRegDef.Source = name;
			memoryRegDef.Stage = type;
			// Unlike the other entries, the coefficient entry carries a fixed base address, the
			// hex address and the length taken from the definition.
			memoryRegDef.BaseAddress = "eclass";
			memoryRegDef.Space = "CoreId";
			memoryRegDef.AddressHex = addressHex;
			memoryRegDef.Length = length;
			memoryRegDef.Description = description;
			memoryRegDef.SourceCodeReference = sourceReference;
			// The coefficient entry is recorded under the Program region type name, not
			// Coefficient.
			memoryRegDef.RegionTypeName = DSPMemoryRegionType.Program.ToString();
			memoryRegDef.MemorySource = "Standard Firmware";
			memoryRegDef.BaseAddressType = "F";
			memoryRegDef.BaseAddressPosType = "-1";
			memoryRegDef.LengthType = null;
			memoryRegDef.LengthPosType = "102";

			// Add new record to the core's database.
			core.AddNewMemoryRegion(memoryRegDef);
		}

		/// <summary>
		/// Add new scratch memory entries to the memory map.
		/// </summary>
		/// <param name="core">DSP core.</param>
		/// <param name="class">Algorithm memory class.</param>
		/// <param name="name">Algorithm name.</param>
		private void AddScratchMemoryEntries(DSPCore core, string @class, string name)
		{
			// Stock object.
			DSPMemoryRegionDef memoryRegDef = new DSPMemoryRegionDef();

			// Populate the new memory region record.
			memoryRegDef.Primary = @class;
			memoryRegDef.Source = name;
			memoryRegDef.Stage = "Scratch";
			memoryRegDef.BaseAddress = null;
			memoryRegDef.Space = "Scratch";
			memoryRegDef.AddressHex = null;
			memoryRegDef.Length = null;
			memoryRegDef.Description = "Native R/W";
			memoryRegDef.SourceCodeReference = null;
			memoryRegDef.RegionTypeName = DSPMemoryRegionType.Scratch.ToString();
			memoryRegDef.MemorySource = "Standard Firmware";
			memoryRegDef.BaseAddressType = "E";
			memoryRegDef.BaseAddressPosType = "102";
			memoryRegDef.LengthType = "E";
			memoryRegDef.LengthPosType = "102";

			// Add new record to the core's database.
			core.AddNewMemoryRegion(memoryRegDef);
		}
		#endregion

		#region IDSPAlgorithm
		IDSPCore IDSPAlgorithm.Core
		{
			get
			{
				return Core;
			}
		}

		IDataRegion IDSPAlgorithm.GetRegion(DSPMemoryRegionType type)
		{
			return GetRegion(type);
		}
		#endregion

		#region IDisposable Members
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Regions are disposed before the core reference is cleared, because each region's
				// Dispose still works through its algorithm and core.
				if (m_regions != null)
					foreach (DataRegion region in m_regions.Values)
						if (region != null)
							region.Dispose();

				if (m_core != null)
				{
					// The Resource Manager is shared by the core and its other algorithms, so only
					// the reference to the core is released here.
					m_core = null;
				}
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
		}
		#endregion
	} //END CLASS DEFINITION DSPAlgorithm
} //END NAMESPACE Miratia.WISCE.Core
