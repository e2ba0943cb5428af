/*
 * Holds the settings of an FRF filter as a FilterState subclass: a coefficient array and a
 * separate generated-coefficient array, ripple and over-ripple limits, channel-sync settings, a
 * maximum frequency and a fitness result. A static constructor runs before any constructor or
 * static access and gates the type behind a key-token comparison and a LicenseManager check. The
 * three-argument constructor is the one place that fixes the filter length, because FilterLength
 * has a private setter. The two coefficient properties hand the caller's array reference straight
 * through, so changing an array passed in or read back changes this state as well.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Miratia.Wisce.UI.Desktop;

namespace Miratia.Wisce.UI.Desktop
{
    /// <summary>
    /// LicenseManager.Validate in the static constructor asks the provider type named here whether
    /// this class may be used.
    /// </summary>
    [LicenseProvider(typeof(BADCPGJKAACBDIILLBLJELPPBOAGKJDOODIL.JOCMPCGFDFNBLDDGEJCMANEGLMDIJIMEHGIO))]
    public class FRFFilterState : FilterState
    {
        /// <summary>
        /// Backing array for Coefficients; it stays null until that setter runs, since neither
        /// constructor allocates it.
        /// </summary>
        private double[] coefficients;
        /// <summary>
        /// Backing array for GeneratedCoefficients, held apart from coefficients so that both sets
        /// can exist at once.
        /// </summary>
        private double[] generatedCoefficients;
        private bool channelSync;
        private bool responseLoaded;
        private string channelSyncName;
        private double maxRipple;
        private double minRipple;
        private double maxOverRipple;
        private double minOverRipple;
        private int maxFrequency;
        private double fitnessResult;
        private bool stateChangePending;
        /// <summary>
        /// The default ripple band is symmetric about zero, from +1 down to -1.
        /// </summary>
        private const double DefaultMaxRipple = 1d;
        private const double DefaultMinRipple = -1d;
        /// <summary>
        /// The over-ripple defaults form a much narrower symmetric band, from +0.0045 down to
        /// -0.0045.
        /// </summary>
        private const double DefaultMaxOverRipple = 0.0045;
        private const double DefaultMinOverRipple = -0.0045;

        /// <summary>
        /// Leaves FilterLength and maxFrequency at 0 and both coefficient arrays null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FRFFilterState()
        {
        }

        /// <summary>
        /// A state for an FRF filter of the given order (its length), up to maxFrequency.
        /// </summary>
        public FRFFilterState(int sampleRate, int maxFrequency, int order)
        {
            // Writes the field directly rather than going through the MaxFrequency property, so
            // that setter does not run during construction.
            this.maxFrequency = maxFrequency;
            // The order becomes the filter length, so an order of 128 gives FilterLength 128.
            FilterLength = order;
        }

        public int FilterLength { get; private set; }

        /// <summary>
        /// The custom filter file the state was loaded from.
        /// </summary>
        public string CustomFileName { get; set; }

        /// <summary>
        /// Set once the filter has been processed with this state.
        /// </summary>
        public bool ProcessCompleted { get; set; }

        /// <summary>
        /// Overrides the FilterState member. As written it returns null rather than an empty array,
        /// so a caller that loops over the result must check for null first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int[][] GetRegisterChanges()
        {
            return default(int[][]);
        }

        /// <summary>
        /// Runs once, before the first instance or static access. It calls an initialising helper,
        /// turns the assembly's public-key token into Base64, passes that with a short tag to a
        /// second helper and compares the result with a fixed string. On a mismatch the loop below
        /// keeps calling a third helper and never leaves on its own. On a match
        /// LicenseManager.Validate runs. If anything here throws, the runtime reports a
        /// TypeInitializationException on this and every later use of the type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static FRFFilterState()
        {
            OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC.HLEDDABBIKOJJOEPGNGPJKJBCBLAHOHOOOJK.JEHODLCGDKCHELOOICFFNMFKAKMEBCBBKJLO();
            if (OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC.HLEDDABBIKOJJOEPGNGPJKJBCBLAHOHOOOJK.MPKHFLFKMMNINMNAGKFOAKGFOBHEEHNNCBJK(Convert.ToBase64String(typeof(FRFFilterState).Assembly.GetName().GetPublicKeyToken()), "Lc") != "KhXiAQQdOmhvWh9U/eU6yOEd597Zpvyx19u+/l3mzDg=")
            {
                while (true)
                {
                    OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC.HLEDDABBIKOJJOEPGNGPJKJBCBLAHOHOOOJK.ce4DmfsmSrOT856tDgfrkMb();
                }
            }
            LicenseManager.Validate(typeof(FRFFilterState));
        }

        public bool ChannelSync
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public string ChannelSyncName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(string);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public double MaxRipple
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(double);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public double MinRipple
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(double);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public double MaxOverRipple
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(double);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public double MinOverRipple
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(double);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public int MaxFrequency
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(int);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public double FitnessResult
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(double);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public bool ResponseLoaded
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        /// <summary>
        /// The getter and setter pass the reference through with no copy and no length check
        /// against FilterLength.
        /// </summary>
        public double[] Coefficients
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return coefficients;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                coefficients = value;
            }
        }
        /// <summary>
        /// Like Coefficients, this stores and returns the caller's array reference unchanged.
        /// </summary>
        public double[] GeneratedCoefficients
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return generatedCoefficients;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                generatedCoefficients = value;
            }
        }
        /// <summary>
        /// As written, GetCoefficient and SetCoefficient do not touch the coefficients array;
        /// Coefficients is the member that reads and writes it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetCoefficient(int index)
        {
            return default(double);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCoefficient(int index, double coefficient)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TriggerStateChangedEvent()
        {
        }



    }
}
