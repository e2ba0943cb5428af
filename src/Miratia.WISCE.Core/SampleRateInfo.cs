/*
 * Describes a standard sample rate as a StandardSampleRate id paired with a frequency in an int.
 * Static lookups go by id, register value or frequency, backed by one static table keyed by id,
 * which has its own build and cleanup methods. CleanupData and BuildLookupTable act on shared
 * static state, so they affect every caller at once.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Miratia.WISCE.Core
{
    [LicenseProvider(typeof(Miratia.Licenses.LicenseProviders.CoreLicenseProvider))]
    public class SampleRateInfo
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SampleRateInfo(StandardSampleRate rate, int frequency)
            
        {
        }

        public StandardSampleRate Rate { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

        public uint RegisterValue { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

        public int Frequency { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static SampleRateInfo LookupByID(StandardSampleRate ID)
        {
            return default(SampleRateInfo);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static SampleRateInfo LookupByRegVal(uint registerValue)
        {
            return default(SampleRateInfo);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static SampleRateInfo LookupByFrequency(int frequency)
        {
            return default(SampleRateInfo);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int LookupFrequency(uint registerValue)
        {
            return default(int);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void CleanupData()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void BuildLookupTable()
        {
        }

        /// <summary>
        /// Per-instance pair kept for the Rate and Frequency properties; each object stands for a
        /// single rate.
        /// </summary>
        private StandardSampleRate sampleRate;
        private int sampleFrequency;
        /// <summary>
        /// Static, so one table is shared by every instance and thread. Dictionary keys are unique,
        /// so each StandardSampleRate maps to at most one SampleRateInfo.
        /// </summary>
        private static Dictionary<StandardSampleRate, SampleRateInfo> ratesById;

        /// <summary>
        /// The license check runs in the static constructor, so it happens once and before any
        /// static lookup can be called.
        /// </summary>
        static SampleRateInfo()
        {
            LicenseManager.Validate(typeof(Miratia.Licenses.LicensedComponents.CoreComponent));
        }
    }
}
