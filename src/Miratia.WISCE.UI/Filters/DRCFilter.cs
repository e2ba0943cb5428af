/*
 * The DRC limiter of a device, on the device's registers: each setting the DRC panel tunes is a
 * field of the device's register map named DRC_ and the setting in capitals with underscores
 * between words (PositivePeakLevel in DRC_POSITIVE_PEAK_LEVEL, SelectedBand in DRC_SELECTED_BAND).
 * Reading a setting reads its field from the device; setting it writes the field to the device.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Miratia.WISCE.Common;
using Miratia.WISCE.Common.Filters;
using Miratia.WISCE.Common.ICore;

namespace Miratia.WISCE.Filters
{
    /// <summary>
    /// Which band of a banded filter its settings registers address: the device shows and takes
    /// the settings of the band written to the band-select field. A change of the band raises
    /// SelectedBandChanged, after which every settings field reads the newly selected band; a
    /// change of a setting raises PropertyChanged.
    /// </summary>
    public class BandingAssignment : INotifyPropertyChanged
    {
        private readonly IDataRegion region;
        private readonly string prefix;

        public BandingAssignment(IDataRegion region, string prefix)
        {
            this.region = region;
            this.prefix = prefix;
        }

        public event EventHandler SelectedBandChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        public int SelectedBand
        {
            get { return Field(); }
            set
            {
                if (value == SelectedBand)
                    return;
                Write("SelectedBand", value);
                if (SelectedBandChanged != null)
                    SelectedBandChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// As many bands as the band-select field can name
        /// </summary>
        public int BandCount
        {
            get { return (int)Element("SelectedBand").MaxValue + 1; }
        }

        private IDataElement Element(string setting)
        {
            return region.GetElement(prefix + Regex.Replace(setting, "(?<=.)([A-Z])", "_$1").ToUpperInvariant());
        }

        private void Write(string setting, int value)
        {
            IDataElement element = Element(setting);
            element.UserValue = (ulong)value;
            element.Write();
        }

        protected int Field([CallerMemberName] string setting = null)
        {
            return (int)Element(setting).Read();
        }

        protected void Field(int value, [CallerMemberName] string setting = null)
        {
            Write(setting, value);
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(setting));
        }
    }

    public class DRCFilter : BandingAssignment, IDRCFilter
    {
        public DRCFilter(IDataRegion region)
            : base(region, "DRC_")
        {
        }

        public bool Enabled { get { return Field() != 0; } set { Field(value ? 1 : 0); } }
        public int PositivePeakLevel { get { return Field(); } set { Field(value); } }
        public int PositiveAttackTime { get { return Field(); } set { Field(value); } }
        public int PositiveReleaseTime { get { return Field(); } set { Field(value); } }
        public int PositiveHoldTime { get { return Field(); } set { Field(value); } }
        public int PositiveSlopeVar { get { return Field(); } set { Field(value); } }
        public int PositiveFlatStopLimit { get { return Field(); } set { Field(value); } }
        public int NegativePeakLevel { get { return Field(); } set { Field(value); } }
        public int NegativeAttackTime { get { return Field(); } set { Field(value); } }
        public int NegativeReleaseTime { get { return Field(); } set { Field(value); } }
        public int NegativeHoldTime { get { return Field(); } set { Field(value); } }
        public int NegativeSlopeVar { get { return Field(); } set { Field(value); } }
        public int NegativeFlatStopLimit { get { return Field(); } set { Field(value); } }
        public bool AnalogueAoutHeadroomEnabled { get { return Field() != 0; } set { Field(value ? 1 : 0); } }

        /// <summary>
        /// Holds nothing beyond the device's fields
        /// </summary>
        public void Dispose()
        {
        }

        private static Exception NoCompressor()
        {
            return new NotSupportedException("The DRC limiter has no compressor settings");
        }

        // The compressor half of IDRCFilter (knees, compression, gains, noise gate, quick release,
        // signal detect, paths) is another DRC's: the limiter has none of it.
        double IDRCFilter.KneeStep => throw NoCompressor();
        double IDRCFilter.Knee2Step => throw NoCompressor();
        double IDRCFilter.Knee2HysteresisStep => throw NoCompressor();
        double IDRCFilter.StartupGainStep => throw NoCompressor();
        double IDRCFilter.MinKneeInputLevel => throw NoCompressor();
        double IDRCFilter.MaxKneeInputLevel => throw NoCompressor();
        double IDRCFilter.MinKneeOutputLevel => throw NoCompressor();
        double IDRCFilter.MaxKneeOutputLevel => throw NoCompressor();
        double IDRCFilter.MinKnee2InputLevel => throw NoCompressor();
        double IDRCFilter.MaxKnee2InputLevel => throw NoCompressor();
        double IDRCFilter.MinKnee2OutputLevel => throw NoCompressor();
        double IDRCFilter.MaxKnee2OutputLevel => throw NoCompressor();
        double IDRCFilter.MinKnee2HysteresisLevel => throw NoCompressor();
        double IDRCFilter.MaxKnee2HysteresisLevel => throw NoCompressor();
        double IDRCFilter.MinStartupGain => throw NoCompressor();
        double IDRCFilter.MaxStartupGain => throw NoCompressor();
        int IDRCFilter.MinNoiseGateExpansion => throw NoCompressor();
        int IDRCFilter.MaxNoiseGateExpansion => throw NoCompressor();
        int IDRCFilter.MaxHiCompFieldValue => throw NoCompressor();
        int IDRCFilter.MaxHiComp => throw NoCompressor();
        int IDRCFilter.MaxLoCompFieldValue => throw NoCompressor();
        int IDRCFilter.MaxLoComp => throw NoCompressor();
        int IDRCFilter.InfiniteCompression => throw NoCompressor();
        int IDRCFilter.MaxNgExpFieldValue => throw NoCompressor();
        int IDRCFilter.MaxNgExp => throw NoCompressor();
        int IDRCFilter.MinNgMinGain => throw NoCompressor();
        int IDRCFilter.MaxNgMinGain => throw NoCompressor();
        int IDRCFilter.NgMinGainStep => throw NoCompressor();
        string IDRCFilter.GetName() => throw NoCompressor();
        List<UInt32> IDRCFilter.GetCoefficientRegisters() => throw NoCompressor();
        UInt32 IDRCFilter.GetID() => throw NoCompressor();
        string IDRCFilter.GetFilterChangeTopic() => throw NoCompressor();
        bool IDRCFilter.HasSecondKnee() => throw NoCompressor();
        bool IDRCFilter.HasDRCPathSelection() => throw NoCompressor();
        bool IDRCFilter.HasStartupGain() => throw NoCompressor();
        bool IDRCFilter.HasGainSmoothingSettings() => throw NoCompressor();
        bool IDRCFilter.HasSignalDetectSettings() => throw NoCompressor();
        bool IDRCFilter.HasAdvancedNoiseGateSettings() => throw NoCompressor();
        bool IDRCFilter.HasAdvancedSecondKneeSettings() => throw NoCompressor();
        bool IDRCFilter.HasGlobalDRCEnable() => throw NoCompressor();
        bool IDRCFilter.HasIndependentDRCEnables() => throw NoCompressor();
        bool IDRCFilter.HasDRCEnableOnDRCPaths() => throw NoCompressor();
        bool IDRCFilter.HasCommonDRCEnableOnADCPath() => throw NoCompressor();
        bool IDRCFilter.HasIndependentDRCEnablesOnADCPath() => throw NoCompressor();
        bool IDRCFilter.HasCommonDRCEnableOnDACPath() => throw NoCompressor();
        bool IDRCFilter.HasIndependentDRCEnablesOnDACPath() => throw NoCompressor();
        void IDRCFilter.GetGainAttackRateFieldValueRange(ref uint minValue, ref uint maxValue) => throw NoCompressor();
        void IDRCFilter.GetGainDecayRateFieldValueRange(ref uint minValue, ref uint maxValue) => throw NoCompressor();
        void IDRCFilter.GetQuickReleaseThresholdFieldValueRange(ref uint minValue, ref uint maxValue) => throw NoCompressor();
        void IDRCFilter.GetQuickReleaseDecayRateFieldValueRange(ref uint minValue, ref uint maxValue) => throw NoCompressor();
        void IDRCFilter.GetRMSModeThresholdFieldValueRange(ref uint minValue, ref uint maxValue) => throw NoCompressor();
        void IDRCFilter.GetPeakModeThresholdFieldValueRange(ref uint minValue, ref uint maxValue) => throw NoCompressor();
        WM_RESULT IDRCFilter.FieldValueToGainAttackRate(int fieldValue, ref double attackRate, ref string attackRateString) => throw NoCompressor();
        WM_RESULT IDRCFilter.FieldValueToGainDecayRate(int fieldValue, ref double decayRate, ref string decayRateString) => throw NoCompressor();
        WM_RESULT IDRCFilter.FieldValueToQuickReleaseThreshold(int fieldValue, ref double threshold, ref string thresholdString) => throw NoCompressor();
        WM_RESULT IDRCFilter.FieldValueToQuickReleaseDecayRate(int fieldValue, ref double decayRate, ref string decayRateString) => throw NoCompressor();
        WM_RESULT IDRCFilter.FieldValueToRMSModeThreshold(int fieldValue, ref double threshold, ref string thresholdString) => throw NoCompressor();
        WM_RESULT IDRCFilter.FieldValueToPeakModeThreshold(int fieldValue, ref double threshold, ref string thresholdString) => throw NoCompressor();
        double IDRCFilter.GetKneeInputLevel() => throw NoCompressor();
        double IDRCFilter.GetKneeOutputLevel() => throw NoCompressor();
        double IDRCFilter.GetKnee2InputLevel() => throw NoCompressor();
        double IDRCFilter.GetKnee2OutputLevel() => throw NoCompressor();
        int IDRCFilter.GetUpperCompression() => throw NoCompressor();
        int IDRCFilter.GetLowerCompression() => throw NoCompressor();
        bool IDRCFilter.IsNoiseGateEnabled() => throw NoCompressor();
        bool IDRCFilter.IsKnee2OutputEnabled() => throw NoCompressor();
        int IDRCFilter.GetNoiseGateExpansion() => throw NoCompressor();
        int IDRCFilter.GetMaxGain() => throw NoCompressor();
        int IDRCFilter.GetMinGain() => throw NoCompressor();
        int IDRCFilter.GetNgMinGain() => throw NoCompressor();
        double IDRCFilter.GetStartupGain() => throw NoCompressor();
        int IDRCFilter.GetGainAttackRate() => throw NoCompressor();
        int IDRCFilter.GetGainDecayRate() => throw NoCompressor();
        bool IDRCFilter.IsKnee2HysteresisEnabled() => throw NoCompressor();
        double IDRCFilter.GetKnee2HysteresisLevel() => throw NoCompressor();
        bool IDRCFilter.IsQuickReleaseEnabled() => throw NoCompressor();
        int IDRCFilter.GetQuickReleaseThreshold() => throw NoCompressor();
        int IDRCFilter.GetQuickReleaseDecayRate() => throw NoCompressor();
        bool IDRCFilter.IsGainSmoothingEnabled() => throw NoCompressor();
        bool IDRCFilter.IsGainSmoothingHysteresisEnabled() => throw NoCompressor();
        DRCGainSmoothingHysteresisLevel IDRCFilter.GetGainSmoothingHysteresisLevel() => throw NoCompressor();
        bool IDRCFilter.IsNoiseGateQuickReleaseEnabled() => throw NoCompressor();
        bool IDRCFilter.IsNoiseGateGainSmoothingEnabled() => throw NoCompressor();
        bool IDRCFilter.IsAnticlipEnabled() => throw NoCompressor();
        bool IDRCFilter.IsDRCEnabled(EnableType enableType, DRCAudioChannel channel) => throw NoCompressor();
        bool IDRCFilter.IsSignalDetectEnabled() => throw NoCompressor();
        DRCSignalDetectMode IDRCFilter.GetSignalDetectMode() => throw NoCompressor();
        int IDRCFilter.GetRMSModeThreshold() => throw NoCompressor();
        int IDRCFilter.GetPeakModeThreshold() => throw NoCompressor();
        Path IDRCFilter.GetDRCPath() => throw NoCompressor();
        WM_RESULT IDRCFilter.SetKneeInputLevel(double level) => throw NoCompressor();
        WM_RESULT IDRCFilter.SetKneeOutputLevel(double level) => throw NoCompressor();
        WM_RESULT IDRCFilter.SetKnee(double inputLevel, double outputLevel) => throw NoCompressor();
        WM_RESULT IDRCFilter.SetKnee2InputLevel(double level) => throw NoCompressor();
        WM_RESULT IDRCFilter.SetKnee2OutputLevel(double level) => throw NoCompressor();
        WM_RESULT IDRCFilter.SetKnee2(double inputLevel, double outputLevel) => throw NoCompressor();
        WM_RESULT IDRCFilter.SetUpperCompression(int compression) => throw NoCompressor();
        WM_RESULT IDRCFilter.SetLowerCompression(int compression) => throw NoCompressor();
        WM_RESULT IDRCFilter.EnableNoiseGate(bool enable) => throw NoCompressor();
        WM_RESULT IDRCFilter.EnableKnee2Output(bool enable) => throw NoCompressor();
        WM_RESULT IDRCFilter.SetNoiseGateExpansion(int expansion) => throw NoCompressor();
        WM_RESULT IDRCFilter.SetMaxGain(int gain) => throw NoCompressor();
        WM_RESULT IDRCFilter.SetMinGain(int gain) => throw NoCompressor();
        WM_RESULT IDRCFilter.SetNgMinGain(int gain) => throw NoCompressor();
        WM_RESULT IDRCFilter.SetStartupGain(double val) => throw NoCompressor();
        WM_RESULT IDRCFilter.SetGainAttackRate(int fieldValue) => throw NoCompressor();
        WM_RESULT IDRCFilter.SetGainDecayRate(int fieldValue) => throw NoCompressor();
        WM_RESULT IDRCFilter.EnableKnee2Hysteresis(bool enable) => throw NoCompressor();
        WM_RESULT IDRCFilter.SetKnee2HysteresisLevel(double hysteresisLevel) => throw NoCompressor();
        WM_RESULT IDRCFilter.EnableQuickRelease(bool enable) => throw NoCompressor();
        WM_RESULT IDRCFilter.SetQuickReleaseThreshold(int fieldValue) => throw NoCompressor();
        WM_RESULT IDRCFilter.SetQuickReleaseDecayRate(int fieldValue) => throw NoCompressor();
        WM_RESULT IDRCFilter.EnableGainSmoothing(bool enable) => throw NoCompressor();
        WM_RESULT IDRCFilter.EnableGainSmoothingHysteresis(bool enable) => throw NoCompressor();
        WM_RESULT IDRCFilter.SetGainSmoothingHysteresisLevel(DRCGainSmoothingHysteresisLevel level) => throw NoCompressor();
        WM_RESULT IDRCFilter.EnableNoiseGateQuickRelease(bool enable) => throw NoCompressor();
        WM_RESULT IDRCFilter.EnableNoiseGateGainSmoothing(bool enable) => throw NoCompressor();
        WM_RESULT IDRCFilter.EnableAnticlip(bool enable) => throw NoCompressor();
        WM_RESULT IDRCFilter.EnableDRC(EnableType enableType, DRCAudioChannel channel, bool enable) => throw NoCompressor();
        WM_RESULT IDRCFilter.EnableSignalDetect(bool enable) => throw NoCompressor();
        WM_RESULT IDRCFilter.SetSignalDetectMode(DRCSignalDetectMode mode) => throw NoCompressor();
        WM_RESULT IDRCFilter.SetRMSModeThreshold(int fieldValue) => throw NoCompressor();
        WM_RESULT IDRCFilter.SetPeakModeThreshold(int fieldValue) => throw NoCompressor();
        WM_RESULT IDRCFilter.SetDRCPath(Path path) => throw NoCompressor();
        double IDRCFilter.GetOutputLevel(double inputLevel) => throw NoCompressor();
        void IDRCFilter.GetOutputLevels(double[] buffer, int buflen, double start, double end) => throw NoCompressor();
        int[] IDRCFilter.GetMaxGainTable() => throw NoCompressor();
        int[] IDRCFilter.GetMinGainTable() => throw NoCompressor();
        int[] IDRCFilter.GetUpperCompressionTable() => throw NoCompressor();
        int[] IDRCFilter.GetLowerCompressionTable() => throw NoCompressor();
    }
}
