using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Miratia.WISCE.Common.Filters;
using Miratia.WISCE.MVVM;

namespace Miratia.WISCE.Entities
{
    /// <summary>
    /// Raised with the entity (or null) whose chart or enables need redrawing.
    /// </summary>
    public delegate void UpdateHandler(object sender);

    public partial class DRCEntity
    {
        private ValueRange range_KneeInputLevel;
        private ValueRange range_KneeOutputLevel;
        private ValueRange range_Knee2InputLevel;
        private ValueRange range_Knee2OutputLevel;
        private ValueRange range_NoiseGateExpansionLevel;
        private ValueRange range_MinimumNoiseGain;
        private ValueRange range_QuickReleaseThreshold;
        private ValueRange range_QuickReleaseDecay;
        private ValueRange range_PeakThreshold;
        private ValueRange range_RMSThreshold;
        private ValueRange range_AttackRate;
        private ValueRange range_DecayRate;

        private int[] values_UpperCompression;
        private int[] values_LowerCompression;
        private int[] values_NoiseGateExpansion;
        private int[] values_MinimumGain;
        private int[] values_MaximumGain;

        private Dictionary<string, List<string>> dependencies;

        private bool value_AnalogueAudioProcessingEnabled;
        private int value_SelectedBand;

        /// <summary>
        /// An entity with no filter behind it yet
        /// </summary>
        public DRCEntity()
        {
        }

        /// <summary>
        /// An entity that tunes the given DRC filter, starting from the filter's current settings
        /// </summary>
        public DRCEntity(IDRCFilter filter)
        {
            _filter = filter;
            Managers.CoreManager.AddFilter(filter);
            Load();
        }

        /// <summary>
        /// Gets and sets whether the analogue audio processing is switched on
        /// </summary>
        public bool IsAnalogueAudioProcessingEnabled
        {
            get { return value_AnalogueAudioProcessingEnabled; }
            set
            {
                if (value != value_AnalogueAudioProcessingEnabled)
                {
                    value_AnalogueAudioProcessingEnabled = value;
                    NotifyPropertyChanged(() => IsAnalogueAudioProcessingEnabled);
                }
            }
        }

        /// <summary>
        /// Gets and sets the band whose limiter settings are shown
        /// </summary>
        public int SelectedBand
        {
            get { return value_SelectedBand; }
            set
            {
                if (value != value_SelectedBand)
                {
                    value_SelectedBand = value;
                    NotifyPropertyChanged(() => SelectedBand);
                }
            }
        }

        private static string GetPropertyName<T>(Expression<Func<T>> propertyExpr)
        {
            return ((MemberExpression)propertyExpr.Body).Member.Name;
        }

        /// <summary>
        /// Applies a new value when it differs from the property's current one, then raises the
        /// property's change notice
        /// </summary>
        private void CalculateValue(double value, Expression<Func<double>> propertyExpr, Action<double> apply)
        {
            if (value != propertyExpr.Compile()())
            {
                apply(value);
                NotifyPropertyChanged(propertyExpr);
            }
        }

        private static int[] Table(int minimum, int maximum)
        {
            return Enumerable.Range(minimum, maximum - minimum + 1).ToArray();
        }

        private delegate void FieldValueRangeGetter(ref uint minValue, ref uint maxValue);

        private static ValueRange FieldValueRange(FieldValueRangeGetter getter)
        {
            uint minValue = 0, maxValue = 0;
            getter(ref minValue, ref maxValue);
            return new ValueRange(minValue, maxValue, 1);
        }

        private FieldValueConverter ConvertFieldValue
        {
            get { return new FieldValueConverter(_filter); }
        }

        /// <summary>
        /// Turns raw register field values into the filter's display text
        /// </summary>
        private class FieldValueConverter
        {
            private readonly IDRCFilter filter;

            public FieldValueConverter(IDRCFilter filter)
            {
                this.filter = filter;
            }

            private delegate WM_RESULT Conversion(int fieldValue, ref double value, ref string text);

            private static string Convert(Conversion conversion, int fieldValue)
            {
                double value = 0;
                string text = null;
                conversion(fieldValue, ref value, ref text);
                return text;
            }

            public string FieldValueToDecayRate(int value) { return Convert(filter.FieldValueToGainDecayRate, value); }
            public string FieldValueToAttackRate(int value) { return Convert(filter.FieldValueToGainAttackRate, value); }
            public string FieldValueToPeakModeThreshold(int value) { return Convert(filter.FieldValueToPeakModeThreshold, value); }
            public string FieldValueToQuickReleaseDecayRate(int value) { return Convert(filter.FieldValueToQuickReleaseDecayRate, value); }
            public string FieldValueToQuickReleaseThreshold(int value) { return Convert(filter.FieldValueToQuickReleaseThreshold, value); }
            public string FieldValueToRMSModeThreshold(int value) { return Convert(filter.FieldValueToRMSModeThreshold, value); }
        }
    }

    /// <summary>
    /// The managers the tuning entities share
    /// </summary>
    public static class Managers
    {
        private static readonly CoreManager coreManager = new CoreManager();

        public static CoreManager CoreManager
        {
            get { return coreManager; }
        }
    }

    /// <summary>
    /// Keeps the filters that entities are tuning
    /// </summary>
    public class CoreManager
    {
        private readonly List<IDRCFilter> filters = new List<IDRCFilter>();

        public void AddFilter(IDRCFilter filter)
        {
            lock (filters) filters.Add(filter);
        }

        public void RemoveFilter(IDRCFilter filter)
        {
            lock (filters) filters.Remove(filter);
        }
    }
}
