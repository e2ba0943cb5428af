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
            defaultDisplayFormat = DisplayFormat.Hex;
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
        {
        }

        /// <summary>
        /// Creates a new instance of the FieldDataSource class with the given WISCE plugin, field name, and event handler.
        /// </summary>
        /// <param name="pluginControl">The WISCE plugin instance to associate the data source with.</param>
        /// <param name="fieldName">The name of the field to read and write.</param>
        /// <param name="DataSource_ValueChange">The event handler to handle the value change of this data source.</param>
        public FieldDataSource(WISCEPluginControl pluginControl, String fieldName, ValueChangeEventHandler<ulong> DataSource_ValueChange)
        {            
        }

        /// <summary>
        /// Creates a new instance of the FieldDataSource class with the given WISCE plugin, data region, and field name.
        /// </summary>
        /// <param name="pluginControl">The WISCE plugin instance to associate the data source with.</param>
        /// <param name="region">The data region of which the designated field is a member.</param>
        /// <param name="fieldName">The name of the field to read and write.</param>
        public FieldDataSource(WISCEPluginControl pluginControl, IDataRegion region, String fieldName)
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
        }

        #region Properties

        /// <summary>
        /// Gets or sets the name of the field.
        /// </summary>
        [Category("WISCE™"), Browsable(true)]
        public String Field
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// The data element associated with this data source. This is populated from Field and DataRegion.
        /// </summary>
        [Browsable(false)]
        public IDataElement DataElement
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// Returns the collection of values.
        /// </summary>
        [Browsable(false)]
        public DataElementValueCollection Values
        {
            get { return null; }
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
            get { return default(ulong); }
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
            return default(ulong);
        }

        /// <summary>
        /// Reads the value of the field within the data region explicitly from the WISCE plugin.
        /// </summary>
        public ulong ReadValue()
        {
            return default(ulong);
        }

        /// <summary>
        /// Updates the value of the field.
        /// </summary>
        /// <param name="caller">The effective caller of the method.</param>
        /// <param name="value">The new value of the field.</param>
        public void SetValue(object caller, object value)
        {            
        }

        /// <summary>
        /// Writes the value of the field within the data region to the plugin.
        /// </summary>
        public void WriteValue()
        {
        }

        /// <summary>
        /// Watches elements of the field after the field data source has been initialized and connected.
        /// </summary>
        protected override void WatchElements()
        {
        }

        /// <summary>
        /// Retrieves the parameter used to initialize the named property.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        /// <returns>The parameter used to initialize the named property or null if the property does not exist.</returns>
        public String GetPropertyValue(String propertyName)
        {
            return default(String);
        }

        #endregion
    }
}
