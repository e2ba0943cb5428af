/*
 * Holds the settings of a first- or second-order low-pass or high-pass filter as a FilterState
 * subclass. The settings are a cutoff frequency bounded by a minimum and maximum, a mode, an
 * order, and two flags that say whether mode and order may be chosen. The public constructor takes
 * mode and order as plain ints that correspond to the nested enums. As in the other filter states,
 * a static constructor gates first use of the type behind a key-token comparison and a
 * LicenseManager check.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Miratia.Wisce.UI.Desktop;

namespace Miratia.Wisce.UI.Desktop
{
    [LicenseProvider(typeof(BADCPGJKAACBDIILLBLJELPPBOAGKJDOODIL.JOCMPCGFDFNBLDDGEJCMANEGLMDIJIMEHGIO))]
    public class LowHighPassFilterState : FilterState
    {
        private double cutoffFrequency;
        /// <summary>
        /// Stored as the nested enums, although the public constructor receives both as ints.
        /// </summary>
        private LowHighPassFilterState.LHPFMode filterMode;
        private LowHighPassFilterState.LHPFOrder filterOrder;
        /// <summary>
        /// These flags have getters but no setters, so only code inside this class can change them.
        /// </summary>
        private bool hasSelectableMode;
        private bool hasSelectableOrder;
        /// <summary>
        /// Bounds meant for CutoffFrequency, kept alongside it.
        /// </summary>
        private double minCutoffFrequency;
        private double maxCutoffFrequency;
        /// <summary>
        /// LowPass is 0 and HighPass is 1, so the int passed to the public constructor casts
        /// directly to this enum.
        /// </summary>
        public enum LHPFMode
        {
            LowPass,
            HighPass
        }

        /// <summary>
        /// Numbering starts at 1, so FirstOrder is 1 and SecondOrder is 2, matching the filter
        /// order itself. The value 0, which default(LHPFOrder) yields, matches no member.
        /// </summary>
        public enum LHPFOrder
        {
            FirstOrder = 1,
            SecondOrder
        }

        /// <summary>
        /// Protected, so only derived classes can build an instance without giving a mode and
        /// order.
        /// </summary>
        protected LowHighPassFilterState()
        {
        }

        /// <summary>
        /// The ints correspond to the enum values, for example (1, 2, …) for a second-order
        /// high-pass.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LowHighPassFilterState(int filterMode, int filterOrder, bool hasSelectableMode, bool hasSelectableOrder)
        {
        }

        public double MinCutoffFrequency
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
        public double MaxCutoffFrequency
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
        public bool HasSelectableMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }
        public bool HasSelectableOrder
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }
        public double CutoffFrequency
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
        public LowHighPassFilterState.LHPFMode FilterMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(LowHighPassFilterState.LHPFMode);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public LowHighPassFilterState.LHPFOrder FilterOrder
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(LowHighPassFilterState.LHPFOrder);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// As written, this returns null rather than an array of changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int[][] GetRegisterChanges()
        {
            return default(int[][]);
        }

        /// <summary>
        /// Runs once before first use. A key-token mismatch keeps it looping, and a failed
        /// LicenseManager.Validate throws, so no instance or static access on this type can go
        /// ahead until it completes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static LowHighPassFilterState()
        {
            OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC.HLEDDABBIKOJJOEPGNGPJKJBCBLAHOHOOOJK.JEHODLCGDKCHELOOICFFNMFKAKMEBCBBKJLO();
            if (OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC.HLEDDABBIKOJJOEPGNGPJKJBCBLAHOHOOOJK.MPKHFLFKMMNINMNAGKFOAKGFOBHEEHNNCBJK(Convert.ToBase64String(typeof(LowHighPassFilterState).Assembly.GetName().GetPublicKeyToken()), "ce") != "Jss9hSyFg2SSeEy7chwhoyFWyckeDmYIpb1NJvdttwY=")
            {
                while (true)
                {
                    OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC.HLEDDABBIKOJJOEPGNGPJKJBCBLAHOHOOOJK.ce4DmfsmSrOT856tDgfrkMb();
                }
            }
            LicenseManager.Validate(typeof(LowHighPassFilterState));
        }

    }

}
