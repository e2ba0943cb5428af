using System;
using Miratia.WISCE.Common;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;


namespace Miratia.WISCE.UIComponents
{
    /// <summary>
    /// A radio button that checks/unchecks based on the WISCE™ field given.
    /// </summary>
    /// <remarks>
    /// Either straight set a WISCE™ Field into the 'Field' property and it'll create the WISCE™ DataSource,
    /// or create a WISCE™ Data Source and add it into the DataSource property.
    /// If this is used on a plugin, or you need to manage the update rate of the data source, then you'll have to create
    /// the datasource and inject it into this.
    /// </remarks>
    /// <example>
    /// <code>
    /// //For non-plugin use:
    /// fieldRadioButton.Field = "ADCIn0";
    /// 
    /// </code>
    /// </example>
    [LicenseProvider(typeof(WISCEUILicenseProvider))]
    [ToolboxBitmap(typeof(FieldRadioButton))]
    [System.ComponentModel.ToolboxItem(true)] 
    public class FieldRadioButton : System.Windows.Forms.RadioButton, IPluginFieldControl<ulong>
    {
        private WISCEPluginControl _pluginControl;
        private IFieldDataSource<ulong> _dataSource;
        private string _field;
        private bool _isPlugin;
        private int _pollInterval = 500;
        private bool _polling;
        private bool _pollNotifyUnchanged;
        private ulong _checkedValue;
        private ulong? _unCheckedValue;
        private bool _ownsDataSource;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Constructor.
        /// </summary>
        public FieldRadioButton()
        {

            //Check license
            LicenseManager.Validate(typeof(FieldRadioButton));

            // Set before InitializeComponent so the control reacts to data source changes and user
            // clicks from the start, matching the DefaultValue(true) attribute on the property.
            ValueChangeEnabled = true;

            InitializeComponent();

        }

        static FieldRadioButton()
        {
            // Static constructor runs once per type before any instance, so an unlicensed type
            // fails on first use even if the instance constructor is never reached.
            LicenseManager.Validate(typeof(FieldRadioButton));
        }

        #region

        /// <summary>
        /// The plugin that this is contained in - if one exists.
        /// </summary>
        /// <seealso cref="WISCEPluginControl"/>
        [Browsable(false)]
        public WISCEPluginControl PluginControl { get { return _pluginControl; } set { _pluginControl = value; } }

        /// <summary>
        /// The datasource the plugin uses. Created in the Initialisation method.
        /// </summary>
        /// <remarks>
        /// Either straight set a WISCE™ Field into the 'Field' property and it'll create the WISCE™ DataSource,
        /// or create a WISCE™ Data Source and add it into the DataSource property.
        /// </remarks>
        /// <example>
        /// <code>
        /// //For non-plugin use:
        /// fieldRadioButton.Field = "ADCIn0";
        /// 
        /// </code>
        /// </example>
        /// <seealso cref="IFieldDataSource"/>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IFieldDataSource<ulong> DataSource { get { return _dataSource; } set { _dataSource = value; _ownsDataSource = false; } }
        #endregion

        #region Properties


        /// <summary>
        /// The value to write if checked.
        /// </summary>
        [Category("WISCE™")]
        [Browsable(true)]
        [Description("The field value that the control will write if checked.")]
        public ulong CheckedValue
        {
            get { return _checkedValue; }
            set { _checkedValue = value; }
        }

        /// <summary>
        /// The value to write if unchecked. If this is null nothing will be written.
        /// </summary>
        [Category("WISCE™")]
        [Browsable(true)]
        [Description("The field value that the control will write if unchecked. If null, no value will be written.")]
        public ulong? UnCheckedValue
        {
            get { return _unCheckedValue; }
            set { _unCheckedValue = value; }
        }

        /// <summary>
        /// The field in WISCE™ the plugin control uses.
        /// </summary>
        /// <remarks>
        /// <para>The field will have to be of boolean or integer type. If it is not then the control will not work, but will not stop the application from loading.</para>
        /// <para>If this property is changed after the WISCE™ connection has been initialised then the data source will be unhooked from the control and rehooked to a different field.</para>
        /// </remarks>
        [Category("WISCE™")]
        [Browsable(true)]
        [Description("The field within WISCE™ the control uses.")]
        public string Field
        {
            get
            {
                return _field;                
            }
            set
            {
                // Without an existing data source only the name is stored; the data source is then
                // expected to be created elsewhere from Field.
                if (_dataSource != null) //We have a datasource, and now the field is being changed.
                {
                    // Setting the same field again keeps the current data source and its
                    // subscriptions instead of tearing them down.
                    if (value == _dataSource.Field)
                        return; //We're being set to the existing field, not interesting!

                    //Unhook the current datasource
                    IFieldDataSource<ulong> ds = _dataSource;
                    // Cleared before disposal so nothing reading DataSource during teardown sees a
                    // half-disposed source.
                    _dataSource = null;

                    // Only a FieldDataSource is disposed here; any other IFieldDataSource
                    // implementation is dropped without disposal.
                    if (ds != null)
                        if(ds is FieldDataSource)
                            ((FieldDataSource)ds).Dispose(); //Allow it to dispose of itself, as we created it..

                    //Recreate with the new field.
                    _dataSource = WISCEPluginControl.CreateDataSource(value, this, false, null, 0, false, PollingInterval, Polling, PollNotifyUnchanged, DataSource_ValueChange);
                    _ownsDataSource = true;

                }

                // Reached both with and without a data source, so Field always reflects the last
                // value set.
                _field = value;
            }
        }

        /// <summary>
        /// The poll interval in ms
        /// </summary>
        /// <seealso cref="Polling"/>
        [DefaultValue(500)]
        [Category("WISCE™")]
        [Browsable(true)]
        [Description("The poll interval in milliseconds must be greater than 0")]
        public int PollingInterval
        {
            get { return _pollInterval; }
            set { _pollInterval = value; }
        }

        /// <summary>
        /// If the datasource polls as well
        /// </summary>
        /// <seealso cref="PollNotifyUnchanged"/>
        [DefaultValue(false)]
        [Category("WISCE™")]
        [Browsable(true)]
        [Description("If the data source polls for data")]
        public bool Polling
        {
            get { return _polling; }
            set { _polling = value; }
        }

        /// <summary>
        /// If the datasource notifies even if the field's value remains unchanged.
        /// </summary>
        /// <seealso cref="Polling"/>
        /// <seealso cref="PollingInterval"/>
        [DefaultValue(false)]
        [Category("WISCE™")]
        [Browsable(true)]
        [Description("If the data source notifies even if the data is unchanged")]
        public bool PollNotifyUnchanged
        {
            get { return _pollNotifyUnchanged; }
            set { _pollNotifyUnchanged = value; }
        }

        /// <summary>
        /// If the control should react to field changes.
        /// </summary>
        [DefaultValue(true)]
        [Category("WISCE™")]
        [Browsable(true)]
        [Description("If the control should react to field changes.")]
        public bool ValueChangeEnabled
        {
            get;
            set;
        }
        #endregion Properties

        #region Events

        void FieldRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Writes nothing while change handling is switched off or before a data source exists,
            // so checking the button in the designer or during setup never touches the device.
            if (!ValueChangeEnabled || DataSource == null)
                return;

            //Determine if we're enabled
            if (this.Checked)
                DataSource.SetValue(this, CheckedValue);
            else
            {
                // A null UnCheckedValue means unchecking writes nothing; this lets several radio
                // buttons share one field, where only the newly checked one writes its value.
                if (UnCheckedValue != null)
                    DataSource.SetValue(this, (ulong)UnCheckedValue);
            }
        }

        /// <summary>
        /// Called when the data source's value changes.
        /// </summary>
        /// <param name="caller">Event Caller</param>
        /// <param name="dataSource">Event Sender</param>
        public void DataSource_ValueChange(object caller, IBaseDataSource dataSource)
        {
            // Incoming values are ignored while disabled, so the button keeps whatever state it
            // was given.
            if (!ValueChangeEnabled)
                return;

            // Assumes the notifying source is an IFieldDataSource<ulong>; any other source type
            // throws InvalidCastException.
            ulong value = ((IFieldDataSource<ulong>)dataSource).GetValue();

            // Checked only on an exact match with CheckedValue. For example, with CheckedValue 2 a
            // field value of 2 checks the button and 0, 1 or 3 uncheck it. Writing back from
            // CheckedChanged is suppressed while the state follows the data source.
            ValueChangeEnabled = false;
            try
            {
                if (value != CheckedValue)
                    Checked = false;
                else
                    Checked = true;
            }
            finally
            {
                ValueChangeEnabled = true;
            }

        }

        #endregion Events

        /// <summary>
        /// Sets the state of the control to an error state. This may result to the control being disabled and/or the foreground changing.
        /// </summary>
        /// <param name="value">The error message to show.</param>
        public void SetError(String value)
        {
            Enabled = false;
            // Disables the whole parent container too, so sibling controls sharing the field also
            // stop taking input. Parent must not be null here.
            Parent.Enabled = false;

            ForeColor = System.Drawing.Color.Red;


        }
        /// <summary>
        /// Cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && _dataSource != null)
            {
                // Unsubscribe, and stop the polling of a data source the Field setter created.
                _dataSource.ValueChange -= DataSource_ValueChange;
                if (_ownsDataSource)
                    _dataSource.Polling = false;
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// UI Component
        /// </summary>
        private void InitializeComponent()
        {            
            this.SuspendLayout();

            this.CheckedChanged += new System.EventHandler(this.FieldRadioButton_CheckedChanged);
           
            this.ResumeLayout(false);
        }
    }
}
