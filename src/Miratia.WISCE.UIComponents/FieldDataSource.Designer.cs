using System;
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.Plugins;
using System.ComponentModel;
using Miratia.WISCE.Common;

namespace Miratia.WISCE.UIComponents
{
    [LicenseProvider(typeof(WisceDataSourceLicenseProvider))]
    public class FieldDataSource : FieldBaseSource, IFormattedFieldDataSource<ulong>, IFieldDataSource<ulong>, IBaseDataSourceHandler<ulong>, IBaseDataSource, IPoller, IBaseFieldDataSource, IValueDisplayProvider
    {
        // Declare variables                
        private static DisplayFormat defaultDisplayFormat;
        private String fieldName;
        private DisplayFormat? displayFormat;
        private ValidateFieldEventHandler<ulong> validateFieldHandler;
        private EventHandler displayFormatUpdatedHandler;
        private IDataElement dataElement;

        // Events
        /// <summary>
        /// Occurs when the field value should be validated.
        /// </summary>
        public event ValidateFieldEventHandler<ulong> ValidateField;

        ///<summary>
        ///Occurs when the display format is changed.
        ///</summary>
        public event EventHandler DisplayFormatUpdated;

        static FieldDataSource()
        {
            LicenseManager.Validate(typeof(FieldDataSource));
            defaultDisplayFormat = DisplayFormat.DisplayHex;
        }

        /// <summary>
        /// Creates a new instance of the FieldDataSource class.
        /// </summary>
        public FieldDataSource()
        {
        }

        /// <summary>
        /// Creates a new instance of the FieldDataSource class with the given WISCE plugin and field name.
        /// </summary>
        /// <param name="pluginControl">The WISCE plugin instance to associate the data source with.</param>
        /// <param name="fieldName">The name of the field to read and write.</param>
        public FieldDataSource(WISCEPluginControl pluginControl, String fieldName)
            : this(pluginControl, null, fieldName, null)
        {
        }

        /// <summary>
        /// Creates a new instance of the FieldDataSource class with the given WISCE plugin, field name, and event handler.
        /// </summary>
        /// <param name="pluginControl">The WISCE plugin instance to associate the data source with.</param>
        /// <param name="fieldName">The name of the field to read and write.</param>
        /// <param name="DataSource_ValueChange">The event handler to handle the value change of this data source.</param>
        public FieldDataSource(WISCEPluginControl pluginControl, String fieldName, ValueChangeEventHandler<ulong> DataSource_ValueChange)
            : this(pluginControl, null, fieldName, DataSource_ValueChange)
        {            
        }

        /// <summary>
        /// Creates a new instance of the FieldDataSource class with the given WISCE plugin, data region, and field name.
        /// </summary>
        /// <param name="pluginControl">The WISCE plugin instance to associate the data source with.</param>
        /// <param name="region">The data region of which the designated field is a member.</param>
        /// <param name="fieldName">The name of the field to read and write.</param>
        public FieldDataSource(WISCEPluginControl pluginControl, IDataRegion region, String fieldName)
            : this(pluginControl, region, fieldName, null)
        {
        }

        /// <summary>
        /// Creates a new instance of the FieldDataSource class with the given WISCE plugin, data region, field name, and event handler.
        /// </summary>
        /// <param name="pluginControl">The WISCE plugin instance to associate the data source with.</param>
        /// <param name="region">The data region of which the designated field is a member.</param>
        /// <param name="fieldName">The name of the field to read and write.</param>
        /// <param name="DataSource_ValueChange">The event handler to handle the value change of this data source.</param>
        public FieldDataSource(WISCEPluginControl pluginControl, IDataRegion region, String fieldName, ValueChangeEventHandler<ulong> DataSource_ValueChange)
        {            
            this.fieldName = fieldName;
            if (DataSource_ValueChange != null)
                ValueChange += DataSource_ValueChange;
            DataRegion = region;
            PluginControl = pluginControl;
        }

        #region Properties

        /// <summary>
        /// Gets or sets the name of the field.
        /// </summary>
        [Category("WISCE™"), Browsable(true)]
        public String Field
        {
            get { return fieldName; }
            set { fieldName = value; dataElement = null; Connect(); }
        }

        /// <summary>
        /// The data element associated with this data source. This is populated from Field and DataRegion.
        /// </summary>
        [Browsable(false)]
        public IDataElement DataElement
        {
            get
            {
                if (dataElement == null && fieldName != null && DataRegion != null)
                    dataElement = DataRegion.GetElement(fieldName);
                return dataElement;
            }
            set { dataElement = value; }
        }

        /// <summary>
        /// Returns the collection of values.
        /// </summary>
        [Browsable(false)]
        public DataElementValueCollection Values
        {
            get { return DataElement == null ? null : DataElement.Values; }
        }

        /// <summary>
        /// Gets the minimum possible value for this data source. Determined from the data element bit width or connected value ranges.
        /// </summary>
        [Browsable(false)]
        public ulong MinValue
        {
            get { return default(ulong); }
        }

        /// <summary>
        /// Gets the maximum possible value for this data source. Determined from the data element bit width or connected value ranges.
        /// </summary>
        [Browsable(false)]
        public ulong MaxValue
        {
            get { return DataElement == null ? 0 : DataElement.MaxValue; }
        }

        /// <summary>
        /// Gets whether the field has readable bits.
        /// </summary>
        [Browsable(false)]
        public bool CanRead
        {
            get { return DataElement != null && DataElement.GetReadableMask() != 0; }
        }

        /// <summary>
        /// Gets whether the field has writable bits.
        /// </summary>
        [Browsable(false)]
        public bool CanWrite
        {
            get { return DataElement != null && DataElement.GetWritableMask() != 0; }
        }

        /// <summary>
        /// Gets whether the field exists in the data region.
        /// </summary>
        [Browsable(false)]
        public bool ValidField
        {
            get { return DataElement != null && DataElement.Exists; }
        }

        /// <summary>
        /// Gets the value in ValueDisplayFormat, or WISCE's default format when that is unset.
        /// </summary>
        [Browsable(false)]
        public string UserValue
        {
            get { return GetDisplayValue(ValueDisplayFormat ?? defaultDisplayFormat); }
        }

        /// <summary>
        /// Gets or sets how DataSource should convert its values when used as Auto $. If not set, uses WISCE's default.
        /// </summary>
        [Category("WISCE™"), DefaultValue(null), Description("The format to use when getting the 'UserValue' property. If left unset, uses WISCE™'s setting."), Browsable(true)]
        public DisplayFormat? ValueDisplayFormat
        {
            get;
            set;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Gets the value of the field within the data region.
        /// </summary>
        /// <returns>The value of the field within the data region.</returns>
        public ulong GetValue()
        {
            return DataElement == null ? 0 : DataElement.UserValue;
        }

        /// <summary>
        /// Gets the value of the field in the given display format (hex '1Ah', decimal '26' or binary '1_1010').
        /// </summary>
        public String GetDisplayValue(DisplayFormat format)
        {
            return UInt64ToStringConverter.Format(GetValue(), format);
        }

        /// <summary>
        /// Reads the value of the field within the data region explicitly from the WISCE plugin.
        /// </summary>
        public ulong ReadValue()
        {
            return DataElement == null ? 0 : DataElement.Read();
        }

        /// <summary>
        /// Updates the value of the field.
        /// </summary>
        /// <param name="caller">The effective caller of the method.</param>
        /// <param name="value">The new value of the field.</param>
        public void SetValue(object caller, object value)
        {            
            ulong newValue = Convert.ToUInt64(value);
            ValidateFieldEventHandler<ulong> validate = ValidateField;
            if (DataElement == null || (validate != null && !validate(caller, this, newValue)))
                return;
            DataElement.UserValue = newValue;
            WriteValue();
            UpdateValue(caller);
        }

        /// <summary>
        /// Writes the value of the field within the data region to the plugin.
        /// </summary>
        public void WriteValue()
        {
            if (DataElement != null)
                DataElement.Write();
        }

        /// <summary>
        /// Watches elements of the field after the field data source has been initialized and connected.
        /// </summary>
        protected override void WatchElements()
        {
            if (DataElement != null)
                Watcher.Register(DataElement, this, PollingInterval, Polling, PollNotifyUnchanged);
        }

        /// <summary>
        /// Retrieves the parameter used to initialize the named property.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        /// <returns>The parameter used to initialize the named property or null if the property does not exist.</returns>
        public String GetPropertyValue(String propertyName)
        {
            return DataElement == null ? null : GetElementProperty(DataElement, propertyName);
        }

        #endregion
    }
}
