/*
 * Holds one named sample rate for a region's clocking. Each instance keeps its parent
 * RegionClocking, a rate DataElement, the SampleRateDomain it maps to, a cached int rate, two
 * notification topic strings and a Subscriber. As an IElementListener it is given element changes
 * through NotifyElementChange, and it is released through the standard IDisposable pattern of
 * Dispose() and Dispose(bool).
 */
using System;
using Miratia.WISCE.Common;
using Miratia.WISCE.Common.ICore;
using System.ComponentModel;
using Miratia.WISCE.Plugins;

namespace Miratia.WISCE.Core
{
    /// <summary>
    /// LicenseManager reads this attribute only when a license is validated against
    /// BlockSampleRate's own type; the static constructor below validates CoreComponent, which uses
    /// that type's own provider.
    /// </summary>
    [LicenseProvider(typeof(Miratia.Licenses.LicenseProviders.CoreLicenseProvider))]
    public class BlockSampleRate : IElementListener, IDisposable
    {
        /// <summary>
        /// NoInlining on each member keeps it a separate call that the JIT will not fold into its
        /// callers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BlockSampleRate(RegionClocking parent, string prefix)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Initialise()
        {
        }

        public virtual string Name { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

        public virtual string FieldName { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

        public virtual int SampleRate { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

        public RegionClocking Parent { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

        public SampleRateDomain RateDomain { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

        public string NotificationTopic { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

        public string SampleRateNotificationTopic { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void NotifyElementChange(object sender)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool HasRateDomain()
        {
            return default(bool);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnRegionMessage(object sender, ITopicMessage message)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateRateDomain()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool HasRateElement()
        {
            return default(bool);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private DataRegion GetRegion()
        {
            return default(DataRegion);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private DataElement GetRateElement()
        {
            return default(DataElement);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetRateFieldName()
        {
            return default(string);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int ReadSampleRate()
        {
            return default(int);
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
        /// These fields are per instance, so two BlockSampleRate objects never share a parent,
        /// element, domain, topic or cached rate unless they are handed the same objects.
        /// </summary>
        private RegionClocking parent;
        private string name;
        private string fieldName;
        private DataElement rateElement;
        private SampleRateDomain rateDomain;
        private string notificationTopic;
        private string sampleRateNotificationTopic;
        /// <summary>
        /// Left at its default of 0 until something assigns it, so a reader before that sees a rate
        /// of 0 rather than an error.
        /// </summary>
        private int sampleRate;
        private Subscriber subscriber;

        /// <summary>
        /// A static constructor runs once, before the first instance is made or any static member
        /// is used. If Validate throws a LicenseException, the type fails to initialise and every
        /// later use throws TypeInitializationException, so no BlockSampleRate can exist unless the
        /// check passed.
        /// </summary>
        static BlockSampleRate()
        {
            LicenseManager.Validate(typeof(Miratia.Licenses.LicensedComponents.CoreComponent));
        }
    }
}
