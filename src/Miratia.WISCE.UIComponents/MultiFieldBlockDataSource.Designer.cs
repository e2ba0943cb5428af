using System;
using System.Collections.Generic;
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.Plugins;
using System.ComponentModel;
using Miratia.WISCE.Common;

namespace Miratia.WISCE.UIComponents
{
    [LicenseProvider(typeof(WisceDataSourceLicenseProvider))]
    public class MultiFieldBlockDataSource : FieldBaseSource, IFormattedMultiFieldDataSource<ulong>, IMultiFieldDataSource<ulong>, IBaseDataSourceHandler<ulong>, IBaseDataSource, IPoller, IBaseFieldsDataSource, IValueDisplayProvider
    {
        // Declare variables                
        private static DisplayFormat defaultDisplayFormat;
        private String startFieldName;
        private String baseFieldName;
        private Int32 fieldCount;
        private List<String> fieldNames;
        private List<IDataElement> dataElements;
        private DisplayFormat? displayFormat;
        private ValidateMultiFieldEventHandler<ulong> validateMultiFieldHandler;
        private EventHandler displayFormatUpdatedHandler;
        private Int32 startIndex;

        // Events
        /// <summary>
        /// Occurs when the field value should be validated.
        /// </summary>
        public event ValidateMultiFieldEventHandler<ulong> ValidateMultiField;

        ///<summary>
        ///Occurs when the display format is changed.
        ///</summary>
        public event EventHandler DisplayFormatUpdated;

        static MultiFieldBlockDataSource()
        {
            LicenseManager.Validate(typeof(MultiFieldBlockDataSource));
            defaultDisplayFormat = DisplayFormat.DisplayHex;
        }

        /// <summary>
        /// Creates a new instance of the MultiFieldBlockDataSource class.
        /// </summary>
        public MultiFieldBlockDataSource()
        {
        }

        /// <summary>
        /// Creates a new instance of the MultiFieldBlockDataSource class given a WISCE plugin instance, the starting field name, and the field count.
        /// </summary>
        /// <param name="pluginControl">The WISCE plugin instance to associate the data source with.</param>
        /// <param name="startFieldName">The name of the first field in the field block to read and write.</param>
        /// <param name="fieldCount">The number of fields in the field block to read and write.</param>
        public MultiFieldBlockDataSource(WISCEPluginControl pluginControl, String startFieldName, Int32 fieldCount)
            : this(pluginControl, null, startFieldName, fieldCount, null)
        {
        }

        /// <summary>
        /// Creates a new instance of the MultiFieldBlockDataSource class given a WISCE plugin instance, the starting field name,  the field count, and the event handler.
        /// </summary>
        /// <param name="pluginControl">The WISCE plugin instance to associate the data source with.</param>
        /// <param name="startFieldName">The name of the first field in the field block to read and write.</param>
        /// <param name="fieldCount">The number of fields in the field block to read and write.</param>
        /// <param name="DataSource_ValueChange">The event handler to handle the value change of this data source.</param>
        public MultiFieldBlockDataSource(WISCEPluginControl pluginControl, String startFieldName, Int32 fieldCount, ValueChangeEventHandler<ulong> DataSource_ValueChange)
            : this(pluginControl, null, startFieldName, fieldCount, DataSource_ValueChange)
        {            
        }

        /// <summary>
        /// Creates a new instance of the MultiFieldBlockDataSource class given a WISCE plugin instance, a data region, the starting field name, and the field count.
        /// </summary>
        /// <param name="pluginControl">The WISCE plugin instance to associate the data source with.</param>
        /// <param name="region">The data region of which the designated fields are members.</param>
        /// <param name="startFieldName">The name of the first field in the field block to read and write.</param>
        /// <param name="fieldCount">The number of fields in the field block to read and write.</param>
        public MultiFieldBlockDataSource(WISCEPluginControl pluginControl, IDataRegion region, String startFieldName, Int32 fieldCount)
            : this(pluginControl, region, startFieldName, fieldCount, null)
        {
        }

        /// <summary>
        /// Creates a new instance of the MultiFieldBlockDataSource class given a WISCE plugin instance, a data region, the starting field name, the field count, and the event handler.
        /// </summary>
        /// <param name="pluginControl">The WISCE plugin instance to associate the data source with.</param>
        /// <param name="region">The data region of which the designated fields are members.</param>
        /// <param name="startFieldName">The name of the first field in the field block to read and write.</param>
        /// <param name="fieldCount">The number of fields in the field block to read and write.</param>
        /// <param name="DataSource_ValueChange">The event handler to handle the value change of this data source.</param>
        public MultiFieldBlockDataSource(WISCEPluginControl pluginControl, IDataRegion region, String startFieldName, Int32 fieldCount, ValueChangeEventHandler<ulong> DataSource_ValueChange)
        {            
            this.startFieldName = startFieldName;
            this.fieldCount = fieldCount;
            if (DataSource_ValueChange != null)
                ValueChange += DataSource_ValueChange;
            DataRegion = region;
            PluginControl = pluginControl;
        }

        #region Properties

        /// <summary>
        /// Gets the collection of field names in this field block data source.
        /// </summary>
        [Category("WISCE™"), Browsable(true)]
        public String[] Fields
        {
            get { return DataElements == null ? null : DataElements.ConvertAll(element => element.Name).ToArray(); }
        }

        /// <summary>
        /// Gets or sets the number of fields in the fields block.
        /// </summary>
        [Category("WISCE™"), Browsable(true)]
        public Int32 FieldCount
        {
            get { return fieldCount; }
            set { AddWatch(startFieldName, ref value); }
        }

        /// <summary>
        /// Gets the list of data elements associated with the data fields in this data source.
        /// </summary>
        [Browsable(false)]
        public List<IDataElement> DataElements
        {
            get
            {
                IDataElementCollection elements = dataElements != null || startFieldName == null || DataRegion == null ? null : DataRegion.GetElements(startFieldName, fieldCount);
                if (elements != null)
                {
                    dataElements = new List<IDataElement>();
                    foreach (IDataElement element in elements)
                        dataElements.Add(element);
                }
                return dataElements;
            }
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
        /// Adds a watch for the fields from the named fields. Useful when the DataRegion is changed.
        /// </summary>
        /// <param name="name">The name of the first field.</param>
        /// <param name="fieldCount">The number of fields that must be watched.</param>
        public void AddWatch(String name, ref Int32 fieldCount)
        {
            startFieldName = name;
            this.fieldCount = fieldCount;
            dataElements = null;
            Connect();
            if (DataElements != null)
                fieldCount = this.fieldCount = dataElements.Count;
        }

        /// <summary>
        /// Gets the values of the fields within the data region.
        /// </summary>
        /// <returns>The value of the fields within the data region.</returns>
        public ulong[] GetValues()
        {
            return DataElements == null ? new ulong[0] : dataElements.ConvertAll(element => element.UserValue).ToArray();
        }

        /// <summary>
        /// Reads the values of the fields within the data region explicitly from the WISCE plugin.
        /// </summary>
        public ulong[] ReadValues()
        {
            return DataElements == null ? new ulong[0] : dataElements.ConvertAll(element => element.Read()).ToArray();
        }

        /// <summary>
        /// Updates the values of the fields.
        /// <param name="values">The new values of the field.</param>
        /// </summary>
        public void SetValues(object[] values)
        {            
            ulong[] newValues = Array.ConvertAll(values, value => Convert.ToUInt64(value));
            ValidateMultiFieldEventHandler<ulong> validate = ValidateMultiField;
            if (DataElements == null || (validate != null && !validate(this, this, newValues)))
                return;
            for (int index = 0; index < newValues.Length && index < dataElements.Count; index++)
                dataElements[index].UserValue = newValues[index];
            WriteValues();
            UpdateValue(this);
        }

        /// <summary>
        /// Writes the values of the fields within the data region to the plugin.
        /// </summary>
        public void WriteValues()
        {
            if (DataElements != null)
                dataElements.ForEach(element => element.Write());
        }

        /// <summary>
        /// Watches elements of the field after the field data source has been initialized and connected.
        /// </summary>
        protected override void WatchElements()
        {
            if (DataElements != null && dataElements.Count > 0)
                Watcher.RegisterBlock(dataElements[0], dataElements.Count, this, PollingInterval, Polling, PollNotifyUnchanged);
        }

        /// <summary>
        /// Retrieves the parameter used to initialize the named property.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        /// <returns>The parameter used to initialize the named property or null if the property does not exist.</returns>
        public String GetPropertyValue(String propertyName, Int32 index)
        {
            return DataElements == null || index < 0 || index >= dataElements.Count ? null : GetElementProperty(dataElements[index], propertyName);
        }

        #endregion
    }
}
