/*
 * Holds the settings of a two-band compressor-style filter as a FilterState subclass. It keeps
 * lower, crossover and upper frequencies, per-band gain, post-gain, attack and decay values, an
 * analogue gain, a maximum RMS output, an output level and an RMS flag. The per-band values are
 * reached through get and set methods that take a band number rather than through properties.
 * Attack and decay each have two ways in: a double value and an int slider position, with public
 * members to convert between the two forms. A static constructor gates first use of the type
 * behind a key-token comparison and a LicenseManager check.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Miratia.Wisce.UI.Desktop
{
    [LicenseProvider(typeof(BADCPGJKAACBDIILLBLJELPPBOAGKJDOODIL.JOCMPCGFDFNBLDDGEJCMANEGLMDIJIMEHGIO))]
    public class MBCFilterState : FilterState
    {
        /// <summary>
        /// The lower, crossover and upper frequencies together describe how the spectrum is split
        /// between the two bands.
        /// </summary>
        private double lowerCutoffFrequency;
        private double crossoverFrequency;
        private double upperCutoffFrequency;
        /// <summary>
        /// The number of bands is fixed at two and is private, so callers must keep band arguments
        /// within range themselves.
        /// </summary>
        private const int BandCount = 2;
        /// <summary>
        /// Gains and post-gains are ints, while attacks and decays are doubles; each array holds
        /// one entry per band.
        /// </summary>
        private int[] gains;
        private int[] postGains;
        private double[] attacks;
        private double[] decays;
        private double analogueGain;
        /// <summary>
        /// The output level has no public property, so only code in this class can read or change
        /// it.
        /// </summary>
        private double maxRmsOutput;
        private double outputLevel;
        /// <summary>
        /// Backing field for IsRMS, whose name differs only in letter case.
        /// </summary>
        private bool isRms;
        /// <summary>
        /// As written, this returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int[][] GetRegisterChanges()
        {
            return default(int[][]);
        }

        public double LowerCutoffFrequency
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
        public double CrossoverFrequency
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
        public double UpperCutoffFrequency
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
        public bool IsRMS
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
        public double AnalogueGain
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
        public double MaxRmsOutput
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
        /// <summary>
        /// Each per-band accessor takes the band number first. Gains and post-gains use ints, and
        /// attack and decay use doubles.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetGain(int band)
        {
            return default(int);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetGain(int band, int value)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetPostGain(int band)
        {
            return default(int);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPostGain(int band, int value)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetAttack(int band)
        {
            return default(double);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetAttack(int band, double value)
        {
        }

        /// <summary>
        /// These slider methods handle attack and decay as int positions, while GetAttack,
        /// SetAttack, GetDecay and SetDecay handle the double form of the same setting.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetAttackSliderValue(int band)
        {
            return default(int);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetAttackFromSlider(int band, int sliderValue)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetDecay(int band)
        {
            return default(double);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDecay(int band, double value)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetDecaySliderValue(int band)
        {
            return default(int);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDecayFromSlider(int band, int sliderValue)
        {
        }

        /// <summary>
        /// This method and SliderValueToAttackDecay are public with mirrored signatures, double to
        /// int here and int to double below, so UI code can call them directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int AttackDecayToSliderValue(double value)
        {
            return default(int);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double SliderValueToAttackDecay(int sliderValue)
        {
            return default(double);
        }

        /// <summary>
        /// This is the only constructor. The per-band arrays start as null because no initializer
        /// allocates them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MBCFilterState()
        {
        }

        /// <summary>
        /// Runs once before first use. A key-token mismatch keeps it looping, and a failed
        /// LicenseManager.Validate throws, so every later use of MBCFilterState fails with
        /// TypeInitializationException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static MBCFilterState()
        {
            OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC.HLEDDABBIKOJJOEPGNGPJKJBCBLAHOHOOOJK.JEHODLCGDKCHELOOICFFNMFKAKMEBCBBKJLO();
            if (OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC.HLEDDABBIKOJJOEPGNGPJKJBCBLAHOHOOOJK.MPKHFLFKMMNINMNAGKFOAKGFOBHEEHNNCBJK(Convert.ToBase64String(typeof(MBCFilterState).Assembly.GetName().GetPublicKeyToken()), "Hf") != "ln7hQdP4DO4zuSfkhFuN425KNPsj3hzpr+h8fh0OJsg=")
            {
                while (true)
                {
                    OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC.HLEDDABBIKOJJOEPGNGPJKJBCBLAHOHOOOJK.ce4DmfsmSrOT856tDgfrkMb();
                }
            }
            LicenseManager.Validate(typeof(MBCFilterState));
        }

    }

}
