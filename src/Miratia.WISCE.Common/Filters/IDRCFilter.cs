using System;
using System.Collections.Generic;

using Miratia.WISCE.Common;

namespace Miratia.WISCE.Common.Filters
{
    /// <summary>
    /// Implicit values Low 0, Medium 1, High 2 and UnknownLevel 3; GetGainSmoothingHysteresisLevel
    /// and SetGainSmoothingHysteresisLevel exchange them.
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)] public enum DRCGainSmoothingHysteresisLevel
	{
		Low,
		Medium,
		High,
		UnknownLevel
	}

    /// <summary>
    /// Implicit values PeakMode 0, RMSMode 1, UnknownMode 2, then OFF 3 and HYBRID 4;
    /// GetSignalDetectMode and SetSignalDetectMode exchange them.
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)] public enum DRCSignalDetectMode
	{
		PeakMode,
		RMSMode,
		UnknownMode,
		// The detector's own names: off, peak, RMS, or peak and RMS together
		OFF,
		HYBRID,
		/// <summary>
		/// PEAK and RMS equal PeakMode (0) and RMSMode (1), so the paired names cannot be told
		/// apart at run time, ToString may return either name, and a switch can hold only one case
		/// label per pair.
		/// </summary>
		PEAK = PeakMode,
		RMS = RMSMode
	}

    /// <summary>
    /// AnyChannel 0, LeftChannel 1 and RightChannel 2 are implicit; SharedStereo and Stereo are
    /// pinned to 4 and 5, so no member has the value 3.
    /// </summary>
    [Scope(Scope.ScopeExtent.CommonInterfaces)] public enum DRCAudioChannel
	{
		AnyChannel,
		LeftChannel,
		RightChannel,
		SharedStereo = 4,
		Stereo = 5
	}

    /// <summary>
    /// ComVisible(false) hides the interface from COM; because it is IDisposable, whoever owns an
    /// instance is expected to call Dispose when finished with it.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [Scope(Scope.ScopeExtent.CommonInterfaces)] public interface IDRCFilter : IDisposable
    {
        double KneeStep { get; }
        double Knee2Step { get; }
        double Knee2HysteresisStep { get; }
        double StartupGainStep { get; }

        /// <summary>
        /// Read-only lower and upper bounds for the double settings and for noise-gate expansion,
        /// so a caller can range-check a value before calling the matching setter.
        /// </summary>
        double MinKneeInputLevel { get; }
        double MaxKneeInputLevel { get; }
        double MinKneeOutputLevel { get; }
        double MaxKneeOutputLevel { get; }
        double MinKnee2InputLevel { get; }
        double MaxKnee2InputLevel { get; }
        double MinKnee2OutputLevel { get; }
        double MaxKnee2OutputLevel { get; }
        double MinKnee2HysteresisLevel { get; }
        double MaxKnee2HysteresisLevel { get; }
        double MinStartupGain { get; }
        double MaxStartupGain { get; }
        int MinNoiseGateExpansion { get; }
        int MaxNoiseGateExpansion { get; }

        /// <summary>
        /// Compression and noise-gate expansion limits each come as a raw field maximum beside a
        /// value maximum, so the same setting can be bounded in either form.
        /// </summary>
        int MaxHiCompFieldValue { get; }
        int MaxHiComp { get; }
        int MaxLoCompFieldValue { get; }
        int MaxLoComp { get; }
        int InfiniteCompression { get; } //Representing infinite compression with a finite number is wrong, but maintains backwards compatibility
        
        int MaxNgExpFieldValue { get; }
        int MaxNgExp { get; }
        int MinNgMinGain { get; }
        int MaxNgMinGain { get; }
        int NgMinGainStep { get; }

        /// <summary>
        /// Identity of the block: a name, a UInt32 ID, the coefficient registers as a list of
        /// UInt32, and a topic name string of the kind INotificationManager.Subscribe takes.
        /// </summary>
        string GetName();
        List<UInt32> GetCoefficientRegisters();
        UInt32 GetID();
        string GetFilterChangeTopic();
        /// <summary>
        /// Capability queries: each returns a bool telling whether the block offers a group of
        /// settings, so a caller can check before using the matching getters and setters.
        /// </summary>
        bool HasSecondKnee();
        bool HasDRCPathSelection();
        bool HasStartupGain();
        bool HasGainSmoothingSettings();
        bool HasSignalDetectSettings();
        bool HasAdvancedNoiseGateSettings();
        bool HasAdvancedSecondKneeSettings();
        bool HasGlobalDRCEnable();
        bool HasIndependentDRCEnables();
        bool HasDRCEnableOnDRCPaths();
        bool HasCommonDRCEnableOnADCPath();
        bool HasIndependentDRCEnablesOnADCPath();
        bool HasCommonDRCEnableOnDACPath();
        bool HasIndependentDRCEnablesOnDACPath();

        /// <summary>
        /// Each hands back a raw field-value range through two ref parameters, which C# requires
        /// the caller to assign before the call.
        /// </summary>
        void GetGainAttackRateFieldValueRange(ref uint minValue, ref uint maxValue);
        void GetGainDecayRateFieldValueRange(ref uint minValue, ref uint maxValue);
        void GetQuickReleaseThresholdFieldValueRange(ref uint minValue, ref uint maxValue);
        void GetQuickReleaseDecayRateFieldValueRange(ref uint minValue, ref uint maxValue);
        void GetRMSModeThresholdFieldValueRange(ref uint minValue, ref uint maxValue);
        void GetPeakModeThresholdFieldValueRange(ref uint minValue, ref uint maxValue);

        /// <summary>
        /// Converts a signed raw field value into a physical value and display text, both returned
        /// through ref parameters, with the WM_RESULT as the call's status.
        /// </summary>
        WM_RESULT FieldValueToGainAttackRate(int fieldValue, ref double attackRate, ref string attackRateString);
        WM_RESULT FieldValueToGainDecayRate(int fieldValue, ref double decayRate, ref string decayRateString);
        WM_RESULT FieldValueToQuickReleaseThreshold(int fieldValue, ref double threshold, ref string thresholdString);
        WM_RESULT FieldValueToQuickReleaseDecayRate(int fieldValue, ref double decayRate, ref string decayRateString);
        WM_RESULT FieldValueToRMSModeThreshold(int fieldValue, ref double threshold, ref string thresholdString);
        WM_RESULT FieldValueToPeakModeThreshold(int fieldValue, ref double threshold, ref string thresholdString);

        double GetKneeInputLevel();
        double GetKneeOutputLevel();
        double GetKnee2InputLevel();
        double GetKnee2OutputLevel();
        int GetUpperCompression();
        int GetLowerCompression();
        bool IsNoiseGateEnabled();
        bool IsKnee2OutputEnabled();
        int GetNoiseGateExpansion();
        int GetMaxGain();
        int GetMinGain();
        int GetNgMinGain();
        double GetStartupGain();
        int GetGainAttackRate();
        int GetGainDecayRate();
        bool IsKnee2HysteresisEnabled();
        double GetKnee2HysteresisLevel();
        bool IsQuickReleaseEnabled();
        int GetQuickReleaseThreshold();
        int GetQuickReleaseDecayRate();
        bool IsGainSmoothingEnabled();
        bool IsGainSmoothingHysteresisEnabled();
        DRCGainSmoothingHysteresisLevel GetGainSmoothingHysteresisLevel();
        bool IsNoiseGateQuickReleaseEnabled();
        bool IsNoiseGateGainSmoothingEnabled();
        bool IsAnticlipEnabled();
        /// <summary>
        /// Takes an EnableType and a DRCAudioChannel together, as EnableDRC does; the
        /// Has*DRCEnable* queries describe which enables a block offers.
        /// </summary>
        bool IsDRCEnabled(EnableType enableType, DRCAudioChannel channel);
        bool IsSignalDetectEnabled();
        DRCSignalDetectMode GetSignalDetectMode();
        int GetRMSModeThreshold();
        int GetPeakModeThreshold();
        Path GetDRCPath();

        WM_RESULT SetKneeInputLevel(double level);
        WM_RESULT SetKneeOutputLevel(double level);
        /// <summary>
        /// SetKnee and SetKnee2 take both levels of a knee in one call, beside the single-level
        /// setters.
        /// </summary>
        WM_RESULT SetKnee(double inputLevel, double outputLevel);
        WM_RESULT SetKnee2InputLevel(double level);
        WM_RESULT SetKnee2OutputLevel(double level);
        WM_RESULT SetKnee2(double inputLevel, double outputLevel);
        WM_RESULT SetUpperCompression(int compression);
        WM_RESULT SetLowerCompression(int compression);
        WM_RESULT EnableNoiseGate(bool enable);
        WM_RESULT EnableKnee2Output(bool enable);
        WM_RESULT SetNoiseGateExpansion(int expansion);
        WM_RESULT SetMaxGain(int gain);
        WM_RESULT SetMinGain(int gain);
        WM_RESULT SetNgMinGain(int gain);
        WM_RESULT SetStartupGain(double val);
        /// <summary>
        /// These setters take the raw int field value, not a physical value; the matching
        /// FieldValueTo* method gives the physical value for the same number.
        /// </summary>
        WM_RESULT SetGainAttackRate(int fieldValue);
        WM_RESULT SetGainDecayRate(int fieldValue);
        WM_RESULT EnableKnee2Hysteresis(bool enable);
        WM_RESULT SetKnee2HysteresisLevel(double hysteresisLevel);
        WM_RESULT EnableQuickRelease(bool enable);
        WM_RESULT SetQuickReleaseThreshold(int fieldValue);
        WM_RESULT SetQuickReleaseDecayRate(int fieldValue);
        WM_RESULT EnableGainSmoothing(bool enable);
        WM_RESULT EnableGainSmoothingHysteresis(bool enable);
        WM_RESULT SetGainSmoothingHysteresisLevel(DRCGainSmoothingHysteresisLevel level);
        WM_RESULT EnableNoiseGateQuickRelease(bool enable);
        WM_RESULT EnableNoiseGateGainSmoothing(bool enable);
        WM_RESULT EnableAnticlip(bool enable);
        WM_RESULT EnableDRC(EnableType enableType, DRCAudioChannel channel, bool enable);
        WM_RESULT EnableSignalDetect(bool enable);
        WM_RESULT SetSignalDetectMode(DRCSignalDetectMode mode);
        WM_RESULT SetRMSModeThreshold(int fieldValue);
        WM_RESULT SetPeakModeThreshold(int fieldValue);
        WM_RESULT SetDRCPath(Path path);

        /// <summary>
        /// GetOutputLevel maps one input level to an output level; GetOutputLevels fills a
        /// caller-supplied buffer, with buflen passed separately from buffer.Length, over the span
        /// from start to end.
        /// </summary>
        double GetOutputLevel(double inputLevel);
        void GetOutputLevels(double[] buffer, int buflen, double start, double end);

        int[] GetMaxGainTable();
        int[] GetMinGainTable();
        int[] GetUpperCompressionTable();
        int[] GetLowerCompressionTable();

        // The limiter the DRC panel tunes: an enable, the band whose settings are shown, the
        // settings of the positive and negative signal paths, and the analogue output headroom
        bool Enabled { get; set; }
        int SelectedBand { get; set; }
        int BandCount { get; }
        /// <summary>
        /// The positive and negative signal paths each carry the same six read-write int settings.
        /// </summary>
        int PositivePeakLevel { get; set; }
        int PositiveAttackTime { get; set; }
        int PositiveReleaseTime { get; set; }
        int PositiveHoldTime { get; set; }
        int PositiveSlopeVar { get; set; }
        int PositiveFlatStopLimit { get; set; }
        int NegativePeakLevel { get; set; }
        int NegativeAttackTime { get; set; }
        int NegativeReleaseTime { get; set; }
        int NegativeHoldTime { get; set; }
        int NegativeSlopeVar { get; set; }
        int NegativeFlatStopLimit { get; set; }
        bool AnalogueAoutHeadroomEnabled { get; set; }
    }
}
