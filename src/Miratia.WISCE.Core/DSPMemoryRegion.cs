using System;
using System.Linq;
using Miratia.WISCE.Common;
using Miratia.WISCE.Licence;
using LicenseManager = System.ComponentModel.LicenseManager;
using Microsoft.Win32.SafeHandles;
using System.ComponentModel;
using Miratia.WISCE.Common.ICore;

namespace Miratia.WISCE.Core
{
    /// <summary>
    /// A DSP Core held region of a specific type of DSP memory.
    /// </summary>
    [System.Reflection.DefaultMemberAttribute("Item")]
	[LicenseProvider(typeof(LicenceProvider))]
    public class DSPMemoryRegion : DataRegion, IMemoryRegion
    {
        /// <summary> The region definition for this instance. </summary>
        private DSPMemoryRegionDef m_memoryDef;

        /// <summary>
        /// Hook to force the custom libraries to be valid before the constructors can
        /// be referenced.
        /// </summary>
        static DSPMemoryRegion()
        {
            LicenceBase.Initialise();
            if (LicenceBase.GetHash(Convert.ToBase64String(typeof(DSPMemoryRegion).Assembly.GetName().GetPublicKeyToken()), "OB2") != "WZHaky3lcKYxbHVrj/d3bg5WOfa5wl2kunByj3XTOvo=")
                while (true)
                    LicenceBase.Stall();

            LicenseManager.Validate(typeof(DSPMemoryRegion));
        }

        /// <summary> Gets the type of DSP memory in this region. </summary>
        public virtual DSPMemoryRegionType RegionType
        {
            get
            {
                // The base region spans all memory types. Subclasses override this to narrow it.
                return DSPMemoryRegionType.All;
            }
        }

        /// <summary> Gets the Memory Region Resource Manager output definition for this type of region. </summary>
        public DSPMemoryRegionDef MemoryDefinition
        {
            get
            {
                return m_memoryDef;
            }

            private set
            {
                m_memoryDef = value;
            }
        }

        /// <summary>
        /// Clears all algorithm overlays from this region of memory.
        /// </summary>
        public void ClearAlgorithmOverlays(Firmware firmware)
        {
            // Every algorithm on the core is rebuilt without a per-step refresh, and the Resource
            // Manager is then refreshed once.
            ClearAlgorithmOverlays(true);

            //
            // Ask the DSP core to refresh it's resource view.
            // 
			if ((Core != null) && (Core.ResourceMgr != null))
				Core.ResourceMgr.Refresh();
        }

        /// <summary>
        /// Clears all algorithm overlays from this region of memory.
        /// </summary>
        /// <param name="doRefresh">Specifies whether or not the change is to cause
        /// a refresh to the Core.</param>
        public void ClearAlgorithmOverlays(bool doRefresh)
        {
            if (Core == null)
                return;

            // Overlays are cleared by rebuilding each algorithm's regions from Resource Manager
            // data, which drops any adjusted placement.
            foreach (var region in Core.DSPAlgorithms)
            {
                region.CreateRegions(false);
            }

			if (doRefresh && (Core.ResourceMgr != null)) Core.ResourceMgr.Refresh();
        }

		public void AddOverlay(DSPAlgorithmRegion overlay, uint maxIndex, string configName, uint startIndex, uint offset)
		{
		
		}

		private bool CheckRegionForOverlays(DSPAlgorithmRegion region, uint overlay)
		{
			return true;
		}

		private void UpdateRegionOverlays(DSPCore core)
		{
		}

        /// <summary>
        /// Refreshes all overlaid plugins in this region, and then calls
        /// the parent class's refresh method.
        /// </summary>
        /// <param name="doRefresh">Flag whether to pass down to the core's refresh.</param>
        /// <returns>Return value from Core.Write()</returns>
        private WM_RESULT RefreshOverlays(Firmware firmware, bool doRefresh)
        {
            UpdateRegionOverlays(Core);

            // A firmware object with no core gives WM_FAILED instead of throwing.
            if (firmware.Core != null)
                return firmware.Core.Refresh(doRefresh);

            return WM_RESULT.WM_FAILED;
        }

        /// <summary>
        /// Refreshes all overlaid plugins in this region, and then calls
        /// the parent class's refresh method.
        /// </summary>
        /// <returns>Return value from Core.Write()</returns>
        private WM_RESULT RefreshOverlays(Firmware firmware)
        {
            return RefreshOverlays(firmware, true);
        }

        /// <summary>
        /// Refreshes all overlaid plugins in this region, and then calls
        /// the parent class's refresh method.
        /// </summary>
        /// <param name="doRefresh">Flag whether to pass down to the core's refresh.</param>
        /// <returns>Return value from Core.Write()</returns>
        private WM_RESULT RefreshOverlays(bool doRefresh)
        {
            return RefreshOverlays(Firmware.Instance, doRefresh);
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Memory held from the core is returned before overlays are cleared, and only if
                // this region actually holds some.
                if ((MemoryLength > 0) && (Core != null))
                Core.ReleaseMemory(this);

                // Passing false avoids asking the Resource Manager to refresh while this region is
                // being torn down.
                ClearAlgorithmOverlays(false);

                if (m_sharedMemGuard != null)
                    if (m_sharedMemGuard.IsValid)
						ReleaseMemory();

                base.Dispose(true);
            }
        }
    } //END CLASS DEFINITION DSPMemoryRegion
} //END NAMESPACE Miratia.WISCE.Core
