/*
 * Models one sample rate domain of a ClockDomain, named by a rate field. It keeps the rate
 * DataElement, the raw uint register value, a notification topic and a table of modes, each mapped
 * to the data regions it relates. As an IElementListener it receives element changes.
 * RemoveEmptyModes prunes the mode table once it has been filled, and the private enum numbers 24
 * standard domains in three groups of eight.
 */
using System;
using System.Collections.Generic;
using Miratia.WISCE.Common;
using Miratia.WISCE.Common.ICore;
using System.ComponentModel;
using Miratia.WISCE.Plugins;

namespace Miratia.WISCE.Core
{
    [LicenseProvider(typeof(Miratia.Licenses.LicenseProviders.CoreLicenseProvider))]
    public class SampleRateDomain : IElementListener, IDisposable
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SampleRateDomain(ClockDomain clockDomain, string fieldName)
            
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Initialise()
        {
        }

        public virtual int SampleRate { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

        public virtual string FieldName { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

        public ClockDomain Parent { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string RateDomainName(uint rateRegVal)
        {
            return default(string);
        }

        public string NotificationTopic { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void NotifyElementChange(object sender)
        {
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
        private int ReadSampleRate()
        {
            return default(int);
        }

        /// <summary>
        /// Removes the sample rate modes that relate no data region.
        /// </summary>
        internal void RemoveEmptyModes()
        {
            // The loop runs over a copy of the keys, so removing entries does not change the
            // collection being enumerated. For example, with 8K Mode mapped to one region and 16K
            // Mode to none, only 8K Mode is left afterwards.
            foreach (string mode in new List<string>(modes.Keys))
                if (modes[mode].Count == 0)
                    modes.Remove(mode);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Dispose()
        {
        }

        private ClockDomain parent;
        private DataRegion region;
        private string fieldName;
        private DataElement rateElement;
        /// <summary>
        /// Unsigned, matching the uint that RateDomainName takes.
        /// </summary>
        private uint rateRegisterValue;
        private string notificationTopic;
        /// <summary>
        /// The domain's sample rate modes (e.g. 8K Mode), each with the data regions it relates.
        /// </summary>
        private Dictionary<string, List<DataRegion>> modes = new Dictionary<string, List<DataRegion>>();
        /// <summary>
        /// With no explicit values, the members number 0 to 23 in declaration order: SAMPLE_RATE_1
        /// is 0, ASYNC_SAMPLE_RATE_1 is 8 and ASYNC2_SAMPLE_RATE_1 is 16. Inserting or reordering a
        /// member shifts every later value and any int cast made from them.
        /// </summary>
        private enum StandardRateDomain
        {
            SAMPLE_RATE_1,
            SAMPLE_RATE_2,
            SAMPLE_RATE_3,
            SAMPLE_RATE_4,
            SAMPLE_RATE_5,
            SAMPLE_RATE_6,
            SAMPLE_RATE_7,
            SAMPLE_RATE_8,
            ASYNC_SAMPLE_RATE_1,
            ASYNC_SAMPLE_RATE_2,
            ASYNC_SAMPLE_RATE_3,
            ASYNC_SAMPLE_RATE_4,
            ASYNC_SAMPLE_RATE_5,
            ASYNC_SAMPLE_RATE_6,
            ASYNC_SAMPLE_RATE_7,
            ASYNC_SAMPLE_RATE_8,
            ASYNC2_SAMPLE_RATE_1,
            ASYNC2_SAMPLE_RATE_2,
            ASYNC2_SAMPLE_RATE_3,
            ASYNC2_SAMPLE_RATE_4,
            ASYNC2_SAMPLE_RATE_5,
            ASYNC2_SAMPLE_RATE_6,
            ASYNC2_SAMPLE_RATE_7,
            ASYNC2_SAMPLE_RATE_8
        }

        /// <summary>
        /// Runs once before the type is first used; a failed license check leaves SampleRateDomain
        /// unusable.
        /// </summary>
        static SampleRateDomain()
        {
            LicenseManager.Validate(typeof(Miratia.Licenses.LicensedComponents.CoreComponent));
        }
    }
}
