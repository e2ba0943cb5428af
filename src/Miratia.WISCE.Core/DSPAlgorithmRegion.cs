using System;
using System.Collections.Generic;
using System.ComponentModel;
using Miratia.WISCE.Common;
using Miratia.WISCE.Licence;
using LicenseManager = System.ComponentModel.LicenseManager;
using Microsoft.Win32.SafeHandles;

namespace Miratia.WISCE.Core
{
    /// <summary>
    /// An algorithm-specific held region of memory within a DSPCore instance.
    /// </summary>
	[LicenseProvider(typeof(LicenceProvider))]
    [System.Reflection.DefaultMemberAttribute("Item")]
	public class DSPAlgorithmRegion : DataRegion
	{
        /// <summary> Reference to the Algorithm associated with this region. </summary>
        private DSPAlgorithm m_algorithm;
		private List<DSPAlgorithmViewRegion> m_viewRegions;

		/// <summary>
		/// Hook to force the custom libraries to be valid before the constructors can
		/// be referenced.
		/// </summary>
		static DSPAlgorithmRegion()
		{
			LicenceBase.Initialise();
			if (LicenceBase.GetHash(Convert.ToBase64String(typeof(DSPAlgorithmRegion).Assembly.GetName().GetPublicKeyToken()), "WB1") != "V/el4fWeaW8glXIWYU5/ndeiLWoAd9ZQr/suX0tHjQ8=")
				while (true)
					LicenceBase.Stall();

			LicenseManager.Validate(typeof(DSPAlgorithmRegion));
		}

		/// <summary> Gets the name of the Algorithm. </summary>
		public string AlgorithmName
		{
			get
			{
				// A region whose algorithm has been cleared, for example after Dispose, shows a
				// marker name and UInt32.MaxValue as its ID.
				return Algorithm == null ? "!Invalid!" : Algorithm.Name;
			}
		}

		/// <summary> Gets the ID of the Algorithm. </summary>
		public uint AlgorithmID
		{
			get
			{
				return Algorithm == null ? UInt32.MaxValue : Algorithm.ID;
			}
		}

		/// <summary> Gets the revision of the algorithm. </summary>
		public WMVersion AlgorithmRevision
		{
			get
			{
				return Algorithm == null ? null : Algorithm.Revision;
			}
		}

		/// <summary> Gets or sets the Algorithm associated with this region. </summary>
        public virtual DSPAlgorithm Algorithm
        {
            get
            {
                return m_algorithm;
            }

            protected set
            {
                m_algorithm = value;
            }
        }

		public List<DSPAlgorithmViewRegion> ViewRegions
		{
			get
			{
				return m_viewRegions;
			}
		}

		/// <summary>
		/// This does not call the base refresh. It refreshes the whole owning core, and does
		/// nothing once the algorithm reference is cleared.
		/// </summary>
		public override void RefreshAll()
		{
			if (m_algorithm != null)
				m_algorithm.Core.RefreshAll();
		}

        /// <summary>
        /// This attribute lets Dispose catch corrupted-state exceptions, such as access violations,
        /// raised while shared memory is released.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			if (disposing)
            {
                // Shared memory is released only while its handle guard is still valid, and the
                // guard is then dropped so a second Dispose skips this step.
                if (m_sharedMemGuard != null)
                {
                    if (m_sharedMemGuard.IsValid)
						ReleaseMemory();
                    m_sharedMemGuard = null;
                }

				if (m_viewRegions != null)
					foreach (DSPAlgorithmViewRegion region in m_viewRegions)
						if (region != null)
							region.Dispose();

                // The base class is disposed before the algorithm reference is cleared, so
                // anything the base Dispose calls can still reach the algorithm.
                base.Dispose(true);
                m_algorithm = null;
			}
		}

    } //END CLASS DEFINITION DSPAlgorithmRegion
} //END NAMESPACE Miratia.WISCE.Core
