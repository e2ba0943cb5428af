using System;
using System.ComponentModel;
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.Common;
using Miratia.WISCE.Plugins;
using System.Collections.Generic;

namespace Miratia.WISCE.UIComponents
{
    /// <summary>
    /// Provides a generic implementation of a multi-field datasource with 64-bit unsigned integer format
    /// </summary>
    public class MultiFieldDataSource: FieldBaseSource, IFormattedMultiFieldDataSource<System.UInt64>
    {
        // Default display format for this source
        private static DisplayFormat m_defaultDisplayFormat = DisplayFormat.DisplayHex;
        
        // Private vars
        private List<String> m_pFields;
		/// <summary>
		/// One entry per watched data region element; it stays separate from the field names in
		/// m_pFields.
		/// </summary>
		private List<IDataElement> m_elements;
        /// <summary>
        /// A null value means no override is set. The Description attribute says the WISCE™ setting
        /// applies in that case.
        /// </summary>
        private DisplayFormat? m_DisplayFormatOverride = null;
        private int _fieldCount = 0;

        // Events
        /// <summary>
        /// Triggered whenver a field is validated
        /// </summary>
		public event ValidateMultiFieldEventHandler<ulong> ValidateMultiField;
        /// <summary>
        /// Triggered whenever the display format changes
        /// </summary>
        public event EventHandler DisplayFormatUpdated;
        /// <summary>
        /// Create an empty datastore
        /// </summary>
        public MultiFieldDataSource()
            : base()
        {
            m_pFields = new List<String>();
            m_elements = new List<IDataElement>();
        }

        /// <summary>
        /// Returns the names of the fields
        /// </summary>
        public String[] Fields
        {
            get { return m_pFields.ToArray(); }
        }

        /// <summary>
        /// Returns the number of fields available
        /// </summary>
        public Int32 FieldCount
        {
            get { return _fieldCount; }
            set { _fieldCount = value; }
        }
		/// <summary>
		/// Gets the actual data region elements for these fields
		/// </summary>
		public List<IDataElement> DataElements
		{
			get { return m_elements; }
		}

        /// <summary>
        /// The format to use when getting the 'UserValue' property
        /// </summary>
        [Browsable(true), DefaultValue(null),
        Category("WISCE™"), Description("The format to use when getting the 'UserValue' property. If left unset, uses WISCE™'s setting.")]
        public DisplayFormat? ValueDisplayFormat
        {
            // A null result means no local format is chosen. It does not mean the value is
            // unformatted.
            get { return m_DisplayFormatOverride; }
            // The event is raised on every assignment, even when the value is unchanged. The field
            // is set first, so handlers already see the new format. The null check skips raising
            // when there are no subscribers.
            set { m_DisplayFormatOverride = value; if (DisplayFormatUpdated != null) DisplayFormatUpdated(this, new EventArgs());  }
        }

		/// <summary>
		/// Adds watch(es) for element(s) with the specified name
		/// </summary>
		/// <param name="name">Name of the element(s) to watch</param>
		/// <param name="index">The index</param>
		public void AddWatch(string name, ref Int32 index)
		{
			m_pFields.Add(name);
			m_elements.Add(DataRegion == null ? null : DataRegion.GetElement(name));
			index = m_pFields.Count - 1;
			_fieldCount = m_pFields.Count;
			if (Watcher != null && m_elements[index] != null)
				Watcher.Register(m_elements[index], this, PollingInterval, Polling, PollNotifyUnchanged);
		}

		/// <summary>
		/// Watches the provided elements for changes
		/// </summary>
		protected override void WatchElements()
		{
			m_elements = m_pFields.ConvertAll(name => DataRegion.GetElement(name));
			foreach (IDataElement element in m_elements)
				if (element != null)
					Watcher.Register(element, this, PollingInterval, Polling, PollNotifyUnchanged);
		} // ProcessWatchElement

        #region IMultiFieldDataSource implementation

        /// <summary>
        /// Returns the current value of the fields
        /// </summary>
        public ulong[] GetValues()
        {
            return m_elements.ConvertAll(element => element == null ? 0 : element.UserValue).ToArray();
        } // Values

        /// <summary>
        /// Returns the current value of the fields
        /// </summary>
        public ulong[] ReadValues()
        {
            return m_elements.ConvertAll(element => element == null ? 0 : element.Read()).ToArray();
        } // Values

        /// <summary>
        /// Sets the values of the data-source
        /// </summary>
        /// <param name="values">Values to set</param>
		public void SetValues(Object[] values)
		{
			ulong[] newValues = Array.ConvertAll(values, value => Convert.ToUInt64(value));
			ValidateMultiFieldEventHandler<ulong> validate = ValidateMultiField;
			if (validate != null && !validate(this, this, newValues))
				return;
			for (int index = 0; index < newValues.Length && index < m_elements.Count; index++)
				if (m_elements[index] != null)
					m_elements[index].UserValue = newValues[index];
			WriteValues();
			UpdateValue(this);
		} // Set Values

        /// <summary>
        /// Writes the values back to the datastore
        /// </summary>
        public void WriteValues()
        {
            foreach (IDataElement element in m_elements)
                if (element != null)
                    element.Write();
        }

		#endregion

        /// <summary>
        /// Gets the property value.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="index">The index.</param>
        public string GetPropertyValue(string propertyName, int index)
        {
            return index < 0 || index >= m_elements.Count || m_elements[index] == null ? null : GetElementProperty(m_elements[index], propertyName);
        }
    } // MultiField

	/// <summary>
	/// Defines a class which represents a multi-field datasource
	/// </summary>
	/// <typeparam name="T">Type the values are converted to</typeparam>
	/// <typeparam name="S">Type of the wrapped source</typeparam>
	public class MultiFieldConverterDataSource<T, S> : IFormattedMultiFieldDataSource<T>
	{
		/// <summary>
		/// The datasource we use
		/// </summary>
		private IMultiFieldDataSource<S> source = null;
		/// <summary>
		/// The converter to use
		/// </summary>
		private IValueConverter pConverter;
		// The field elements
		private List<T> m_fieldElements;
		/// <summary>
		/// Are watches present
		/// </summary>
		private bool _watchesPresent = false;

		/// <summary>
		/// Triggered on an error
		/// </summary>
		public event ErrorHandler SetError;
		/// <summary>
		/// Triggered whenever a value changes
		/// </summary>
		public event ValueChangeEventHandler<T> ValueChange;
		/// <summary>
		/// Triggered whenever a field is validated
		/// </summary>
		public event ValidateMultiFieldEventHandler<T> ValidateMultiField;
		/// <summary>
		/// Triggered whenever the display format changes
		/// </summary>
		public event EventHandler DisplayFormatUpdated;

		/// <summary>
		/// The parameter named e carries the changed value and s the source that raised it. This is
		/// the reverse of the usual (sender, args) order.
		/// </summary>
		private void ProcessValueChange(object e, IBaseDataSource s)
		{
			if (ValueChange != null)
				ValueChange(e, this);
		} // ValueChanged

		// Do error handler
		private void OnDoError(string e)
		{
			ReportError(e);
		} // OnDoError

        // Display Format Updated
        void m_pDataStore_DisplayFormatUpdated(object sender, EventArgs e)
        {
            if (DisplayFormatUpdated != null)
                DisplayFormatUpdated(this, e);
        } // Display Format Updated

        // Source changed
        void OnSourceChanged(object sender, EventArgs e)
        {
            ProcessValueChange(sender, source);
        } // Source changed

        /// <summary>
        /// The format to use when getting the 'UserValue' property
        /// </summary>
        [Browsable(true), DefaultValue(null),
        Category("WISCE™"), Description("The format to use when getting the 'UserValue' property. If left unset, uses WISCE™'s setting.")]
        public DisplayFormat? ValueDisplayFormat
        {
            get { return source is IValueDisplayProvider ? ((IValueDisplayProvider)source).ValueDisplayFormat : null; }
            set
            {
                if (source is IValueDisplayProvider)
                    ((IValueDisplayProvider)source).ValueDisplayFormat = value;
                else if (DisplayFormatUpdated != null)
                    DisplayFormatUpdated(this, new EventArgs());

            }
        }

		#region Constructor
		/// <summary>
		/// Create object
		/// </summary>
		/// <param name="source">Data source to wrap</param>
		/// <param name="converter">Converter to use</param>
        public MultiFieldConverterDataSource(IMultiFieldDataSource<S> source, IValueConverter converter)
			: base()
		{
			this.source = source;
			pConverter = converter;
			source.ValueChange += ProcessValueChange;
			source.SetError += sender => OnDoError(sender as string);
			if (source is IValueDisplayProvider)
				((IValueDisplayProvider)source).DisplayFormatUpdated += m_pDataStore_DisplayFormatUpdated;
			if (converter is IDynamicValueConverter)
				((IDynamicValueConverter)converter).ConverterUpdated += OnSourceChanged;
		}
		#endregion

		#region Public Properties -----------------------------
		/// <summary>
		/// The WISCE™ plugin this uses
		/// </summary>
		public WISCEPluginControl PluginControl { get { return source.PluginControl; } set { source.PluginControl = value; } }
		/// <summary>
		/// The region to watch
		/// </summary>
		public Miratia.WISCE.Common.ICore.IDataRegion DataRegion { get { return source.DataRegion; } set { source.DataRegion = value; } }
		/// <summary>
		/// Returns the names of the fields
		/// </summary>
		public String[] Fields { get { return source.Fields; } }
        /// <summary>
        /// Returns the number of fields available
        /// </summary>
		public Int32 FieldCount { get { return source.FieldCount; } set { source.FieldCount = value; } }

		/// <summary>
		/// The converter to use
		/// </summary>
		public IValueConverter Converter { get { return pConverter; } set { pConverter = value; } }

		#endregion

		#region Public methods ---------------------------------
		/// <summary>
		/// Adds a watch for the field with the specified name
		/// </summary>
		/// <param name="name">Name of the field</param>
		/// <param name="fieldIndexORCount">The field index or count</param>
		public void AddWatch(string name, ref int fieldIndexORCount) { source.AddWatch(name, ref fieldIndexORCount); _watchesPresent = true; }
		/// <summary>
		/// Gets the value as 'not converted'
		/// </summary>
		/// <returns>The current datasource values</returns>
		public T[] GetValues() { return Convert(source.GetValues()); }
		/// <summary>
		/// Reads the values as 'not converted'
		/// </summary>
		/// <returns>Values</returns>
		public T[] ReadValues() { return Convert(source.ReadValues()); }
		/// <summary>
		/// Sets the source type's values
		/// </summary>
		/// <param name="values">Values to set</param>
		public void SetValues(Object[] values)
		{
			if (ValidateMultiField != null && !ValidateMultiField(this, this, Array.ConvertAll(values, value => (T)value)))
				return;
			IMultiFieldConverter<T> multiConverter = pConverter as IMultiFieldConverter<T>;
			source.SetValues(multiConverter != null ? multiConverter.ConvertBack(values) : Array.ConvertAll(values, ((IFieldConverter<T>)pConverter).ConvertBack));
		}

		/// <summary>
		/// Converts the source's values, one by one or as a whole as the converter takes them
		/// </summary>
		private T[] Convert(S[] values)
		{
			IMultiFieldConverter<T> multiConverter = pConverter as IMultiFieldConverter<T>;
			if (values == null || multiConverter != null)
				return values == null ? null : multiConverter.Convert(Array.ConvertAll(values, value => (object)value));
			return Array.ConvertAll(values, value => ((IFieldConverter<T>)pConverter).Convert(value));
		}
		/// <summary>
		/// Writes the values back to the data base
		/// </summary>
		public void WriteValues() { source.WriteValues(); }
		#endregion

		#region Event handling ---------------------------------
		/// <summary>
		/// Handle value change event
		/// </summary>
		public bool ValueChangeEnabled { get { return source.ValueChangeEnabled; } set { source.ValueChangeEnabled = value; } }
		#endregion

		#region Error reporting --------------------------------
		/// <summary>
		/// Triggers an error
		/// </summary>
		/// <param name="value">Error message</param>
		public void ReportError(string value)
		{
			if (SetError != null)
				SetError(value);
		} // ReportError
		#endregion

		#region IBaseDataSource implementation

		/// <summary>
		/// Whether polling happens
		/// </summary>
		public bool Polling
		{
			get { return source.Polling; }
			set { source.Polling = value; }
		} // Polling

		/// <summary>
		/// Whether we notify clients even if unchanged
		/// </summary>
		public bool PollNotifyUnchanged
		{
			get { return source.PollNotifyUnchanged; }
			set { source.PollNotifyUnchanged = value; }
		} // PollNotifyUnchanged

		/// <summary>
		/// Our current status
		/// </summary>
		public PollingState PollingStatus
		{
			get { return source.PollingStatus; }
		} // PollingStatus

		#endregion

		#region Polling implementation
		/// <summary>
		/// The polling interval to use
		/// </summary>
		public int PollingInterval { get { return source.PollingInterval; } set { source.PollingInterval = value; } }
		#endregion

        /// <summary>
        /// Gets the property value.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="index">The index.</param>
        public string GetPropertyValue(string propertyName, int index)
        {
            return source.GetPropertyValue(propertyName, index);
        }
    }
}
