using Miratia.WISCE.Common;
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.MVVM;
using Miratia.WISCE.Core;
using Miratia.WISCE.Common.Filters;
using Miratia.WISCE.Plugins;
using Miratia.WISCE.Extensions;

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;

namespace Miratia.WISCE.Entities
{
    /// <summary>
    /// Entity Class for the DRC filter and its properties
    /// </summary>
    public partial class DRCEntity : TuningEntity, IDisposable, ISubscriber
    {
        private List<CoefficientRegister> _CoefficientRegisters;
        private List<AlgorithmSettings> _AlgorithmSettings;

        private IDRCFilter        _filter;

        private int                   value_DRCPath;
        private bool                  value_DRCEnabled;
        private bool                  value_LeftDRCEnabled;
        private bool                  value_RightDRCEnabled;
        private double                value_KneeInputLevel;
        private double                value_KneeOutputLevel;
        private bool                  value_NoiseGateEnabled;
        private bool                  value_OutputLevelControlEnabled;
        private double                value_Knee2InputLevel;
        private double                value_Knee2OutputLevel;
        private int                   value_UpperCompressionValue;
        private int                   value_LowerCompressionValue;
        private int                   value_NoiseGateExpansionLevel;
        private int                   value_MinimumGainLevel;
        private int                   value_MaximumGainValue;
        private int                   value_MinimumNoiseGainValue;
        private bool                  value_AntiClipEnabled;
        private bool                  value_QuickReleaseEnabled;
        private int                   value_QuickReleaseThresholdValue;
        private int                   value_QuickReleaseDecayValue;
        private bool                  value_SignalDetectEnabled;
        private DRCSignalDetectMode   value_SignalDetectMode;
        private int                   value_RMSThresholdValue;
        private int                   value_PeakThresholdValue;
        private int                   value_AttackRateValue;
        private int                   value_DecayRateValue;

        private Miratia.WISCE.Common.Filters.Path _path;

        /// <summary>
        /// The event handler for the chart updates
        /// </summary>
        public event UpdateHandler      OnUpdateChart;

        /// <summary>
        /// The ValueChanged event handler for the enables
        /// </summary>
        public event UpdateHandler      OnUpdateEnables;

        /// <summary>
        /// The instance of the object receiving the event updates
        /// </summary>
        public object                   Owner { get { return null; } }

        /// <summary>
        /// The message handler
        /// </summary>
        public MessageHandler           OnMessage { get; set; }

        /// <summary>
        /// Gets the DRC filter object
        /// </summary>
        public IDRCFilter Filter { get { return _filter; } }

        /// <summary>
        /// Gets if the entity has any profile settings
        /// </summary>
        public override bool HasProfileSettings { get { return true; } }

        /// <summary>
        /// Gets if the entity has any driver settings
        /// </summary>
        public override bool HasDriverSettings { get { return true; } }

        /// <summary>
        /// Gets the coefficient registers collection
        /// </summary>
        public override List<CoefficientRegister> CoefficientRegisters
        {
            get { return _CoefficientRegisters; }
        }

        /// <summary>
        /// Gets the Algorithm configuration collection
        /// </summary>
        public override List<AlgorithmSettings> AlgorithmConfigurations
        {
            get { return _AlgorithmSettings; }
        }


        #region Properties

        /// <summary>
        /// Gets and sets the DRC Path
        /// </summary>
        public int DRCPath
        {
            get { return value_DRCPath; }
            set
            {
                // While the DRC is on, the hardware enable follows the path at once, as in
                // IsDRCEnabled.
                if ( value != value_DRCPath )
                {
                    value_DRCPath = value;
                    NotifyPropertyChanged( () => DRCPath );
                    if ( IsDRCEnabled )
                        _filter.EnableDRC( EnableType.MasterEnable, DRCAudioChannel.AnyChannel, (DRCPath == 1) || (DRCPath == 3) );
                }
            }
        }

        /// <summary>
        /// Gets and sets the status of the DRC Path
        /// </summary>
        public bool IsDRCEnabled
        {
            get { return value_DRCEnabled; }
            set
            {
                if ( value != value_DRCEnabled )
                {
                    value_DRCEnabled = value;
                    NotifyPropertyChanged( () => IsDRCEnabled );
                    NotifyPropertyChanged( () => IsSignalDetectEnabled ); 
                    NotifyPropertyChanged( () => SignalDetectMode );
                    // The hardware enable is on only when the DRC is switched on and the path is 1
                    // or 3. With path 2, for example, enabling the DRC still writes false.
                    _filter.EnableDRC( EnableType.MasterEnable, DRCAudioChannel.AnyChannel, IsDRCEnabled && ((DRCPath == 1) || (DRCPath == 3)) );

                    // RWR-1000 : change CP filter channel - for now we just change the CP filter channel when we change the DRC path enable
                    if ( OnUpdateChart != null )
                    {
                        OnUpdateChart( this );
                    }

                    // update the graph trace enables
                    if ( OnUpdateEnables != null )
                    {
                        // The enables listeners are invoked with a null argument, so a handler
                        // must not depend on the sender here.
                        OnUpdateEnables( null );
                    }
                }
            }
        }

        /// <summary>
        /// Gets and sets the status of the left DRC channel
        /// </summary>
        public bool IsLeftDRCEnabled
        {
            get { return value_LeftDRCEnabled; }
            set
            {
                if ( value != value_LeftDRCEnabled )
                {
                    value_LeftDRCEnabled = value;
                    // Only the left channel bit is sent. The overall DRC enable on the filter is
                    // left unchanged.
                    NotifyPropertyChanged( () => IsLeftDRCEnabled );
                    NotifyPropertyChanged( () => IsDRCEnabled );
                    NotifyPropertyChanged( () => IsSignalDetectEnabled );
                    NotifyPropertyChanged( () => SignalDetectMode );
                    _filter.EnableDRC( EnableType.MasterEnable, DRCAudioChannel.LeftChannel, IsLeftDRCEnabled );

                    // update the graph trace enables
                    if ( OnUpdateEnables != null )
                    {
                        OnUpdateEnables( null );
                    }
                }
            }
        }

        /// <summary>
        /// Gets and sets the status of the right DRC channel
        /// </summary>
        public bool IsRightDRCEnabled
        {
            get { return value_RightDRCEnabled; }
            set
            {
                if ( value != value_RightDRCEnabled )
                {
                    value_RightDRCEnabled = value;
                    // Only the right channel bit is sent. The overall DRC enable on the filter is
                    // left unchanged.
                    NotifyPropertyChanged( () => IsRightDRCEnabled );
                    NotifyPropertyChanged( () => IsDRCEnabled );
                    NotifyPropertyChanged( () => IsSignalDetectEnabled );
                    NotifyPropertyChanged( () => SignalDetectMode );
                    _filter.EnableDRC( EnableType.MasterEnable, DRCAudioChannel.RightChannel, IsRightDRCEnabled );

                    // update the graph trace enables
                    if ( OnUpdateEnables != null )
                    {
                        OnUpdateEnables( null );
                    }
                }
            }
        }

        /// <summary>
        /// Gets and sets the level of DRC Input Level P1
        /// </summary>
        public double KneeInputLevel
        {
            get { return value_KneeInputLevel; }
            set
            {
                // CalculateValue decides whether the new value is accepted and applied. The
                // callback stores the double, but the filter receives it truncated toward zero by
                // the int cast. For example, 3.7 is sent as 3 and -3.7 as -3.
                CalculateValue( value, () => KneeInputLevel, ( val ) =>
                    {
                        value_KneeInputLevel = val;
                        _filter.SetKneeInputLevel( (int)val );
                        if ( OnUpdateChart != null ) OnUpdateChart( this );
                    } );
            }
        }

        /// <summary>
        /// Gets and sets the range of DRC Input Level P1
        /// </summary>
        public ValueRange KneeInputRange
        {
            get { return range_KneeInputLevel; }
        }

        /// <summary>
        /// Gets and sets the level of DRC Output Level P1
        /// </summary>
        public double KneeOutputLevel
        {
            get { return value_KneeOutputLevel; }
            set
            {
                // As with KneeInputLevel, the stored double can differ from the integer written to
                // the filter.
                CalculateValue( value, () => KneeOutputLevel, ( val ) =>
                    {
                        value_KneeOutputLevel = val;
                        _filter.SetKneeOutputLevel( (int)val );
                        if ( OnUpdateChart != null ) OnUpdateChart( this );
                    } );
            }
        }

        /// <summary>
        /// Gets and sets the range of DRC Output Level P1
        /// </summary>
        public ValueRange KneeOutputRange
        {
            get { return range_KneeOutputLevel; }
        }

        /// <summary>
        /// Gets and sets if the DRC noise gate is enabled
        /// </summary>
        public bool IsNoiseGateEnabled
        {
            get { return value_NoiseGateEnabled; }
            set
            {
                if ( value != value_NoiseGateEnabled )
                {
                    value_NoiseGateEnabled = value;
                    NotifyPropertyChanged( () => IsNoiseGateEnabled ); 
                    NotifyPropertyChanged( () => NoiseGateExpansionLevel );
                    NotifyPropertyChanged( () => NoiseGateExpansionRange );

                    // The noise gate mode is switched on the filter by a field ID, not by a
                    // dedicated method. The expansion level and range are refreshed so the UI can
                    // re-evaluate their availability.
                    _filter.EnableNoiseGate( value );

                    if ( OnUpdateChart != null )
                    {
                        OnUpdateChart( this );
                    }
                }
            }
        }

        /// <summary>
        /// Gets and sets if the anti-clip output level control is enabled
        /// </summary>
        public bool IsOutputLevelControlEnabled
        {
            get { return value_OutputLevelControlEnabled; }
            set
            {
                if ( value != value_OutputLevelControlEnabled )
                {
                    value_OutputLevelControlEnabled = value;
                    NotifyPropertyChanged( () => IsOutputLevelControlEnabled ); 
                    NotifyPropertyChanged( () => IsAntiClipEnabled );
                    NotifyPropertyChanged( () => MinimumGainLevel );
                    NotifyPropertyChanged( () => MaximumGainValue );

                    // The output level control writes the anti-clip mode field. The anti-clip flag
                    // and gain limits are refreshed so their bindings re-read this state.
                    _filter.EnableAnticlip( value );

                    if ( OnUpdateChart != null )
                    {
                        OnUpdateChart( this );
                    }
                }
            }
        }

        /// <summary>
        /// Gets and sets the level of DRC Input Level P2
        /// </summary>
        public double Knee2InputLevel
        {
            get { return value_Knee2InputLevel; }
            set
            {
                // The second knee's input level goes through the same truncating cast as the first
                // knee's.
                CalculateValue( value, () => Knee2InputLevel, ( val ) =>
                    {
                        value_Knee2InputLevel = val;
                        _filter.SetKnee2InputLevel( (int)val );
                        if ( OnUpdateChart != null ) OnUpdateChart( this );
                    } );
            }
        }

        /// <summary>
        /// Gets and sets the range of DRC Input Level P2
        /// </summary>
        public ValueRange Knee2InputRange
        {
            get { return range_Knee2InputLevel; }
        }

        /// <summary>
        /// Gets and sets the level of DRC Output Level P2
        /// </summary>
        public double Knee2OutputLevel
        {
            get { return value_Knee2OutputLevel; }
            set
            {
                // The second knee's output level goes through the same truncating cast as the
                // first knee's.
                CalculateValue( value, () => Knee2OutputLevel, ( val ) =>
                {
                    value_Knee2OutputLevel = val;
                    _filter.SetKnee2OutputLevel( (int)val );
                    if ( OnUpdateChart != null ) OnUpdateChart( this );
                } );
            }
        }

        /// <summary>
        /// Gets the range of DRC Output Level P2
        /// </summary>
        public ValueRange Knee2OutputRange
        {
            get { return range_Knee2OutputLevel; }
        }

        /// <summary>
        /// Gets and sets the upper compression value
        /// </summary>
        public int UpperCompressionValue
        {
            get { return value_UpperCompressionValue; }
            set
            {
                if ( value != value_UpperCompressionValue )
                {
                    value_UpperCompressionValue = value;
                    NotifyPropertyChanged( () => UpperCompressionValue );

                    // The index comes from UpperCompressionTable, and it is passed to the filter
                    // as is.
                    _filter.SetUpperCompression( UpperCompressionValue );
                    if ( OnUpdateChart != null ) OnUpdateChart( this );

                    // update the graph trace enables
                    if ( OnUpdateEnables != null )
                    {
                        OnUpdateEnables( null );
                    }
                }
            }
        }

        /// <summary>
        /// Gets the upper compression values
        /// </summary>
        public int[] UpperCompressionTable
        {
            get { return values_UpperCompression; }
        }

        /// <summary>
        /// Gets and sets the lower compression value
        /// </summary>
        public int LowerCompressionValue
        {
            get { return value_LowerCompressionValue; }
            set
            {
                if ( value != value_LowerCompressionValue )
                {
                    value_LowerCompressionValue = value;
                    NotifyPropertyChanged( () => LowerCompressionValue );

                    // The index comes from LowerCompressionTable, and it is passed to the filter
                    // as is.
                    _filter.SetLowerCompression( LowerCompressionValue );
                    if ( OnUpdateChart != null ) OnUpdateChart( this );

                    // update the graph trace enables
                    if ( OnUpdateEnables != null )
                    {
                        OnUpdateEnables( null );
                    }
                }
            }
        }

        /// <summary>
        /// Gets the lower compression values
        /// </summary>
        public int[] LowerCompressionTable
        {
            get { return values_LowerCompression; }
        }

        /// <summary>
        /// Gets and sets the noise gate expansion level
        /// </summary>
        public int NoiseGateExpansionLevel
        {
            get { return value_NoiseGateExpansionLevel; }
            set
            {
                if ( value != value_NoiseGateExpansionLevel )
                {
                    value_NoiseGateExpansionLevel = value;
                    NotifyPropertyChanged( () => NoiseGateExpansionLevel );

                    // The value is sent unchanged to the filter's expander threshold.
                    _filter.SetNoiseGateExpansion( NoiseGateExpansionLevel );
                    if ( OnUpdateChart != null ) OnUpdateChart( this );

                    // update the graph trace enables
                    if ( OnUpdateEnables != null )
                    {
                        OnUpdateEnables( null );
                    }
                }
            }
        }

        /// <summary>
        /// Gets the noise gate expansion range
        /// </summary>
        public ValueRange NoiseGateExpansionRange
        {
            get { return range_NoiseGateExpansionLevel; }
        }

        /// <summary>
        /// Gets the noise gate expansion values
        /// </summary>
        public int[] NoiseGateExpansionTable
        {
            get { return values_NoiseGateExpansion; }
        }

        /// <summary>
        /// Gets and sets the output level control minimum gain value
        /// </summary>
        public int MinimumGainLevel
        {
            get { return value_MinimumGainLevel; }
            set
            {
                if ( value != value_MinimumGainLevel )
                {
                    value_MinimumGainLevel = value;
                    NotifyPropertyChanged( () => MinimumGainLevel );

                    // The minimum must not go above the maximum. A value above the maximum is
                    // not sent to the filter. Instead the setter assigns the maximum to itself,
                    // which re-enters this setter and sends it.
                    if ( MaximumGainValue >= value_MinimumGainLevel )
                    {
                        _filter.SetMinGain( MinimumGainLevel );
                    }
                    else
                    {
                        // Example: with a maximum of 5, setting 7 stores 7 and then re-enters with
                        // 5. On that pass, 5 is not above 5, so SetMinGain(5) is called. The
                        // stored value ends at 5, and the chart is notified on each pass.
                        MinimumGainLevel = MaximumGainValue;
                    }

                    if ( OnUpdateChart != null ) OnUpdateChart( this );

                    // update the graph trace enables
                    if ( OnUpdateEnables != null )
                    {
                        OnUpdateEnables( null );
                    }
                }
            }
        }

        /// <summary>
        /// Gets the output level control minimum gain range
        /// </summary>
        public int[] MinimumGainTable
        {
            get { return values_MinimumGain; }
        }

        /// <summary>
        /// Gets and sets the output level control maximum gain value
        /// </summary>
        public int MaximumGainValue
        {
            get { return value_MaximumGainValue; }
            set
            {
                if ( value != value_MaximumGainValue )
                {
                    value_MaximumGainValue = value;
                    NotifyPropertyChanged( () => MaximumGainValue );

                    // This mirrors MinimumGainLevel: the maximum must not go below the minimum.
                    // Otherwise the setter clamps itself to the minimum through a re-entrant set,
                    // which writes the filter.
                    if ( value_MaximumGainValue >= MinimumGainLevel )
                    {
                        _filter.SetMaxGain( MaximumGainValue );
                    }
                    else
                    {
                        // Example: with a minimum of 3, setting 2 stores 2 and then re-enters with
                        // 3. That pass finds 3 not below 3 and calls SetMaxGain(3).
                        MaximumGainValue = MinimumGainLevel;
                    }

                    if ( OnUpdateChart != null ) OnUpdateChart( this );

                    // update the graph trace enables
                    if ( OnUpdateEnables != null )
                    {
                        OnUpdateEnables( null );
                    }
                }
            }
        }

        /// <summary>
        /// Gets the output level control maximum gain range
        /// </summary>
        public int[] MaximumGainTable
        {
            get { return values_MaximumGain; }
        }

        /// <summary>
        /// Gets and sets the output level control minimum noise gain
        /// </summary>
        public int MinimumNoiseGainValue
        {
            get { return value_MinimumNoiseGainValue; }
            set
            {
                if ( value != value_MinimumNoiseGainValue )
                {
                    value_MinimumNoiseGainValue = value;
                    NotifyPropertyChanged( () => MinimumNoiseGainValue );

                    // Unlike the min and max gain, this value has no cross-check against another
                    // setting before it is sent.
                    _filter.SetNgMinGain( MinimumNoiseGainValue );
                    if ( OnUpdateChart != null ) OnUpdateChart( this );
                }
            }
        }

        /// <summary>
        /// Gets the output level control minimum noise gain range
        /// </summary>
        public ValueRange MinimumNoiseGainRange
        {
            get { return range_MinimumNoiseGain; }
        }

        /// <summary>
        /// Gets and sets if the DRC output level control is enabled
        /// </summary>
        public bool IsAntiClipEnabled
        {
            get { return value_AntiClipEnabled; }
            set
            {
                if ( value != value_AntiClipEnabled )
                {
                    value_AntiClipEnabled = value;
                    NotifyPropertyChanged( () => IsAntiClipEnabled );
                    NotifyPropertyChanged( () => IsQuickReleasedEnabled );
                    NotifyPropertyChanged( () => QuickReleaseThresholdValue );
                    NotifyPropertyChanged( () => QuickReleaseDecayValue );
                    NotifyPropertyChanged( () => SignalDetectMode );

                    // The anti-clip property writes the quick release mode field, not an anti-clip
                    // field. The quick release controls are refreshed along with it.
                    _filter.EnableQuickRelease( value );

                    if ( OnUpdateChart != null )
                    {
                        OnUpdateChart( this );
                    }
                }
            }
        }

        /// <summary>
        /// Gets and sets if the DRC output level control quick release is enabled
        /// </summary>
        public bool IsQuickReleasedEnabled
        {
            get { return value_QuickReleaseEnabled; }
            set
            {
                if ( value != value_QuickReleaseEnabled )
                {
                    value_QuickReleaseEnabled = value;
                    NotifyPropertyChanged( () => IsQuickReleasedEnabled );

                    // The bool is translated into the filter's two-state quick release
                    // enumeration.
                    _filter.EnableQuickRelease( value );
                    if ( OnUpdateChart != null ) OnUpdateChart( this );
                }
            }
        }

        /// <summary>
        /// Gets and sets the quick release threshold value
        /// </summary>
        public int QuickReleaseThresholdValue
        {
            get { return value_QuickReleaseThresholdValue; }
            set
            {
                if ( value != value_QuickReleaseThresholdValue )
                {
                    value_QuickReleaseThresholdValue = value;
                    NotifyPropertyChanged( () => QuickReleaseThresholdValue );

                    // The value is a raw field value. FieldValueToQuickReleaseThreshold turns it
                    // into display text.
                    _filter.SetQuickReleaseThreshold( QuickReleaseThresholdValue );
                    if ( OnUpdateChart != null ) OnUpdateChart( this );
                }
            }
        }

        /// <summary>
        /// Gets the quick release threshold values
        /// </summary>
        public ValueRange QuickReleaseThresholdRange
        {
            get { return range_QuickReleaseThreshold; }
        }

        /// <summary>
        /// Gets and sets the quick release decay value
        /// </summary>
        public int QuickReleaseDecayValue
        {
            get { return value_QuickReleaseDecayValue; }
            set
            {
                if ( value != value_QuickReleaseDecayValue )
                {
                    value_QuickReleaseDecayValue = value;
                    NotifyPropertyChanged( () => QuickReleaseDecayValue );

                    // The value is a raw field value. FieldValueToQuickReleaseDecayRate turns it
                    // into display text.
                    _filter.SetQuickReleaseDecayRate( QuickReleaseDecayValue );
                    if ( OnUpdateChart != null ) OnUpdateChart( this );
                }
            }
        }

        /// <summary>
        /// Gets the quick decay release decay values
        /// </summary>
        public ValueRange QuickReleaseDecayRange
        {
            get { return range_QuickReleaseDecay; }
        }

        /// <summary>
        /// Gets and sets if the DRC signal detect mode is enabled
        /// </summary>
        public bool IsSignalDetectEnabled
        {
            get { return value_SignalDetectEnabled; }
            set
            {
                if ( value != value_SignalDetectEnabled )
                {
                    value_SignalDetectEnabled = value;
                    NotifyPropertyChanged( () => IsSignalDetectEnabled );

                    // RWR-263 : update the knee 1 drc graph point
                    _filter.EnableSignalDetect( IsSignalDetectEnabled );  // enable / disable peak signal detect (PD and AC signal detect need to be enabled to work together)
                    _filter.SetSignalDetectMode( SignalDetectMode );        // peak, rms or both

                    if ( OnUpdateChart != null )
                    {
                        OnUpdateChart( this );
                    }

                    // RWR-257 : update the quick release visibility in the UI
                    if ( OnUpdateEnables != null )
                    {
                        OnUpdateEnables( null );
                    }
                }
            }
        }

        /// <summary>
        /// Gets and sets the signal detect setting
        /// </summary>
        public DRCSignalDetectMode SignalDetectMode
        {
            get { return value_SignalDetectMode; }
            set
            {
                if ( value != value_SignalDetectMode )
                {
                    // Every threshold and rate property is refreshed here, as well as through the
                    // dependency table. As a result, some names are raised twice for one change.
                    value_SignalDetectMode = value;
                    NotifyPropertyChanged( () => SignalDetectMode );
                    NotifyPropertyChanged( () => IsPeakSignalDetectMode );
                    NotifyPropertyChanged( () => IsRMSSignalDetectMode );
                    NotifyPropertyChanged( () => RMSThresholdValue );
                    NotifyPropertyChanged( () => RMSThresholdRange );
                    NotifyPropertyChanged( () => PeakThresholdValue );
                    NotifyPropertyChanged( () => PeakThresholdRange );
                    NotifyPropertyChanged( () => AttackRateValue );
                    NotifyPropertyChanged( () => AttackRateRange );
                    NotifyPropertyChanged( () => DecayRateValue );
                    NotifyPropertyChanged( () => DecayRateRange );


                    // The detector may be absent. The mode is written only when it differs from
                    // the detector's own mode, which avoids writing back a mode the detector
                    // already holds.
                    if ( SignalDetectMode != _filter.GetSignalDetectMode() )
                    {
                        _filter.SetSignalDetectMode( SignalDetectMode );
                    }

                    if ( OnUpdateChart != null )
                    {
                        OnUpdateChart( this );
                    }

                    // RWR-257 : update the quick release visibility in the UI
                    if ( OnUpdateEnables != null )
                    {
                        OnUpdateEnables( null );
                    }
                }
            }
        }

        /// <summary>
        /// Gets and sets if the peak signal detect mode is enabled
        /// </summary>
        public bool IsPeakSignalDetectMode
        {
            get
            {
                return (SignalDetectMode == DRCSignalDetectMode.PEAK) ||
                       (SignalDetectMode == DRCSignalDetectMode.HYBRID);
            }
            set
            {
                // Maps the peak checkbox onto the four-state mode. The truth table, given as
                // current mode, requested value, and result, is: PEAK turning off gives OFF; OFF
                // turning on gives PEAK; RMS turning on gives HYBRID; HYBRID turning off gives
                // RMS.
                if ( value != IsPeakSignalDetectMode )
                {
                    // The first branch does not look at value. It relies on the outer check, which
                    // guarantees the value differs from the current flag, so being in PEAK here
                    // means turning off.
                    if ( (SignalDetectMode == DRCSignalDetectMode.PEAK) &&
                         (IsRMSSignalDetectMode == false) )
                    {
                        // set to off
                        SignalDetectMode = DRCSignalDetectMode.OFF;
                    }
                    else if ( (value) &&
                              (IsRMSSignalDetectMode == false) )
                    {
                        // set to peak
                        SignalDetectMode = DRCSignalDetectMode.PEAK;
                    }
                    else if ( (value) &&
                              (IsRMSSignalDetectMode) )
                    {
                        // set to hybrid
                        SignalDetectMode = DRCSignalDetectMode.HYBRID;
                    }
                    else if ( (value == false) &&
                              (IsRMSSignalDetectMode) )
                    {
                        // set to rms
                        SignalDetectMode = DRCSignalDetectMode.RMS;
                    }
                }
            }
        }

        /// <summary>
        /// Gets and sets if the rms signal detect mode is enabled
        /// </summary>
        public bool IsRMSSignalDetectMode
        {
            get
            {
                return (SignalDetectMode == DRCSignalDetectMode.RMS) ||
                       (SignalDetectMode == DRCSignalDetectMode.HYBRID);
            }
            set
            {
                // This is the RMS counterpart of IsPeakSignalDetectMode. The truth table is: RMS
                // turning off gives OFF; OFF turning on gives RMS; PEAK turning on gives HYBRID;
                // HYBRID turning off gives PEAK.
                if ( value != IsRMSSignalDetectMode )
                {
                    if ( (IsPeakSignalDetectMode == false) &&
                         (SignalDetectMode == DRCSignalDetectMode.RMS) )
                    {
                        // set to off
                        SignalDetectMode = DRCSignalDetectMode.OFF;
                    }
                    else if ( (value) &&
                              (IsPeakSignalDetectMode == false) )
                    {
                        // set to rms
                        SignalDetectMode = DRCSignalDetectMode.RMS;
                    }
                    else if ( (value) &&
                              (IsPeakSignalDetectMode) )
                    {
                        // set to hybrid
                        SignalDetectMode = DRCSignalDetectMode.HYBRID;
                    }
                    else if ( (value == false) &&
                              (IsPeakSignalDetectMode) )
                    {
                        // set to peak
                        SignalDetectMode = DRCSignalDetectMode.PEAK;
                    }
                }
            }
        }

        /// <summary>
        /// Gets and sets the rms threshold setting
        /// </summary>
        public int RMSThresholdValue
        {
            get { return value_RMSThresholdValue; }
            set
            {
                if ( value != value_RMSThresholdValue )
                {
                    value_RMSThresholdValue = value;
                    NotifyPropertyChanged( () => RMSThresholdValue );

                    // The value is a raw field value. FieldValueToRMSModeThreshold turns it into
                    // display text.
                    _filter.SetRMSModeThreshold( RMSThresholdValue );
                    if ( OnUpdateChart != null ) OnUpdateChart( this );
                }
            }
        }

        /// <summary>
        /// Gets the rms threshold range
        /// </summary>
        public ValueRange RMSThresholdRange
        {
            get 
            {
                return range_RMSThreshold; 
            }
        }

        /// <summary>
        /// Gets and sets the peak threshold setting
        /// </summary>
        public int PeakThresholdValue
        {
            get { return value_PeakThresholdValue; }
            set
            {
                if ( value != value_PeakThresholdValue )
                {
                    value_PeakThresholdValue = value;
                    NotifyPropertyChanged( () => PeakThresholdValue );

                    // The value is a raw field value. FieldValueToPeakModeThreshold turns it into
                    // display text.
                    _filter.SetPeakModeThreshold( PeakThresholdValue );
                    if ( OnUpdateChart != null ) OnUpdateChart( this );
                }
            }
        }

        /// <summary>
        /// Gets the peak threshold range
        /// </summary>
        public ValueRange PeakThresholdRange
        {
            get { return range_PeakThreshold; }
        }

        /// <summary>
        /// Gets and sets the gain attack rate setting
        /// </summary>
        public int AttackRateValue
        {
            get { return value_AttackRateValue; }
            set
            {
                if ( value != value_AttackRateValue )
                {
                    value_AttackRateValue = value;
                    NotifyPropertyChanged( () => AttackRateValue );

                    // The value is a raw field value. FieldValueToGainAttackRate turns it into
                    // display text.
                    _filter.SetGainAttackRate( AttackRateValue );
                    if ( OnUpdateChart != null ) OnUpdateChart( this );
                }
            }
        }

        /// <summary>
        /// Gets the gain attack rate range
        /// </summary>
        public ValueRange AttackRateRange
        {
            get { return range_AttackRate; }
        }

        /// <summary>
        /// Gets and sets the gain decay rate setting
        /// </summary>
        public int DecayRateValue
        {
            get { return value_DecayRateValue; }
            set
            {
                if ( value != value_DecayRateValue )
                {
                    value_DecayRateValue = value;
                    NotifyPropertyChanged( () => DecayRateValue );

                    // The value is a raw field value. FieldValueToGainDecayRate turns it into
                    // display text.
                    _filter.SetGainDecayRate( DecayRateValue );
                    if ( OnUpdateChart != null ) OnUpdateChart( this );
                }
            }
        }

        /// <summary>
        /// Gets the gain decay rate range
        /// </summary>
        public ValueRange DecayRateRange
        {
            get { return range_DecayRate; }
        }

        #endregion


        #region Converters

        /// <summary>
        /// The converters below turn raw register field values into display strings for the UI.
        /// They hold no state and do not read the filter.
        /// </summary>
        public string FieldValueToGainDecayRate( int value )
        {
            return ConvertFieldValue.FieldValueToDecayRate( value );
        }

        public string FieldValueToGainAttackRate( int value )
        {
            return ConvertFieldValue.FieldValueToAttackRate( value );
        }

        public string FieldValueToPeakModeThreshold( int value )
        {
            return ConvertFieldValue.FieldValueToPeakModeThreshold( value );
        }

        public string FieldValueToQuickReleaseDecayRate( int value )
        {
            return ConvertFieldValue.FieldValueToQuickReleaseDecayRate( value );
        }

        public string FieldValueToQuickReleaseThreshold( int value )
        {
            return ConvertFieldValue.FieldValueToQuickReleaseThreshold( value );
        }

        public string FieldValueToRMSModeThreshold( int value )
        {
            return ConvertFieldValue.FieldValueToRMSModeThreshold( value );
        }

        #endregion


        #region Interface

        /// <summary>
        /// Raises the named property, then each name listed for it in the dependencies table. The
        /// listed names are raised through OnPropertyChanged by string and are not looked up again,
        /// so the cascade is exactly one level deep. For example, IsAntiClipEnabled refreshes
        /// IsQuickReleasedEnabled, but nothing listed under IsQuickReleasedEnabled is raised.
        /// </summary>
        protected override void NotifyPropertyChanged<T>( Expression<System.Func<T>> propertyExpr )
        {
            base.NotifyPropertyChanged( propertyExpr );

            if ( dependencies != null )
            {
                // A property with no entry in the table raises only itself.
                if ( dependencies.ContainsKey( GetPropertyName( propertyExpr ) ) == true )
                {
                    List<string> values;
                    dependencies.TryGetValue( GetPropertyName( propertyExpr ), out values );
                    foreach ( string pName in values )
                    {
                        OnPropertyChanged( pName );
                    }
                }
            }
        }

        #endregion


        /// <summary>
        /// Handles topic messages for the filter. Only SIGNAL_DETECT_MODE is acted on, and only by
        /// raising the change notice. The stored mode is not touched and nothing is written back to
        /// the filter. The notice still fans out through the dependency table to the flags and
        /// threshold properties. Every other topic ID is ignored.
        /// </summary>
        private void DRCChanged( object sender, ITopicMessage values )
        {
            switch ( ((DRC_Topics)values.Message) )
            {
                // RWR-257 : update the ui display when the signal detect mode is changed
                case DRC_Topics.SIGNAL_DETECT_MODE:
                    NotifyPropertyChanged( () => SignalDetectMode );
                    break;

                default:
                    break;
            }
        }


        /// <summary>
        /// Internal function to generate the various setting combo lists for the UI
        /// </summary>
        private void Load()
        {
            // Fills the backing fields straight from the filter rather than through the property
            // setters. This means loading sends nothing back to the hardware and raises no change
            // notices or chart updates. Each range or value list is paired with its current value
            // so the UI can bind both together.
            value_KneeInputLevel = _filter.GetKneeInputLevel();
            range_KneeInputLevel = new ValueRange( _filter.MinKneeInputLevel, _filter.MaxKneeInputLevel, _filter.KneeStep );

            value_KneeOutputLevel = _filter.GetKneeOutputLevel();
            range_KneeOutputLevel = new ValueRange( _filter.MinKneeOutputLevel, _filter.MaxKneeOutputLevel, _filter.KneeStep );

            value_Knee2InputLevel = _filter.GetKnee2InputLevel();
            range_Knee2InputLevel = new ValueRange( _filter.MinKnee2InputLevel, _filter.MaxKnee2InputLevel, _filter.Knee2Step );

            value_Knee2OutputLevel = _filter.GetKnee2OutputLevel();
            range_Knee2OutputLevel = new ValueRange( _filter.MinKnee2OutputLevel, _filter.MaxKnee2OutputLevel, _filter.Knee2Step );

            value_UpperCompressionValue = _filter.GetUpperCompression();
            values_UpperCompression = _filter.GetUpperCompressionTable();

            value_LowerCompressionValue = _filter.GetLowerCompression();
            values_LowerCompression = _filter.GetLowerCompressionTable();

            value_NoiseGateExpansionLevel = _filter.GetNoiseGateExpansion();
            range_NoiseGateExpansionLevel = new ValueRange( _filter.MinNoiseGateExpansion, _filter.MaxNoiseGateExpansion, 1 );
            values_NoiseGateExpansion = Table( _filter.MinNoiseGateExpansion, _filter.MaxNoiseGateExpansion );

            value_MinimumGainLevel = _filter.GetMinGain();
            values_MinimumGain = _filter.GetMinGainTable();

            value_MaximumGainValue = _filter.GetMaxGain();
            values_MaximumGain = _filter.GetMaxGainTable();

            value_MinimumNoiseGainValue = _filter.GetNgMinGain();
            range_MinimumNoiseGain = new ValueRange( _filter.MinNgMinGain, _filter.MaxNgMinGain, _filter.NgMinGainStep );

            value_QuickReleaseThresholdValue = _filter.GetQuickReleaseThreshold();
            range_QuickReleaseThreshold = FieldValueRange( _filter.GetQuickReleaseThresholdFieldValueRange );

            value_QuickReleaseDecayValue = _filter.GetQuickReleaseDecayRate();
            range_QuickReleaseDecay = FieldValueRange( _filter.GetQuickReleaseDecayRateFieldValueRange );

            // RWR-263 : update the knee 1 drc graph point
            value_PeakThresholdValue = _filter.GetPeakModeThreshold();
            range_PeakThreshold = FieldValueRange( _filter.GetPeakModeThresholdFieldValueRange );

            value_RMSThresholdValue = _filter.GetRMSModeThreshold();
            range_RMSThreshold = FieldValueRange( _filter.GetRMSModeThresholdFieldValueRange );

            // update the gain attack and decay rate values
            value_AttackRateValue = _filter.GetGainAttackRate();
            range_AttackRate = FieldValueRange( _filter.GetGainAttackRateFieldValueRange );

            value_DecayRateValue = _filter.GetGainDecayRate();
            range_DecayRate = FieldValueRange( _filter.GetGainDecayRateFieldValueRange );


            // Maps a property name to the names that must also be refreshed when it changes. The
            // NotifyPropertyChanged override reads this table. Until it is built, that override
            // raises only the single named property. Each key may be added only once, because
            // Dictionary.Add throws on a duplicate key.
            dependencies = new Dictionary<string, List<string>>();
            // Turning the whole DRC on or off affects whether every sub-setting is usable, so all
            // of them are refreshed.
            dependencies.Add( GetPropertyName( () => IsDRCEnabled ), new List<string>() { GetPropertyName( () => IsLeftDRCEnabled ),
                                                                                            GetPropertyName( () => IsRightDRCEnabled ),
                                                                                            GetPropertyName( () => IsNoiseGateEnabled ),
                                                                                            GetPropertyName( () => NoiseGateExpansionLevel ),
                                                                                            GetPropertyName( () => NoiseGateExpansionRange ),
                                                                                            GetPropertyName( () => IsOutputLevelControlEnabled ),
                                                                                            GetPropertyName( () => MinimumGainLevel ),
                                                                                            GetPropertyName( () => MaximumGainValue ),
                                                                                            GetPropertyName( () => IsAntiClipEnabled ),
                                                                                            GetPropertyName( () => IsQuickReleasedEnabled ),
                                                                                            GetPropertyName( () => QuickReleaseThresholdValue ),
                                                                                            GetPropertyName( () => QuickReleaseDecayValue ),
                                                                                            GetPropertyName( () => IsSignalDetectEnabled ),
                                                                                            GetPropertyName( () => SignalDetectMode ),
                                                                                            GetPropertyName( () => IsPeakSignalDetectMode ),
                                                                                            GetPropertyName( () => IsRMSSignalDetectMode ),
                                                                                            GetPropertyName( () => RMSThresholdValue ),
                                                                                            GetPropertyName( () => RMSThresholdRange ),
                                                                                            GetPropertyName( () => PeakThresholdValue ),
                                                                                            GetPropertyName( () => PeakThresholdRange ),
                                                                                            GetPropertyName( () => AttackRateValue ),
                                                                                            GetPropertyName( () => AttackRateRange ),
                                                                                            GetPropertyName( () => DecayRateValue ),
                                                                                            GetPropertyName( () => DecayRateRange ) } );
        
            // The left and right enables both report back to IsDRCEnabled, so the master enable
            // state is re-read whenever either channel changes.
            dependencies.Add( GetPropertyName( () => IsLeftDRCEnabled ), new List<string>() { GetPropertyName( () => IsDRCEnabled ) } );
            dependencies.Add( GetPropertyName( () => IsRightDRCEnabled ), new List<string>() { GetPropertyName( () => IsDRCEnabled ) } );
            dependencies.Add( GetPropertyName( () => IsNoiseGateEnabled ), new List<string>() { GetPropertyName( () => NoiseGateExpansionLevel ),
                                                                                                GetPropertyName( () => NoiseGateExpansionRange ) } );
            dependencies.Add( GetPropertyName( () => IsOutputLevelControlEnabled ), new List<string>() { GetPropertyName( () => MinimumGainLevel ),
                                                                                                         GetPropertyName( () => MaximumGainValue ) } );
            dependencies.Add( GetPropertyName( () => IsAntiClipEnabled ), new List<string>() { GetPropertyName( () => IsQuickReleasedEnabled ),
                                                                                              GetPropertyName( () => QuickReleaseThresholdValue ),
                                                                                              GetPropertyName( () => QuickReleaseDecayValue ) } );
            dependencies.Add( GetPropertyName( () => IsSignalDetectEnabled ), new List<string>() { GetPropertyName( () => SignalDetectMode ),
                                                                                                   GetPropertyName( () => IsPeakSignalDetectMode ),
                                                                                                   GetPropertyName( () => IsRMSSignalDetectMode ),
                                                                                                   GetPropertyName( () => RMSThresholdValue ),
                                                                                                   GetPropertyName( () => RMSThresholdRange ),
                                                                                                   GetPropertyName( () => PeakThresholdValue ),
                                                                                                   GetPropertyName( () => PeakThresholdRange ),
                                                                                                   GetPropertyName( () => AttackRateValue ),
                                                                                                   GetPropertyName( () => AttackRateRange ),
                                                                                                   GetPropertyName( () => DecayRateValue ),
                                                                                                   GetPropertyName( () => DecayRateRange ) } );
            dependencies.Add( GetPropertyName( () => SignalDetectMode ), new List<string>() { GetPropertyName( () => IsPeakSignalDetectMode ),
                                                                                              GetPropertyName( () => IsRMSSignalDetectMode ),
                                                                                              GetPropertyName( () => RMSThresholdValue ),
                                                                                              GetPropertyName( () => RMSThresholdRange ),
                                                                                              GetPropertyName( () => PeakThresholdValue ),
                                                                                              GetPropertyName( () => PeakThresholdRange ),
                                                                                              GetPropertyName( () => AttackRateValue ),
                                                                                              GetPropertyName( () => AttackRateRange ),
                                                                                              GetPropertyName( () => DecayRateValue ),
                                                                                              GetPropertyName( () => DecayRateRange ) } );
            // The peak and RMS flags are derived from SignalDetectMode, so a change to either flag
            // refreshes the mode. The mode in turn refreshes both flags, but the override does not
            // recurse, so this pairing cannot loop.
            dependencies.Add( GetPropertyName( () => IsPeakSignalDetectMode ), new List<string>() { GetPropertyName( () => SignalDetectMode ) } );
            dependencies.Add( GetPropertyName( () => IsRMSSignalDetectMode ), new List<string>() { GetPropertyName( () => SignalDetectMode ) } );
        }

        #region Destructor

        /// <summary>
        /// There is no finalizer, so Dispose only releases the filter and does not call
        /// GC.SuppressFinalize.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly")]
        public void Dispose()
        {
            // The filter is deactivated before it is removed from the core manager. Clearing the
            // field makes a second Dispose do nothing. After this, any setter that reaches _filter
            // dereferences null, so setters must not be used on a disposed entity.
            if (_filter != null)
            {
                _filter.Dispose();
                Managers.CoreManager.RemoveFilter(_filter);
                _filter = null;
            }
        }

        #endregion

    }
}
