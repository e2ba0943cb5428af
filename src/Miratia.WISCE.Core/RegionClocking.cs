/*
 * Gathers the clocking data of one DataRegion: its clock domains, sample rate domains keyed by
 * rate field, and block sample rates keyed by name. ClockingEngine and RegionTable build a
 * case-insensitive name table of the region and its DSP cores. That table is made lazily on the
 * first read of Engine. All three types work from the single region the constructor receives.
 */
using System;
using System.Collections.Generic;
using Miratia.WISCE.Common;
using System.ComponentModel;
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.Plugins;

namespace Miratia.WISCE.Core
{
    [LicenseProvider(typeof(Miratia.Licenses.LicenseProviders.CoreLicenseProvider))]
    public class RegionClocking : IDisposable
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public RegionClocking(DataRegion region)
            
        {
            // No null check is made: a null region is kept as given, and Engine then builds an
            // empty table instead of failing.
            this.region = region;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Initialise()
        {
        }

        public virtual List<ClockDomain> ClockDomains { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

        /// <summary>
        /// The data regions parsed for the clock domains to relate: the region and its DSP cores, made once.
        /// </summary>
        internal ClockingEngine Engine
        {
            // The ?? assignment builds the engine on the first read and returns the cached one
            // afterwards. The table therefore holds the DSPCores present at that first read; cores
            // added to the region later are not picked up.
            get { return engine ?? (engine = new ClockingEngine(region)); }
        }
        /// <summary>
        /// Null until Engine is first read; set only there.
        /// </summary>
        private ClockingEngine engine;

        public virtual DataRegion Region { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SampleRateDomain GetRateDomain(string rateField)
        {
            return default(SampleRateDomain);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BlockSampleRate GetBlockSampleRate(string rateName)
        {
            return default(BlockSampleRate);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int GetRate(string rateField)
        {
            return default(int);
        }

        public SampleRateDomain this[string rateField]
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default(SampleRateDomain);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void NotifyChanged()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void NotifyRateChanged(string rateName)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void BuildRateTables()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal SampleRateDomain FindRateDomain(string rateField)
        {
            return default(SampleRateDomain);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Dispose()
        {
        }

        /// <summary>
        /// Assigned only in the constructor and read by Engine when it first builds its table.
        /// </summary>
        private DataRegion region;
        private List<ClockDomain> clockDomains;
        private Dictionary<string, SampleRateDomain> rateDomains;
        private Dictionary<string, BlockSampleRate> blockSampleRates;

        /// <summary>
        /// The license check runs once for the type, before its first use; a failure here makes
        /// RegionClocking unusable for the rest of the process.
        /// </summary>
        static RegionClocking()
        {
            LicenseManager.Validate(typeof(Miratia.Licenses.LicensedComponents.CoreComponent));
        }
    }

    /// <summary>
    /// The data regions a region's clocking is parsed from, by name: the region and its DSP cores.
    /// </summary>
    internal class ClockingEngine
    {
        /// <summary>
        /// readonly fixes the table reference only: entries can still be added or replaced through
        /// its indexer after construction.
        /// </summary>
        public readonly RegionTable Regions = new RegionTable();

        public ClockingEngine(DataRegion region)
        {
            // A null region gives an empty table, so every lookup returns null instead of
            // throwing.
            if (region == null)
                return;
            // The region goes in first, so a DSP core whose name matches it replaces it.
            // NameObjectCollectionBase's default constructor compares keys case-insensitively, so
            // a region named Main and a core named MAIN share one entry, and the core wins.
            Regions[region.Name] = region;
            // A null DSPCores means no cores, but each listed core must be non-null, because
            // core.Name is read without a check.
            if (region.DSPCores != null)
                foreach (DataRegion core in region.DSPCores)
                    Regions[core.Name] = core;
        }
    }

    /// <summary>
    /// Data regions by name; enumerating it gives the names.
    /// </summary>
    internal class RegionTable : System.Collections.Specialized.NameObjectCollectionBase
    {
        public DataRegion this[string name]
        {
            // BaseGet returns null for a name with no entry, so a missing region reads as null.
            // The cast cannot fail, because the setter only accepts DataRegion values.
            get { return (DataRegion)BaseGet(name); }
            // BaseSet adds the name if it is new or replaces its value if it exists. A null value
            // is still stored as an entry, so its name is still enumerated.
            set { BaseSet(name, value); }
        }
    }
}
