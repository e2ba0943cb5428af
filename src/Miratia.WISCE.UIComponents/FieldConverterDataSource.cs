using System;
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.Plugins;
using System.ComponentModel;
using Miratia.WISCE.Common;

namespace Miratia.WISCE.UIComponents
{
    /// <summary>
    /// LicenseManager.Validate reads this attribute to find the provider, so removing it changes
    /// which licence check applies to every instantiation.
    /// </summary>
    [LicenseProvider(typeof(WisceDataSourceLicenseProvider))]
    public class FieldConverterDataSource<T, S> : IFormattedFieldDataSource<T>, IFieldDataSource<T>, IBaseDataSourceHandler<T>, IBaseDataSource, IPoller, IBaseFieldDataSource, IValueDisplayProvider
    {
        // Declare variables
        private IFieldDataSource<S> source;
        /// <summary>
        /// The converter maps between the source's S values and the T values exposed by this data
        /// source.
        /// </summary>
        private IFieldConverter<T> converter;
        private T value;
        private bool valueChangeEnabled;
        private ErrorHandler setErrorHandler;
        /// <summary>
        /// Private delegate fields kept alongside the public events of the same kind.
        /// </summary>
        private ValueChangeEventHandler<T> valueChangeHandler;
        private ValidateFieldEventHandler<T> validateFieldHandler;
        private EventHandler displayFormatUpdatedHandler;

        // Events
        /// <summary>
        /// Occurs when an error needs to be shown.
        /// </summary>
        public event ErrorHandler SetError;

        /// <summary>
        /// Occurs when the value should change.
        /// </summary>
        public event ValueChangeEventHandler<T> ValueChange;

        /// <summary>
        /// Occurs when the field value should be validated.
        /// </summary>
        public event ValidateFieldEventHandler<T> ValidateField;

        ///<summary>
        ///Occurs when the display format is changed.
        ///</summary>
        public event EventHandler DisplayFormatUpdated;

        /// <summary>
        /// Creates a new instance of the FieldConverterDataSource class with the given data source and converter.
        /// </summary>
        /// <param name="source">Source of the values to convert.</param>
        /// <param name="converter">Converter between the source values and converted values.</param>
        public FieldConverterDataSource(IFieldDataSource<S> source, IFieldConverter<T> converter)
        {
            this.source = source;
            this.converter = converter;
            valueChangeEnabled = true;
            source.ValueChange += Source_ValueChange;
            source.SetError += sender => Source_SetError(sender as string);
            if (source is IValueDisplayProvider)
                ((IValueDisplayProvider)source).DisplayFormatUpdated += Source_DisplayFormatUpdated;
            if (converter is IDynamicValueConverter)
                ((IDynamicValueConverter)converter).ConverterUpdated += Converter_Changed;
        }

        #region Properties

        /// <summary>
        /// Gets or sets the WISCE control to which this data source is attached.
        /// </summary>
        public WISCEPluginControl PluginControl
        {
            get { return source.PluginControl; }
            set { source.PluginControl = value; }
        }

        /// <summary>
        /// Gets or sets the data region which can be accessed by this data source.
        /// </summary>
        public IDataRegion DataRegion
        {
            get { return source.DataRegion; }
            set { source.DataRegion = value; }
        }

        /// <summary>
        /// Gets or sets the name of the field.
        /// </summary>
        public string Field
        {
            get { return source.Field; }
            set { source.Field = value; }
        }

        /// <summary>
        /// Gets or sets the field converter for this data source.
        /// </summary>
        public IFieldConverter<T> Converter
        {
            get { return converter; }
            set { converter = value; }
        }

        /// <summary>
        /// Gets the minimum value, as restricted by the data region. The maximum value is not returned as this data source is for a single field and as such, no maximum can be provided.
        /// </summary>
        [Browsable(false)]
        public T MinValue { get { return converter.Convert(source.MinValue); } }

        /// <summary>
        /// Gets the maximum value. Return default(T), as the maximum is not touched in data sources for single fields, as it cannot be specified anyway. 
        /// </summary>
        [Browsable(false)]
        public T MaxValue { get { return converter.Convert(source.MaxValue); } }

        [Browsable(false)]
        public bool CanRead { get { return source.CanRead; } }

        [Browsable(false)]
        public bool CanWrite { get { return source.CanWrite; } }

        [Browsable(false)]
        public bool HasUpdated { get { return source.HasUpdated; } }

        [Browsable(false)]
        public bool ValidField { get { return source.ValidField; } }

        [Browsable(false)]
        public string UserValue { get { return source.UserValue; } }

        public string GetDisplayValue(DisplayFormat format)
        {
            return source.GetDisplayValue(format);
        }

        /// <summary>
        /// Returns the collection of values.
        /// </summary>
        [Browsable(false)]
        public DataElementValueCollection Values
        {
            // Values can be null, so enumerate it only after a null check.
            get { return source.Values; }
        }

        /// <summary>
        /// Gets or sets whether the value change event of the data source is enabled. This should be enabled by default.
        /// </summary>
        public bool ValueChangeEnabled
        {
            // Enabled by default, as documented.
            get { return valueChangeEnabled; }
            set
            {                     
                valueChangeEnabled = value;
            }
        }

        /// <summary>
        /// Gets or sets the polling interval for the data source, in milliseconds.
        /// </summary>
        public int PollingInterval
        {
            // The interval is in milliseconds.
            get { return source.PollingInterval; }
            set { source.PollingInterval = value; }
        }

        /// <summary>
        /// Gets or sets whether or not input updates should be polled.
        /// </summary>
        public bool Polling
        {
            get { return source.Polling; }
            set { source.Polling = value; }
        }

        /// <summary>
        /// Gets or sets whether or not the poller should return every poll, or only when it detects a change.
        /// </summary>
        public bool PollNotifyUnchanged
        {
            get { return source.PollNotifyUnchanged; }
            set { source.PollNotifyUnchanged = value; }
        }

        /// <summary>
        /// Gets the current status of the polling functionality.
        /// </summary>
        public PollingState PollingStatus
        {
            get { return source.PollingStatus; }
        }

        /// <summary>
        /// Gets or sets how DataSource should convert its values when used as Auto $. If not set, uses WISCE's default.
        /// </summary>
        [Category("WISCE™"), DefaultValue(null), Description("The format to use when getting the 'UserValue' property. If left unset, uses WISCE™'s setting."), Browsable(true)]
        public DisplayFormat? ValueDisplayFormat
        {
            // Null here means no per-source format is set, and the tool-wide display format
            // applies, as the attribute description states.
            get { return source is IValueDisplayProvider ? ((IValueDisplayProvider)source).ValueDisplayFormat : null; }
            set
            {
                if (converter is IValueDisplayProvider)
                    ((IValueDisplayProvider)converter).ValueDisplayFormat = value;
                if (source is IValueDisplayProvider)
                    ((IValueDisplayProvider)source).ValueDisplayFormat = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets a new data set containing the converted values for this data source.
        /// </summary>
        /// <returns>Converted data set containing the converted values.</returns>
        public T GetValue()
        {
            return converter.Convert(source.GetValue());
        }

        /// <summary>
        /// Reads the new data sets containing the converted values for this data source explicity from the WISCE plugin.
        /// </summary>
        public T ReadValue()
        {
            return converter.Convert(source.ReadValue());
        }

        /// <summary>
        /// Updates the value of the field.
        /// </summary>
        /// <param name="caller">The effective caller of the method.</param>
        /// <param name="value">The new value of the field.</param>
        public void SetValue(object caller, object value)
        {            
            ValidateFieldEventHandler<T> validate = ValidateField;
            if (validate == null || validate(caller, this, (T)value))
                source.SetValue(caller, converter.ConvertBack(value));
        }
        /// <summary>
        /// Writes the data sets containing the converted values for this data source to memory block, ready to be written to the plugin. If validation is enabled, the values will be validated against the minimum and maximum field values in this data source.
        /// </summary>
        public void WriteValue()
        {
            source.WriteValue();
        }

        /// <summary>
        /// This signature matches the source's value change event, so it can be attached to
        /// IFieldDataSource&lt;S&gt; notifications.
        /// </summary>
        private void Source_ValueChange(Object sender, IBaseDataSource dataSource)
        {
            ValueChangeEventHandler<T> handler = ValueChange;
            if (valueChangeEnabled && handler != null)
                handler(sender, this);
        }

        /// <summary>
        /// This takes the bare message string of the ErrorHandler delegate used by SetError.
        /// </summary>
        private void Source_SetError(string message)
        {
            ReportError(message);
        }

        /// <summary>
        /// This has the standard EventHandler shape, matching DisplayFormatUpdated on the source.
        /// </summary>
        private void Source_DisplayFormatUpdated(Object sender, EventArgs e)
        {
            EventHandler handler = DisplayFormatUpdated;
            if (handler != null)
                handler(this, e);
        }

        private void Converter_Changed(Object sender, EventArgs e)
        {
            Source_ValueChange(sender, this);
        }

        /// <summary>
        /// Retrieves the parameter used to initialize the named property.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        /// <returns>The parameter used to initialize the named property or null if the property does not exist.</returns>
        public String GetPropertyValue(String propertyName)
        {
            // Per the documentation, null is the result for a property name that does not exist.
            return source.GetPropertyValue(propertyName);
        }

        /// <summary>
        /// Reports an error message to the object, displaying it to the user or to somewhere they can access it.
        /// </summary>
        public void ReportError(String value)
        {
            ErrorHandler handler = SetError;
            if (handler != null)
                handler(value);
        }

        /// <summary>
        /// A generic class gets one static constructor run for each closed type.
        /// FieldConverterDataSource&lt;ulong, ulong&gt; and FieldConverterDataSource&lt;int,
        /// ulong&gt;, for example, are each validated separately, the first time each is touched.
        /// </summary>
        static FieldConverterDataSource()
        {
            // LicenseManager.Validate throws a LicenseException when the provider named in the
            // LicenseProvider attribute grants no licence. Because this runs in the static
            // constructor, the failure surfaces as a TypeInitializationException on first use of
            // the type, and the type stays unusable afterwards.
            LicenseManager.Validate(typeof(FieldConverterDataSource<T, S>));
        }
        #endregion
    }
}
