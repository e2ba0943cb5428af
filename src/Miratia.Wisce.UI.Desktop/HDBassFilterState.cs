/*
 * Holds the parameters of an HD bass filter stage as a FilterState subclass: a centre frequency, a
 * bandwidth, a gain and a pregain. As in the other filter states here, a static constructor gates
 * the type behind a key-token comparison and a LicenseManager check before any instance can be
 * created or any static member used.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Miratia.Wisce.UI.Desktop;

namespace Miratia.Wisce.UI.Desktop
{
    [LicenseProvider(typeof(BADCPGJKAACBDIILLBLJELPPBOAGKJDOODIL.JOCMPCGFDFNBLDDGEJCMANEGLMDIJIMEHGIO))]
    public class HDBassFilterState : FilterState
    {
        /// <summary>
        /// The centre frequency and both gains are ints while the bandwidth is a double, so only
        /// the bandwidth can hold a fractional value.
        /// </summary>
        private int centreFrequency;
        private double bandwidth;
        private int gain;
        private int pregain;
        /// <summary>
        /// As written, this override returns null, so callers must check for null before using the
        /// result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int[][] GetRegisterChanges()
        {
            return default(int[][]);
        }

        /// <summary>
        /// Runs once before first use. A key-token mismatch keeps it looping, and a failed
        /// LicenseManager.Validate throws, which makes every use of the type fail with
        /// TypeInitializationException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static HDBassFilterState()
        {
            OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC.HLEDDABBIKOJJOEPGNGPJKJBCBLAHOHOOOJK.JEHODLCGDKCHELOOICFFNMFKAKMEBCBBKJLO();
            if (OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC.HLEDDABBIKOJJOEPGNGPJKJBCBLAHOHOOOJK.MPKHFLFKMMNINMNAGKFOAKGFOBHEEHNNCBJK(Convert.ToBase64String(typeof(HDBassFilterState).Assembly.GetName().GetPublicKeyToken()), "Ld") != "Gr8Dck42MG+UdSaGa9Pngx/NsY09NHY23ENmApCQDSA=")
            {
                while (true)
                {
                    OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC.HLEDDABBIKOJJOEPGNGPJKJBCBLAHOHOOOJK.ce4DmfsmSrOT856tDgfrkMb();
                }
            }
            LicenseManager.Validate(typeof(HDBassFilterState));
        }

        public int CentreFrequency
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
        public double Bandwidth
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
        public int Gain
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
        public int Pregain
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

        /// <summary>
        /// This is the only constructor, so every field starts at its default: 0 for the ints and
        /// 0.0 for the bandwidth.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HDBassFilterState()
        {
        }
    }
}
