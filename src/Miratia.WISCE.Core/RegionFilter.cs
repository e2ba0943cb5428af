/*
 * Decides, message by message through IsAffectedBy, whether a topic message matters to the single
 * data region the filter was built for, keeping that region in one field.
 */
using Miratia.WISCE.Common.ICore;
using System.ComponentModel;

namespace Miratia.WISCE.Core
{
    [LicenseProvider(typeof(Miratia.Licenses.LicenseProviders.CoreLicenseProvider))]
    public class RegionFilter : ITopicFilter
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public RegionFilter(IDataRegion interestingRegion)
            
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual bool IsAffectedBy(object message)
        {
            return default(bool);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsInterestingRegion(DataRegion region)
        {
            return default(bool);
        }

        /// <summary>
        /// Held as the concrete DataRegion, while the constructor's parameter is the IDataRegion
        /// interface.
        /// </summary>
        private DataRegion interestingRegion;

        static RegionFilter()
        {
            // Same one-time license check as the other core types: if it fails, RegionFilter
            // cannot be initialised.
            LicenseManager.Validate(typeof(Miratia.Licenses.LicensedComponents.CoreComponent));
        }
    }
}
