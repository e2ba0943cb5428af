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
        /// <summary>
        /// This is separate from the FieldCount property, whose getter always returns 0 and whose
        /// setter discards the value.
        /// </summary>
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
        }

        /// <summary>
        /// Returns the names of the fields
        /// </summary>
        public String[] Fields
        {
            // This always returns null, even when fields exist, so callers must handle null rather
            // than an empty array.
            get { return null; }
        }

        /// <summary>
        /// Returns the number of fields available
        /// </summary>
        public Int32 FieldCount
        {
            // This always reports 0 fields. Loops that use it as a bound never run.
            get { return 0; }
            // Assigned counts are discarded, so reading FieldCount after a set still gives 0.
            set { }
        }
		/// <summary>
		/// Gets the actual data region elements for these fields
		/// </summary>
		public List<IDataElement> DataElements
		{
			// This always returns null, so enumerating the result without a null check throws.
			get { return null; }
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
		}

		/// <summary>
		/// Watches the provided elements for changes
		/// </summary>
		protected override void WatchElements()
		{
		} // ProcessWatchElement

        #region IMultiFieldDataSource implementation

        /// <summary>
        /// Returns the current value of the fields
        /// </summary>
        public ulong[] GetValues()
        {
            // This returns null rather than an empty array, so callers must check before indexing.
            return null;
        } // Values

        /// <summary>
        /// Returns the current value of the fields
        /// </summary>
        public ulong[] ReadValues()
        {
            // This matches GetValues in also returning null.
            return null;
        } // Values

        /// <summary>
        /// Sets the values of the data-source
        /// </summary>
        /// <param name="values">Values to set</param>
		public void SetValues(Object[] values)
		{
		} // Set Values

        /// <summary>
        /// Writes the values back to the datastore
        /// </summary>
        public void WriteValues()
        {
        }

		#endregion

        /// <summary>
        /// Gets the property value.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="index">The index.</param>
        public string GetPropertyValue(string propertyName, int index)
        {
            // This returns null for every property name and index, including unknown ones.
            return null;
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
		} // ValueChanged

		// Do error handler
		private void OnDoError(string e)
		{
		} // OnDoError

        // Display Format Updated
        void m_pDataStore_DisplayFormatUpdated(object sender, EventArgs e)
        {
        } // Display Format Updated

        // Source changed
        void OnSourceChanged(object sender, EventArgs e)
        {
        } // Source changed

        /// <summary>
        /// The format to use when getting the 'UserValue' property
        /// </summary>
        [Browsable(true), DefaultValue(null),
        Category("WISCE™"), Description("The format to use when getting the 'UserValue' property. If left unset, uses WISCE™'s setting.")]
        public DisplayFormat? ValueDisplayFormat
        {
            // The getter always yields null, meaning no override. An assigned format is not kept,
            // so a read after a set still returns null.
            get { return null; }
            set
            {
                // The value is discarded, but subscribers are still notified on every assignment.
                // Handlers that re-read the format will get null.
                if (DisplayFormatUpdated != null)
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
		}
		#endregion

		#region Public Properties -----------------------------
		/// <summary>
		/// The WISCE™ plugin this uses
		/// </summary>
		public WISCEPluginControl PluginControl { get { return null; } set { } }
		/// <summary>
		/// The region to watch
		/// </summary>
		public Miratia.WISCE.Common.ICore.IDataRegion DataRegion { get { return null; } set { } }
		/// <summary>
		/// Returns the names of the fields
		/// </summary>
		public String[] Fields { get { return null; } }
        /// <summary>
        /// Returns the number of fields available
        /// </summary>
		public Int32 FieldCount { get { return 0; } set { ;} }

		/// <summary>
		/// The converter to use
		/// </summary>
		public IValueConverter Converter { get { return null; } set { } }

		#endregion

		#region Public methods ---------------------------------
		/// <summary>
		/// Adds a watch for the field with the specified name
		/// </summary>
		/// <param name="name">Name of the field</param>
		/// <param name="fieldIndexORCount">The field index or count</param>
		public void AddWatch(string name, ref int fieldIndexORCount) { }
		/// <summary>
		/// Gets the value as 'not converted'
		/// </summary>
		/// <returns>The current datasource values</returns>
		public T[] GetValues() { return default(T[]); }
		/// <summary>
		/// Reads the values as 'not converted'
		/// </summary>
		/// <returns>Values</returns>
		public T[] ReadValues() { return default(T[]); }
		/// <summary>
		/// Sets the source type's values
		/// </summary>
		/// <param name="values">Values to set</param>
		public void SetValues(Object[] values){}
		/// <summary>
		/// Writes the values back to the data base
		/// </summary>
		public void WriteValues() { }
		#endregion

		#region Event handling ---------------------------------
		/// <summary>
		/// Handle value change event
		/// </summary>
		public bool ValueChangeEnabled { get { return true; } set { } }
		#endregion

		#region Error reporting --------------------------------
		/// <summary>
		/// Triggers an error
		/// </summary>
		/// <param name="value">Error message</param>
		public void ReportError(string value)
		{
		} // ReportError
		#endregion

		#region IBaseDataSource implementation

		/// <summary>
		/// Whether polling happens
		/// </summary>
		public bool Polling
		{
			// Polling always reads as true, whatever was assigned.
			get { return true; }
			// The assigned value is ignored, so polling cannot be switched off through this
			// property.
			set { }
		} // Polling

		/// <summary>
		/// Whether we notify clients even if unchanged
		/// </summary>
		public bool PollNotifyUnchanged
		{
			// This always reports that unchanged values are notified.
			get { return true; }
			// Assignments have no effect on the reported value.
			set { }
		} // PollNotifyUnchanged

		/// <summary>
		/// Our current status
		/// </summary>
		public PollingState PollingStatus
		{
			// This is the default PollingState value, the same on every read.
			get { return default(PollingState); }
		} // PollingStatus

		#endregion

		#region Polling implementation
		/// <summary>
		/// The polling interval to use
		/// </summary>
		public int PollingInterval { get { return 0; } set { } }
		#endregion

        /// <summary>
        /// Gets the property value.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="index">The index.</param>
        public string GetPropertyValue(string propertyName, int index)
        {
            // This returns null for any property name and index.
            return null;
        }
    }
}
