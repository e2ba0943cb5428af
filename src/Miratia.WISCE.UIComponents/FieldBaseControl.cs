using System;
using System.ComponentModel;
using System.Windows.Forms;

using Miratia.WISCE.Common;
using Miratia.WISCE.Plugins;      

namespace Miratia.WISCE.UIComponents
{
    /// <summary>
    /// Field base control used to create controls that control and display a field.
    /// </summary>
    /// <typeparam name="T">The field type.</typeparam>
    [LicenseProvider(typeof(PWMCLicenseProvider))]
    public abstract class FieldBaseControl<T> : UserControl, IPluginFieldControl<T>
    {
        private WISCEPluginControl _pluginControl = null;                                                    
        /// <summary>
        /// This is protected so derived controls can read the value in DataSource_ValueChange
        /// without going through the property.
        /// </summary>
        protected IFieldDataSource<T> m_dataSource;
        protected string m_fieldName;
        private bool _enableValueChange;       
        private int _pollingPeriod = 500;
        private bool _polling = false;
        /// <summary>
        /// Like the other backing fields, this holds its own initial value. The DefaultValue
        /// attributes affect only the designer.
        /// </summary>
        private bool _notifyUnchanged = false;
        private IContainer components = null;

        static FieldBaseControl()
        {
            // A static constructor in a generic class runs once for each closed type
            // (FieldBaseControl<int> and FieldBaseControl<string> each run it). Every run
            // validates the same open generic type, typeof(FieldBaseControl<>). A failed
            // validation makes only that closed type unusable.
            LicenseManager.Validate(typeof(FieldBaseControl<>));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public FieldBaseControl()
        {
            // Reading this static property runs its getter, and its type initializer on first use,
            // before the control builds itself. GC.KeepAlive keeps the read from being dropped as
            // unused.
            GC.KeepAlive(Miratia_DependencyLicense.License);
            _enableValueChange = true;
            InitializeComponent();
        }

        /// <summary>
        /// The plugin display window this control is contained within.
        /// 
        /// This should not be directly set but rather set via the parent window.
        /// </summary>
        [Browsable(false)]
        public WISCEPluginControl PluginControl
        {
            get
            {
                return _pluginControl;
            }
            set
            {
                _pluginControl = value;
                Connect();
            }
        }

        /// <summary>
        /// The control's field data.
        /// 
        /// This is automaticly managed and should not be set by the user.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IFieldDataSource<T> DataSource
        {
            get
            {
                return m_dataSource;
            }
            set
            {
                if (m_dataSource != null)
                    m_dataSource.ValueChange -= DataSource_ValueChange;
                m_dataSource = value;
                if (m_dataSource != null)
                {
                    m_dataSource.ValueChange += DataSource_ValueChange;
                    DataSource_ValueChange(this, m_dataSource);
                }
            }
        }

        /// <summary>
        /// The field within WISCE™ the control uses.
        /// </summary>
        [Browsable(true), Category("WISCE™"), Description("The field within WISCE™ the control uses.")]
        public string Field
        {
            get 
            {
                return m_fieldName;
            }
            set
            {
                m_fieldName = value;
                Connect();
            }
        }

        /// <summary>
        /// If the control should react to field changes.
        /// False the control is read only.
        /// True the control allows the user to interact with it.
        /// </summary>
        [Category("WISCE™"), Description("If the control should react to field changes."), DefaultValue(true), Browsable(true)]
        public bool ValueChangeEnabled
        {
            // When this is false the control is read only. When true the user can change the field
            // through it.
            get
            {
                return _enableValueChange;
            }
            set
            {
                _enableValueChange = value;
                if (m_dataSource != null)
                    m_dataSource.ValueChangeEnabled = value;
            }
        }

        /// <summary>
        /// Control polling interval in milliseconds.
        /// </summary>
        [Category("WISCE™"), Description("The poll interval in milliseconds must be greater than 0"), DefaultValue(500), Browsable(true)]
        public int PollingInterval
        {
            // The description requires an interval greater than 0 milliseconds. For example, 500
            // gives about two polls a second.
            get
            {
                return _pollingPeriod;
            }
            set
            {
                _pollingPeriod = value;
                if (m_dataSource != null)
                    m_dataSource.PollingInterval = value;
            }
        }

        /// <summary>
        /// If the data source polls for data
        /// </summary>
        [Category("WISCE™"), Description("If the data source polls for data"), DefaultValue(false), Browsable(true)]
        public bool Polling
        {
            // Polling and PollingInterval are separate settings. The interval has an effect only
            // when polling is turned on.
            get
            {
                return _polling;
            }
            set
            {
                _polling = value;
                if (m_dataSource != null)
                    m_dataSource.Polling = value;
            }
        }

        /// <summary>
        /// If the data source notifies even if the data is unchanged
        /// </summary>
        [Category("WISCE™"), Description("If the data source notifies even if the data is unchanged"), DefaultValue(false), Browsable(true)]
        public bool PollNotifyUnchanged
        {
            // When true, each poll raises a notification even if the value is unchanged. When
            // false, only changed values are reported.
            get
            {
                return _notifyUnchanged;
            }
            set
            {
                _notifyUnchanged = value;
                if (m_dataSource != null)
                    m_dataSource.PollNotifyUnchanged = value;
            }
        }

        /// <summary>Method for creating a new data source.</summary>        
        /// <returns>The created data source.</returns>
        protected abstract IFieldDataSource<T> NewDataSource();

        /// <summary>
        /// Creates the data source of the field once both the plugin control and the field are known.
        /// </summary>
        private void Connect()
        {
            if (_pluginControl == null || m_fieldName == null)
                return;
            IFieldDataSource<T> dataSource = NewDataSource();
            dataSource.PluginControl = _pluginControl;
            dataSource.Field = m_fieldName;
            dataSource.PollingInterval = _pollingPeriod;
            dataSource.Polling = _polling;
            dataSource.PollNotifyUnchanged = _notifyUnchanged;
            dataSource.ValueChangeEnabled = _enableValueChange;
            DataSource = dataSource;
        }

        /// <summary>
        /// Set the error in the control.
        /// </summary>
        /// <param name="value">The string to display.</param>
        public void SetError(string value)
        {
            if (_pluginControl != null)
                _pluginControl.PluginErrorProvider.SetError(this, value ?? "");
        }

        /// <summary>
        /// The data sources value changed.
        /// </summary>
        /// <param name="caller">The caller.</param>
        /// <param name="dataSource">The data source.</param>
        public abstract void DataSource_ValueChange(object caller, IBaseDataSource dataSource);
     
        /// <summary>
        /// Dispose the control.
        /// </summary>
        /// <param name="disposing">If dispose managed objects as well.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer creates components only when it adds a component that needs disposing,
            // so it can still be null here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
