/*
 * Filter-state models and calibration pages for a desktop UI: four classes derive from
 * filter-state bases, a static helper declares a winmm import, and two Windows Forms pages derive
 * from VssCalibrationBase and take a VssFilterState through UpdateState. VssFilterState also
 * declares XML load and save members, with private helpers that read values from an XmlNode or
 * write them to an XmlWriter. All seven types carry a LicenseProvider attribute and a static
 * constructor that gates first use the same way: initialize the guard, check a hash of the
 * assembly's public key token, then ask LicenseManager for a license.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Miratia.Wisce.UI.Desktop
{

    /// <summary>
    /// LicenseManager.Validate in the static constructor below reads this attribute to find the
    /// provider it asks for a license, so the attribute and that call go together on every type
    /// here.
    /// </summary>
    [LicenseProvider(typeof(Protection.ProtectionLicenseProvider))]
    public class RetuneFilterState : FilterState
    {
        private double[] _coefficients;
        private int _upperThreshold;
        private int _lowerThreshold;
        private double _gain;
        private bool _lowFreqAttenuation;
        private double _headWidth;
        /// <summary>
        /// NoInlining stops the JIT from folding this member into its callers, so it always runs in
        /// its own stack frame; the explicit accessors and methods below carry the same attribute.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RetuneFilterState() : base()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int[][] GetRegisterChanges()
        {
            return default(int[][]);
        }

        public double[] Coefficients
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(double[]);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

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

        public int UpperThreshold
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

        public int LowerThreshold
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

        public double Gain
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
        /// The runtime runs a static constructor once, before the first instance is created or a
        /// static member is used; if it throws, that use and every later one raise
        /// TypeInitializationException, so nothing in the class works.
        /// </summary>
        static RetuneFilterState()
        {
            // Initialize runs before ComputeHash in every guarded class here; keep that order when
            // editing or copying the block.
            Protection.IntegrityGuard.Initialize();
            // The hash input is the Base64 form of the assembly's public key token together with a
            // two-letter argument, and the result must match a fixed string. The token comes from
            // the key the assembly is signed with, so signing with another key changes the input.
            // Each class has its own argument and expected value, so a copied block needs its own
            // pair.
            if (Protection.IntegrityGuard.ComputeHash(Convert.ToBase64String(typeof(RetuneFilterState).Assembly.GetName().GetPublicKeyToken()), "qh") != "gPAoeF+ZmU/iddTDqwmTQOTMEKk9uw0YSsvOc4X8Wnw=")
            {
                // If Halt returns, the loop calls it again, so on a mismatch control never reaches
                // license validation and the static constructor never finishes; other threads that
                // touch the type wait for that initialization too.
                while (true)
                {
                    Protection.IntegrityGuard.Halt();
                }
            }
            // Validate throws LicenseException when the provider grants no valid license. Thrown
            // from here, it reaches callers wrapped in TypeInitializationException on this use and
            // on every later one.
            LicenseManager.Validate(typeof(RetuneFilterState));
        }
    }

    [LicenseProvider(typeof(Protection.ProtectionLicenseProvider))]
    public class SoundStageHPFilterState : LowHighPassFilterState
    {
        static SoundStageHPFilterState()
        {
            Protection.IntegrityGuard.Initialize();
            // The check runs in the same order as RetuneFilterState's, with its own argument and
            // expected value, and ends in the same halt loop on a mismatch.
            if (Protection.IntegrityGuard.ComputeHash(Convert.ToBase64String(typeof(SoundStageHPFilterState).Assembly.GetName().GetPublicKeyToken()), "Ci") != "9zop4nvtCWt3LvSsIu/Kx00HF9J6xGvwZSLo+C22r1g=")
            {
                while (true)
                {
                    Protection.IntegrityGuard.Halt();
                }
            }
            // The license is checked only after the hash comparison has passed.
            LicenseManager.Validate(typeof(SoundStageHPFilterState));
        }
    }

    [LicenseProvider(typeof(Protection.ProtectionLicenseProvider))]
    public class ToneControlFilterState : EqFilterState
    {
        static ToneControlFilterState()
        {
            Protection.IntegrityGuard.Initialize();
            // The argument and the expected string belong to this class alone and must change
            // together.
            if (Protection.IntegrityGuard.ComputeHash(Convert.ToBase64String(typeof(ToneControlFilterState).Assembly.GetName().GetPublicKeyToken()), "mj") != "JtCRkEmCu53XU0oYXSbbLAMH0zdfytstEKSONvXiTY8=")
            {
                while (true)
                {
                    Protection.IntegrityGuard.Halt();
                }
            }
            LicenseManager.Validate(typeof(ToneControlFilterState));
        }
    }

    [LicenseProvider(typeof(Protection.ProtectionLicenseProvider))]
    public class VssFilterState : FilterState
    {
        private string _connectedDevice;
        private double _volume;
        private int _inputFilterHFCutoff;
        private double _headWidth;
        private double _listenerDistance;
        private double _speakerSeparation;
        private double _maxDCGainFactor;
        private int _hfCutoffFrequency;
        private int _crossoverFrequency;
        private double _bassDelay;
        private bool _enableBassBypass;
        private bool _enableInputFilter;
        private int _bassTrebleRatio;
        private bool _spectrumWhitening;
        private double _whiteningBalance;
        private double _whiteningAmount;
        private string _filename;

        /// <summary>
        /// An auto-property with a compiler-generated backing field, so it reads back exactly what
        /// was last written and does no work in its accessors.
        /// </summary>
        public double Cutoff { get; set; }

        /// <summary>
        /// Settings shown by the VSS properties dialog.
        /// </summary>
        public VssFilterType _Type { get; set; }
        public float _Threshold { get; set; }
        public int _Slope { get; set; }
        public int _StopBand { get; set; }
        public float _Roll { get; set; }
        public int _CornerFreq { get; set; }
        public float _Q { get; set; }
        public bool _CutoffVSS { get; set; }
        public bool _SpectrumVSS { get; set; }
        public bool _ThresholdVSS { get; set; }
        public float _MixPoint { get; set; }
        public float _PathOnePower { get; set; }
        public float _PathTwoPower { get; set; }
        public float _LfV36 { get; set; }
        public float _LfV12 { get; set; }
        public float _LfV6 { get; set; }
        public string _Description { get; set; }

        public string ConnectedDevice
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

        public double Volume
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

        public int InputFilterHFCutoff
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

        public double HeadWidth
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

        public double ListenerDistance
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

        public double SpeakerSeparation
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

        public double MaxDCGainFactor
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

        public int HFCutoffFrequency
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

        public int CrossoverFrequency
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

        public double BassDelay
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

        public bool EnableBassBypass
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(bool);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public bool EnableInputFilter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(bool);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public int BassTrebleRatio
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

        public bool SpectrumWhitening
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(bool);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public double WhiteningBalance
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

        public double WhiteningAmount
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

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadHandset3D(string filename)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveHandset3D(string filename)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int[][] GetRegisterChanges()
        {
            return default(int[][]);
        }

        /// <summary>
        /// This overload takes an XmlNode, and the other takes a file name. The compiler picks
        /// between them by the argument's static type: a string variable selects the file-name
        /// form. A bare null literal fits both reference types, so the call is ambiguous and will
        /// not compile without a cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadHandset3D(System.Xml.XmlNode node)
        {
        }

        /// <summary>
        /// The read helpers share the parameters (node, name) and differ in return type. C# cannot
        /// overload on return type alone, so each type has its own method name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetXmlInteger(System.Xml.XmlNode e, string s)
        {
            return default(int);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool GetXmlBoolean(System.Xml.XmlNode e, string s)
        {
            return default(bool);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetXmlString(System.Xml.XmlNode e, string s)
        {
            return default(string);
        }

        /// <summary>
        /// The three SetXmlElement overloads differ only in the third argument, and the compiler
        /// picks one from its static type. For example, SetXmlElement(w, "x", 3) binds to the int
        /// form and true binds to the bool form. A null literal can convert only to string, so it
        /// binds to the string form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetXmlElement(System.Xml.XmlWriter e, string s, int ab)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetXmlElement(System.Xml.XmlWriter e, string s, bool ab)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetXmlElement(System.Xml.XmlWriter e, string s, string ab)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return default(string);
        }

        /// <summary>
        /// Equals and GetHashCode are overridden together. Two objects that are equal must give the
        /// same hash code, or Dictionary and HashSet lookups will miss, so a change to one needs a
        /// matching change to the other.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            return default(bool);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            return default(int);
        }

        public string Comments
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

        [MethodImpl(MethodImplOptions.NoInlining)]
        public VssFilterState() : base()
        {
        }

        static VssFilterState()
        {
            Protection.IntegrityGuard.Initialize();
            // The gate for VssFilterState follows the same steps as the classes above, with its
            // own argument and expected value.
            if (Protection.IntegrityGuard.ComputeHash(Convert.ToBase64String(typeof(VssFilterState).Assembly.GetName().GetPublicKeyToken()), "Hk") != "5qazVfCx+Y7wk5m92pekPdPKC6psWuyiwEzcDK2KrTw=")
            {
                while (true)
                {
                    Protection.IntegrityGuard.Halt();
                }
            }
            LicenseManager.Validate(typeof(VssFilterState));
        }
    }

    [LicenseProvider(typeof(Protection.ProtectionLicenseProvider))]
    public static class SoundInfo
    {
        /// <summary>
        /// mciSendString comes from the Windows multimedia library. p0 is the command string, p1
        /// receives any text reply, p2 is the capacity of p1 in characters, and p3 is a window
        /// handle for notifications. It returns 0 on success and an MCI error code otherwise.
        /// </summary>
        [DllImport("winmm.dll")]
        private static extern uint mciSendString(string p0, System.Text.StringBuilder p1, int p2, IntPtr p3);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetSoundLength(string fileName)
        {
            return default(int);
        }

        static SoundInfo()
        {
            Protection.IntegrityGuard.Initialize();
            // SoundInfo is a static class, so this check runs before the first call to any of its
            // static methods.
            if (Protection.IntegrityGuard.ComputeHash(Convert.ToBase64String(typeof(SoundInfo).Assembly.GetName().GetPublicKeyToken()), "ol") != "9RAjF013dvq2E5jOYHBtS3iZH//n4v/0Op+tdnoU4LI=")
            {
                while (true)
                {
                    Protection.IntegrityGuard.Halt();
                }
            }
            LicenseManager.Validate(typeof(SoundInfo));
        }
    }

    [LicenseProvider(typeof(Protection.ProtectionLicenseProvider))]
    public class VssAlgorithmSelection : VssCalibrationBase
    {
        /// <summary>
        /// The container the Forms designer pattern uses to hold components created for the page.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ComboBox AlgorithmComboBox;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public VssAlgorithmSelection() : base()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void UpdateState(VssFilterState state)
        {
        }

        /// <summary>
        /// Passing disposing through to the base lets the base control do its own cleanup. Any
        /// cleanup added here should come before this call, while the control is still whole.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
        }

        static VssAlgorithmSelection()
        {
            Protection.IntegrityGuard.Initialize();
            // The guard for this page uses the same steps as the other types, with its own
            // argument and expected value.
            if (Protection.IntegrityGuard.ComputeHash(Convert.ToBase64String(typeof(VssAlgorithmSelection).Assembly.GetName().GetPublicKeyToken()), "xm") != "GUV1CvjQZiH0+VodBMKuqxm3KzGckC8Wy44p5xTdrmg=")
            {
                while (true)
                {
                    Protection.IntegrityGuard.Halt();
                }
            }
            LicenseManager.Validate(typeof(VssAlgorithmSelection));
        }
    }

    [LicenseProvider(typeof(Protection.ProtectionLicenseProvider))]
    public class VssBalanceCalibration : VssCalibrationBase
    {
        /// <summary>
        /// The fields are the designer container and the two controls the page holds.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button ButtonDefault;
        private System.Windows.Forms.TrackBar trackBar1;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public VssBalanceCalibration() : base()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void UpdateState(VssFilterState state)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
        }

        static VssBalanceCalibration()
        {
            Protection.IntegrityGuard.Initialize();
            // The same guard as the algorithm selection page, with its own argument and expected
            // value; the license is checked only if it passes.
            if (Protection.IntegrityGuard.ComputeHash(Convert.ToBase64String(typeof(VssBalanceCalibration).Assembly.GetName().GetPublicKeyToken()), "Tn") != "HhY8dklOFMiY/teHCLsMCTNP3CaJX6zSeuICGWw1kfA=")
            {
                while (true)
                {
                    Protection.IntegrityGuard.Halt();
                }
            }
            LicenseManager.Validate(typeof(VssBalanceCalibration));
        }
    }
}
