using System;
using Miratia.WISCE.Common.ICore;
using System.Windows.Forms;
using Miratia.WISCE.Plugins;
using System.ComponentModel;
using System.Drawing;
using Miratia.WISCE.Common;

namespace Miratia.WISCE.UIComponents
{
    /// <summary>
    /// Delegate to handle errors signalled from the <see cref="FieldBaseSource"/>
    /// </summary>
    /// <param name="sender">The source of the error condition</param>
    public delegate void ErrorHandler(object sender);

    /// <summary>
    /// LicenseManager.Validate in the static constructor looks up this attribute to find the
    /// provider, so removing it changes how the class is licensed.
    /// </summary>
    [LicenseProvider(typeof(WisceLicenseProvider))]
    public abstract class FieldBaseSource : IElementListener
    {
        private bool wisceReady;
        private ContainerControl containerControl;
        private Miratia.WISCE.Common.ICore.IElementWatcher watcher;
        private WISCEPluginControl pluginControl;
        private IDataRegion dataRegion;
        private bool valueChangeEnabled;
        private int pollingInterval;
        private bool polling;
        private bool pollNotifyUnchanged;
        private PollingState pollingStatus;
        /// <summary>
        /// This array is static, so every instance and subclass shares it. Changing an entry
        /// changes the bound property names for all data sources at once.
        /// </summary>
        private static string[] properties;

        /// <summary>
        /// Occurs when there is a need to alert the user of an error condition
        /// </summary>
        public event ErrorHandler SetError;

        /// <summary>
        /// Notifies listeners that the underlying value has been changed
        /// </summary>
        public event ValueChangeEventHandler<ulong> ValueChange;

        /// <summary>
        /// The licence check runs once per AppDomain, before any static member or instance is used.
        /// A failed check throws TypeInitializationException on every later access to the type,
        /// including the static factory methods.
        /// </summary>
        static FieldBaseSource()
        {
            LicenseManager.Validate(typeof(FieldBaseSource));
            // These are the names of the properties a control binds to. They must match the
            // property names exactly, because binding is done by string.
            properties = new string[] { "UserValue", "FormattedValue", "Name", "Description", "DisplayText" };
        }

        /// <summary>
        /// No state is set up here. The bindings come from properties assigned after construction,
        /// such as PluginControl and DataRegion, so a designer can create the object first and
        /// configure it later.
        /// </summary>
        public FieldBaseSource()
        {
            valueChangeEnabled = true;
        }

        /// <summary>
        /// WISCE Client Plugin event handler
        /// </summary>
        /// <param name="e">Object that raised the event</param>
        /// <param name="s">Event arguments</param>
        private void PulseinvokeForm(object e, WISCEEventArgs s)
        {
        }

        /// <summary>
        /// WISCE event handler
        /// </summary>
        /// <param name="e">Object that raised the event</param>
        /// <param name="s">Event arguments</param>
        private void OpenBoundaryMarkerInvoke(object e, WISCEEventArgs s)
        {
        }

        /// <summary>
        /// WISCE event handler
        /// </summary>
        /// <param name="e">Object that raised the event</param>
        /// <param name="s">Event argumnets</param>
        private void wisceEvent(object e, WISCEEventArgs s)
        {
        }
        /// <summary>
        /// WISCE event handler
        /// </summary>
        /// <param name="e">Object that raised the event</param>
        /// <param name="s">Event arguments</param>
        private void OnProfillerCreate(object e, WISCEEventArgs s)
        {
        }

        /// <summary>
        /// Override this method to watch different elements at start up
        /// </summary>
        protected abstract void WatchElements();
        /// <summary>
        /// Called when the region invokes the <see cref="IElementListener.ValueChange"/>
        /// </summary>
        /// <param name="sender">Region that has had it's value changed</param>
        public void NotifyElementChange(object sender)
        {
            HasUpdated = true;
            UpdateValue(sender);
        }

        /// <summary>
        /// Called to tell the <see cref="FieldBaseSource"/> to update the information it has about the field's value.
        /// This can be called in anticipation of a change event.
        /// </summary>
        /// <param name="caller">The object requesting an update to the value</param>
        public void UpdateValue(object caller)
        {
            ValueChangeEventHandler<ulong> handler = ValueChange;
            if (valueChangeEnabled && handler != null)
                handler(caller, this as IBaseDataSource);
        }
        /// <summary>
        /// Clears any error condition created by a previous call to <see cref="ReportError"/>
        /// </summary>
        public void ClearError()
        {
            ReportError(null);
        }
        /// <summary>
        /// Creates an instance of the <see cref="FieldBaseSource"/> that returns typed values
        /// </summary>
        /// <typeparam name="T">The type of the value</typeparam>
        /// <typeparam name="S">The type of the desired value</typeparam>
        /// <typeparam name="SRC">The source object type</typeparam>
        /// <typeparam name="CNV">The converter object type</typeparam>
        /// <param name="pluginControl">Plugin Control</param>
        /// <param name="region">Data Region</param>
        /// <param name="fieldName">Name of field</param>
        /// <param name="DataSource_ValueChange">Handler of Value Change event</param>
        /// <returns>A typed <see cref="FieldBaseSource"/></returns>
        public static FieldConverterDataSource<T, S> CreateFieldDataSource<T, S, SRC, CNV>(WISCEPluginControl pluginControl, IDataRegion region, string fieldName, ValueChangeEventHandler<T> DataSource_ValueChange)
            where SRC : IFieldDataSource<S>, new()
            where CNV : IFieldConverter<T>, new()
        {
            // The four type parameters separate the presented type T from the raw type S. SRC and
            // CNV choose the source and converter types. The handler is typed on T, so listeners
            // receive the converted value, not the raw field value.
            SRC source = new SRC();
            source.PluginControl = pluginControl;
            source.DataRegion = region;
            source.Field = fieldName;
            FieldConverterDataSource<T, S> dataSource = new FieldConverterDataSource<T, S>(source, new CNV());
            if (DataSource_ValueChange != null)
                dataSource.ValueChange += DataSource_ValueChange;
            return dataSource;
        }
        /// <summary>
        /// Creates an instance of the <see cref="FieldBaseSource"/> that returns typed values
        /// </summary>
        /// <returns>A <see cref="FieldBaseSource"/> that can be used to retreive the value as a bool? type</returns>
        public static FieldConverterDataSource<bool?, ulong> FieldToBoolDataSource()
        {
            // Every typed family below stores the raw field as ulong and differs only in the
            // presented type (bool?, string, int, ulong). The overloads add, in order: no
            // arguments, a field name, a plugin control with a handler, and then a region.
            return CreateFieldDataSource<bool?, ulong, FieldDataSource, UInt64ToBoolConverter>(null, null, null, null);
        }

        /// <summary>
        /// Creates an instance of the <see cref="FieldBaseSource"/> that returns typed values
        /// </summary>
        /// <param name="fieldName">Name of the field</param>
        /// <returns>A <see cref="FieldBaseSource"/> that can be used to retreive the value as a bool? type</returns>
        public static FieldConverterDataSource<bool?, ulong> FieldToBoolDataSource(string fieldName)
        {
            // Takes a field name but no region or plugin control, so those bindings have to be
            // assigned before the source can reach a value.
            return CreateFieldDataSource<bool?, ulong, FieldDataSource, UInt64ToBoolConverter>(null, null, fieldName, null);
        }

        /// <summary>
        /// Creates an instance of the <see cref="FieldBaseSource"/> that returns typed values
        /// </summary>
        /// <param name="pluginControl">Plugin Control</param>
        /// <param name="DataSource_ValueChange">Value Change event handler</param>
        /// <returns>A <see cref="FieldBaseSource"/> that can be used to retreive the value as a bool? type</returns>
        public static FieldConverterDataSource<bool?, ulong> FieldToBoolDataSource(WISCEPluginControl pluginControl, ValueChangeEventHandler<bool?> DataSource_ValueChange)
        {
            // Takes a control and a handler but no field name, so the field has to be named
            // afterwards.
            return CreateFieldDataSource<bool?, ulong, FieldDataSource, UInt64ToBoolConverter>(pluginControl, null, null, DataSource_ValueChange);
        }

        /// <summary>
        /// Creates an instance of the <see cref="FieldBaseSource"/> that returns typed values
        /// </summary>
        /// <param name="pluginControl">Plugin Control</param>
        /// <param name="fieldName">Name of the field</param>
        /// <param name="DataSource_ValueChange">Value Change event handler</param>
        /// <returns>A <see cref="FieldBaseSource"/> that can be used to retreive the value as a bool? type</returns>
        public static FieldConverterDataSource<bool?, ulong> FieldToBoolDataSource(WISCEPluginControl pluginControl, string fieldName, ValueChangeEventHandler<bool?> DataSource_ValueChange)
        {
            return CreateFieldDataSource<bool?, ulong, FieldDataSource, UInt64ToBoolConverter>(pluginControl, null, fieldName, DataSource_ValueChange);
        }

        /// <summary>
        /// Creates an instance of the <see cref="FieldBaseSource"/> that returns typed values
        /// </summary>
        /// <param name="pluginControl">Plugin Control</param>
        /// <param name="region">Data Region</param>
        /// <param name="fieldName">Name of the field</param>
        /// <param name="DataSource_ValueChange">Value Change event handler</param>
        /// <returns>A <see cref="FieldBaseSource"/> that can be used to retreive the value as a bool? type</returns>
        public static FieldConverterDataSource<bool?, ulong> FieldToBoolDataSource(WISCEPluginControl pluginControl, IDataRegion region, string fieldName, ValueChangeEventHandler<bool?> DataSource_ValueChange)
        {
            // This is the fullest overload: control, region, field name and handler are all
            // supplied at creation.
            return CreateFieldDataSource<bool?, ulong, FieldDataSource, UInt64ToBoolConverter>(pluginControl, region, fieldName, DataSource_ValueChange);
        }
        /// <summary>
        /// Creates an instance of the <see cref="FieldBaseSource"/> that returns typed values
        /// </summary>
        /// <returns>A <see cref="FieldBaseSource"/> that can be used to retreive the value as a string type</returns>
        public static FieldConverterDataSource<string, ulong> FieldToStringDataSource()
        {
            // The string family uses the same ulong raw type as the others. Only the presentation
            // of the value differs.
            return CreateFieldDataSource<string, ulong, FieldDataSource, UInt64ToStringConverter>(null, null, null, null);
        }

        /// <summary>
        /// Creates an instance of the <see cref="FieldBaseSource"/> that returns typed values
        /// </summary>
        /// <param name="fieldName">Name of the field</param>
        /// <returns>A <see cref="FieldBaseSource"/> that can be used to retreive the value as a string type</returns>
        public static FieldConverterDataSource<string, ulong> FieldToStringDataSource(string fieldName)
        {
            return CreateFieldDataSource<string, ulong, FieldDataSource, UInt64ToStringConverter>(null, null, fieldName, null);
        }

        /// <summary>
        /// Creates an instance of the <see cref="FieldBaseSource"/> that returns typed values
        /// </summary>
        /// <param name="pluginControl">Plugin Control</param>
        /// <param name="DataSource_ValueChange">Value Change event handler</param>
        /// <returns>A <see cref="FieldBaseSource"/> that can be used to retreive the value as a string type</returns>
        public static FieldConverterDataSource<string, ulong> FieldToStringDataSource(WISCEPluginControl pluginControl, ValueChangeEventHandler<string> DataSource_ValueChange)
        {
            return CreateFieldDataSource<string, ulong, FieldDataSource, UInt64ToStringConverter>(pluginControl, null, null, DataSource_ValueChange);
        }

        /// <summary>
        /// Creates an instance of the <see cref="FieldBaseSource"/> that returns typed values
        /// </summary>
        /// <param name="pluginControl">Plugin Control</param>
        /// <param name="fieldName">Name of the field</param>
        /// <param name="DataSource_ValueChange">Value Change event handler</param>
        /// <returns>A <see cref="FieldBaseSource"/> that can be used to retreive the value as a string type</returns>
        public static FieldConverterDataSource<string, ulong> FieldToStringDataSource(WISCEPluginControl pluginControl, string fieldName, ValueChangeEventHandler<string> DataSource_ValueChange)
        {
            return CreateFieldDataSource<string, ulong, FieldDataSource, UInt64ToStringConverter>(pluginControl, null, fieldName, DataSource_ValueChange);
        }

        /// <summary>
        /// Creates an instance of the <see cref="FieldBaseSource"/> that returns typed values
        /// </summary>
        /// <param name="pluginControl">Plugin Control</param>
        /// <param name="region">Data Region</param>
        /// <param name="fieldName">Name of the field</param>
        /// <param name="DataSource_ValueChange">Value Change event handler</param>
        /// <returns>A <see cref="FieldBaseSource"/> that can be used to retreive the value as a string type</returns>
        public static FieldConverterDataSource<string, ulong> FieldToStringDataSource(WISCEPluginControl pluginControl, IDataRegion region, string fieldName, ValueChangeEventHandler<string> DataSource_ValueChange)
        {
            return CreateFieldDataSource<string, ulong, FieldDataSource, UInt64ToStringConverter>(pluginControl, region, fieldName, DataSource_ValueChange);
        }
        /// <summary>
        /// Creates an instance of the <see cref="FieldBaseSource"/> that returns typed values
        /// </summary>
        /// <returns>A <see cref="FieldBaseSource"/> that can be used to retreive the value as a int type</returns>
        public static FieldConverterDataSource<int, ulong> FieldToInt32DataSource()
        {
            // The int family narrows from the ulong raw type. Each family has the same four
            // overload shapes.
            return CreateFieldDataSource<int, ulong, FieldDataSource, UInt64ToInt32Converter>(null, null, null, null);
        }

        /// <summary>
        /// Creates an instance of the <see cref="FieldBaseSource"/> that returns typed values
        /// </summary>
        /// <param name="fieldName">Name of the field</param>
        /// <returns>A <see cref="FieldBaseSource"/> that can be used to retreive the value as a int type</returns>
        public static FieldConverterDataSource<int, ulong> FieldToInt32DataSource(string fieldName)
        {
            return CreateFieldDataSource<int, ulong, FieldDataSource, UInt64ToInt32Converter>(null, null, fieldName, null);
        }

        /// <summary>
        /// Creates an instance of the <see cref="FieldBaseSource"/> that returns typed values
        /// </summary>
        /// <param name="pluginControl">Plugin Control</param>
        /// <param name="DataSource_ValueChange">Value Change event handler</param>
        /// <returns>A <see cref="FieldBaseSource"/> that can be used to retreive the value as a int type</returns>
        public static FieldConverterDataSource<int, ulong> FieldToInt32DataSource(WISCEPluginControl pluginControl, ValueChangeEventHandler<int> DataSource_ValueChange)
        {
            return CreateFieldDataSource<int, ulong, FieldDataSource, UInt64ToInt32Converter>(pluginControl, null, null, DataSource_ValueChange);
        }

        /// <summary>
        /// Creates an instance of the <see cref="FieldBaseSource"/> that returns typed values
        /// </summary>
        /// <param name="pluginControl">Plugin Control</param>
        /// <param name="fieldName">Name of the field</param>
        /// <param name="DataSource_ValueChange">Value Change event handler</param>
        /// <returns>A <see cref="FieldBaseSource"/> that can be used to retreive the value as a int type</returns>
        public static FieldConverterDataSource<int, ulong> FieldToInt32DataSource(WISCEPluginControl pluginControl, string fieldName, ValueChangeEventHandler<int> DataSource_ValueChange)
        {
            return CreateFieldDataSource<int, ulong, FieldDataSource, UInt64ToInt32Converter>(pluginControl, null, fieldName, DataSource_ValueChange);
        }

        /// <summary>
        /// Creates an instance of the <see cref="FieldBaseSource"/> that returns typed values
        /// </summary>
        /// <param name="pluginControl">Plugin Control</param>
        /// <param name="region">Data Region</param>
        /// <param name="fieldName">Name of the field</param>
        /// <param name="DataSource_ValueChange">Value Change event handler</param>
        /// <returns>A <see cref="FieldBaseSource"/> that can be used to retreive the value as a int type</returns>
        public static FieldConverterDataSource<int, ulong> FieldToInt32DataSource(WISCEPluginControl pluginControl, IDataRegion region, string fieldName, ValueChangeEventHandler<int> DataSource_ValueChange)
        {
            return CreateFieldDataSource<int, ulong, FieldDataSource, UInt64ToInt32Converter>(pluginControl, region, fieldName, DataSource_ValueChange);
        }
        /// <summary>
        /// Creates an instance of the <see cref="FieldBaseSource"/> that returns typed values
        /// </summary>
        /// <returns>A <see cref="FieldBaseSource"/> that can be used to retreive the value as a ulong type</returns>
        public static FieldConverterDataSource<ulong, ulong> FieldToUInt64DataSource()
        {
            // Here the raw type and the presented type are both ulong.
            return CreateFieldDataSource<ulong, ulong, FieldDataSource, UInt64Converter>(null, null, null, null);
        }

        /// <summary>
        /// Creates an instance of the <see cref="FieldBaseSource"/> that returns typed values
        /// </summary>
        /// <param name="fieldName">Name of the field</param>
        /// <returns>A <see cref="FieldBaseSource"/> that can be used to retreive the value as a ulong type</returns>
        public static FieldConverterDataSource<ulong, ulong> FieldToUInt64DataSource(string fieldName)
        {
            return CreateFieldDataSource<ulong, ulong, FieldDataSource, UInt64Converter>(null, null, fieldName, null);
        }

        /// <summary>
        /// Creates an instance of the <see cref="FieldBaseSource"/> that returns typed values
        /// </summary>
        /// <param name="pluginControl">Plugin Control</param>
        /// <param name="DataSource_ValueChange">Value Change event handler</param>
        /// <returns>A <see cref="FieldBaseSource"/> that can be used to retreive the value as a ulong type</returns>
        public static FieldConverterDataSource<ulong, ulong> FieldToUInt64DataSource(WISCEPluginControl pluginControl, ValueChangeEventHandler<ulong> DataSource_ValueChange)
        {
            return CreateFieldDataSource<ulong, ulong, FieldDataSource, UInt64Converter>(pluginControl, null, null, DataSource_ValueChange);
        }

        /// <summary>
        /// Creates an instance of the <see cref="FieldBaseSource"/> that returns typed values
        /// </summary>
        /// <param name="pluginControl">Plugin Control</param>
        /// <param name="fieldName">Name of the field</param>
        /// <param name="DataSource_ValueChange">Value Change event handler</param>
        /// <returns>A <see cref="FieldBaseSource"/> that can be used to retreive the value as a ulong type</returns>
        public static FieldConverterDataSource<ulong, ulong> FieldToUInt64DataSource(WISCEPluginControl pluginControl, string fieldName, ValueChangeEventHandler<ulong> DataSource_ValueChange)
        {
            return CreateFieldDataSource<ulong, ulong, FieldDataSource, UInt64Converter>(pluginControl, null, fieldName, DataSource_ValueChange);
        }

        /// <summary>
        /// Creates an instance of the <see cref="FieldBaseSource"/> that returns typed values
        /// </summary>
        /// <param name="pluginControl">Plugin Control</param>
        /// <param name="region">Data Region</param>
        /// <param name="fieldName">Name of the field</param>
        /// <param name="DataSource_ValueChange">Value Change event handler</param>
        /// <returns>A <see cref="FieldBaseSource"/> that can be used to retreive the value as a ulong type</returns>
        public static FieldConverterDataSource<ulong, ulong> FieldToUInt64DataSource(WISCEPluginControl pluginControl, IDataRegion region, string fieldName, ValueChangeEventHandler<ulong> DataSource_ValueChange)
        {
            return CreateFieldDataSource<ulong, ulong, FieldDataSource, UInt64Converter>(pluginControl, region, fieldName, DataSource_ValueChange);
        }

        /// <summary>
        /// Reports an error condition
        /// </summary>
        /// <param name="value">Desription of the error condition</param>
        public void ReportError(string value)
        {
            ErrorHandler handler = SetError;
            if (handler != null)
                handler(value);
        }

        /// <summary>
        /// Gets whether a change of the field has been notified since the source was created
        /// </summary>
        public bool HasUpdated { get; protected set; }

        /// <summary>
        /// Stops watching the field's elements
        /// </summary>
        public void Dispose()
        {
            ValueChange = null;
            if (watcher != null)
                watcher.Polling(this, false);
        }

        /// <summary>
        /// Starts watching the field's elements once the plugin control and region are known
        /// </summary>
        protected void Connect()
        {
            watcher = pluginControl == null ? null : pluginControl.Watcher;
            if (watcher != null && DataRegion != null)
                WatchElements();
        }

        /// <summary>
        /// Gets the named property of a data element as text, or null if the property does not exist
        /// </summary>
        protected static string GetElementProperty(IDataElement element, string propertyName)
        {
            System.Reflection.PropertyInfo property = typeof(IDataElement).GetProperty(propertyName ?? "");
            object value = property == null ? null : property.GetValue(element, null);
            return value == null ? null : value.ToString();
        }

        /// <summary>
        /// The converter from the raw field value to a control's value type
        /// </summary>
        internal static IFieldConverter<T> DefaultConverter<T>()
        {
            Type t = typeof(T);
            object converter = t == typeof(int) ? new UInt64ToInt32Converter() : t == typeof(bool?) ? new UInt64ToBoolConverter()
                : t == typeof(string) ? new UInt64ToStringConverter() : t == typeof(double) ? new UInt64ToDoubleConverter()
                : t == typeof(uint) ? (object)new UInt64ToUInt32Converter() : new UInt64Converter();
            return (IFieldConverter<T>)converter;
        }

        /// <summary>
        /// the parent ContainerControl for this <see cref="DataSource"/> object
        /// </summary>
        [Browsable(false)]
        public ContainerControl ContainerControl
        {
            // This property is hidden from the property grid by Browsable(false). It is expected
            // to be set from code, not from the designer.
            get { return containerControl; }
            set { containerControl = value; }
        }

        /// <summary>
        /// The control on which this object can access WISCE data
        /// </summary>
        public WISCEPluginControl PluginControl
        {
            // This is the control through which WISCE data is reached. It is visible in the
            // designer, unlike ContainerControl.
            get { return pluginControl; }
            set { pluginControl = value; Connect(); }
        }
        /// <summary>
        /// The element watcher
        /// </summary>
        protected IElementWatcher Watcher
        {
            // Only a getter is exposed. Subclasses can read the watcher, for example inside
            // WatchElements, but cannot replace it.
            get { return watcher; }
        }

        /// <summary>
        /// Object that represents the data field this object is bound to
        /// </summary>
        public IDataRegion DataRegion
        {
            // This is the region whose named field is bound. The factory overloads that take a
            // region set it at creation.
            get { return dataRegion ?? (pluginControl == null ? null : pluginControl.Region); }
            set { dataRegion = value; Connect(); }
        }

        /// <summary>
        /// Gets a value indicating whether WISCE is ready
        /// </summary>
        protected bool WISCEReady
        {
            get { return pluginControl != null && pluginControl.IsWISCEReady; }
        }

        /// <summary>
        /// Gets a sting array of the properties that this control binds to
        /// </summary>
        [Browsable(false)]
        public static string[] Properties
        {
            get { return properties; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the ValueChange event is enabled
        /// </summary>
        public bool ValueChangeEnabled
        {
            // When this is false, ValueChange listeners are meant to stop receiving notifications
            // while the binding itself stays in place.
            get { return valueChangeEnabled; }
            set { valueChangeEnabled = value; }
        }

        /// <summary>
        /// Gets or sets the interval (in ms) between polling updates 
        /// </summary>
        public int PollingInterval
        {
            get { return pollingInterval; }
            set { pollingInterval = value; if (watcher != null) watcher.PollInterval(this, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether polling is enabled
        /// </summary>
        public bool Polling
        {
            // Works together with PollingInterval, which gives the period in milliseconds between
            // polling updates.
            get { return polling; }
            set { polling = value; if (watcher != null) watcher.Polling(this, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether notification of unchanged polling results are suppressed
        /// </summary>
        public bool PollNotifyUnchanged
        {
            // Decides whether a poll that returns an unchanged value still raises a notification.
            get { return pollNotifyUnchanged; }
            set { pollNotifyUnchanged = value; if (watcher != null) watcher.PollNotifyUnchanged(this, value); }
        }
        
        /// <summary>
        /// Property to allow interested parties to be aware of polling status changes
        /// </summary>
        public PollingState PollingStatus
        {
            get { return pollingStatus; }
            // The setter is protected, so only subclasses change the polling status. Outside code
            // can only observe it.
            protected set { pollingStatus = value; }
        }

    }
}
