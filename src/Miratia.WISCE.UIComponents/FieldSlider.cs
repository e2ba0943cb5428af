using System;
using Miratia.WISCE.Common;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;



namespace Miratia.WISCE.UIComponents
{
    /// <summary>
    /// A slider that changes it's position based on the field value given in the Field property
    /// </summary>
    /// <example>
    /// <code>
    /// fieldSlider.Field = "ADCIn0";
    /// </code>
    /// </example>
    /// <remarks>
    /// Either straight set a WISCE™ Field into the 'Field' property and it'll create the WISCE™ DataSource,
    /// or create a WISCE™ Data Source and add it into the DataSource property.
    /// If this is used on a plugin, or you need to manage the update rate of the data source, then you'll have to create
    /// the datasource and inject it into this.
    /// </remarks>
    [LicenseProvider(typeof(WISCEUILicenseProvider))]
    [System.ComponentModel.ToolboxItem(true)]
    [System.Drawing.ToolboxBitmap(typeof(FieldSlider))]
    public partial class FieldSlider : System.Windows.Forms.UserControl, IPluginFieldControl<int>
    {
        #region Declarations
        private WISCEPluginControl _pluginControl;
	    private string _field;
        private IFieldDataSource<int> _dataSource;
        private bool _isPlugin;
        private bool _autoSetMinMax = true;
        private bool _reservedField;        
        private int _pollInterval = 500;                
        private bool _polling;
        private bool _pollNotifyUnchanged;
        private const string _RESERVED = "Reserved";
        private readonly object _scrollLock = new object();
        private int _scrollSequence;
        private bool _ownsDataSource;
        #endregion

        #region ISlideControlSettings Members

	    private const int TextWidth = 45;

        private int _textWidth = TextWidth;

	    private bool _showRange = true;

        private bool _showLabel = true;

        private bool _hideValue;
        
        private string _textDisplayType;
        private DisplayFormat? _valueDisplayFormat;
        #endregion        

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelText;
        private System.Windows.Forms.TrackBar orientationSlider;
        private System.Windows.Forms.Label btnMin;
        private System.Windows.Forms.Label btnMax;
        private System.Windows.Forms.Panel containerTextLabel;
        private System.Windows.Forms.Label btnValue;

        #region Methods
        ///<summary> Data source notify event </summary>
        public void DataSource_ValueChange(object caller, IBaseDataSource dataSource)
        {
            // Device updates are dropped while change handling is off, leaving the slider where
            // the user put it.
            if (ValueChangeEnabled)
            {
                // A value of -1 is never shown on the slider, so a field whose real value is -1
                // cannot be displayed.
                if (DataSource.GetValue() != -1)
                {
                    UpdateControl(DataSource.GetValue());
                }
            }
        }
        #region Error Handling

        /// <summary>
        /// Sets the state of the control to an error state. This may result to the control being disabled and/or the foreground changing.
        /// </summary>
        /// <param name="value">The error message to show.</param>
        public void SetError(String value)
        {
            Enabled = false;
            Parent.Enabled = false;

            // Shrinking the range to 0..1 before setting Value to 0 keeps 0 inside the TrackBar
            // range; setting Value outside Minimum..Maximum throws.
            if (ShowRange || Minimum > 0 || Maximum < 0)
            {
                Minimum = 0;
                Maximum = 1;
            }

            Value = 0;

            // ShowLabel is forced true first, so the message is always shown.
            ShowLabel = true;
            Text = value;
        }
        #endregion
        #region Property Update
        /// <summary>
        /// Updates the state of the control based on a value.
        /// </summary>
        /// <param name="value">The new value.</param>
        private void UpdateControl(int value)
        {
            // Data source notifications may arrive on a polling thread; Invoke marshals the update
            // onto the UI thread and blocks until it completes.
            if (InvokeRequired)
                Invoke((MethodInvoker)delegate { UpdateControl(value); });
            else
            {
                // Skipping an unchanged value avoids redundant TrackBar updates while polling.
                if (Value != value)
                    Value = value;

                // The label text is refreshed even when the position is unchanged, so a change of
                // display type still takes effect.
                Text = GetText(value);
            }
        }
        #endregion
        #endregion
	    #region Constructors
	    /// <summary>
	    /// Constructor
	    /// </summary>
	    public FieldSlider()
	    {
	        // Instance check in addition to the static one below; LicenseManager.Validate throws
	        // LicenseException when no valid licence is granted.
	        LicenseManager.Validate(typeof (FieldSlider));
            // Set before InitializeComponent wires the Scroll and Click handlers, so user input is
            // acted on from the start.
            ValueChangeEnabled = true;
            InitializeComponent();
	    }

        /// <summary>
        /// Runs once per type before the first instance is created, validating the licence before
        /// any instance exists.
        /// </summary>
        static FieldSlider()
        {
            LicenseManager.Validate(typeof(FieldSlider));
        }
        #endregion

        /// <summary>
        /// The plugin that this is contained in - if one exists.
        /// </summary>
        /// <seealso cref="WISCEPluginControl"/>
        [Browsable(false)]
        public WISCEPluginControl PluginControl { get { return _pluginControl; } set { _pluginControl = value; } }

        /// <summary>
        /// The datasource the plugin uses. Created in the Initialisation method.
        /// </summary>
        /// <seealso cref="IFieldDataSource"/>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IFieldDataSource<int> DataSource
        {
            get
            {
                return _dataSource;
            }
            set
            {
                _dataSource = value;
                _ownsDataSource = false;
            }
        }

        #region Properties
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
                // Without a data source only the name is stored; no data source is created here in
                // that case.
                if (_dataSource != null) //We have a datasource, and now the field is being changed.
                {
                    // Re-assigning the current field keeps the existing source and its polling
                    // state.
                    if (value == _dataSource.Field)
                        return; //We're being set to the existing field, not interesting!

                    //Unhook the current datasource
                    IFieldDataSource<int> ds = _dataSource;
                    // Cleared before disposal so DataSource is never seen holding a source that is
                    // being disposed.
                    _dataSource = null;

                    // Only a FieldDataSource is disposed; other implementations are released
                    // without disposal.
                    if (ds != null)
                        if (ds is FieldDataSource)
                            ((FieldDataSource)ds).Dispose(); //Allow it to dispose of itself, as we created it..

                    //Recreate with the new field.                    
                    _dataSource = WISCEPluginControl.CreateDataSource(value,this,true,null,0,false,PollingInterval,Polling, PollNotifyUnchanged, DataSource_ValueChange);
                    _ownsDataSource = true;
                }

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

        #region ISlideControlSettings Members

        /// <summary>
        /// Gets/Sets the slider's current position.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
		public int Value
        {
            get
            {
                return orientationSlider.Value;
            }
            set
            {
                // Writing only on change avoids raising the TrackBar's ValueChanged event
                // needlessly. The value must lie within Minimum..Maximum or the TrackBar throws.
                if (orientationSlider.Value != value)
                    orientationSlider.Value = value;
            }
        }

        /// <summary>
        /// Gets/Sets the text that the slider displays. Used in conjuction wiht the <see cref="TextDisplayType"/> property.
        /// </summary>
        /// <seealso cref="Field"/>
        /// <seealso cref="DataSource"/>
        [Category("WISCE™")]
        [Browsable(true)]
        [Description("The text that the slider displays.")]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get
            {
                return labelText.Text;
            }
            set
            {
                labelText.Text = value;
            }
        }

        /// <summary>
        /// How the label shows the field's value.
        /// </summary>
        /// <example>The field isn't a character, but you want to show the char value in the label.</example>
        [Category("WISCE™")]
        [Browsable(true)]
        [Description("How the label should display the field's value.")]
        [TypeConverter(typeof(DisplayTypeConverter))]
        public string TextDisplayType
        {
            get { return _textDisplayType; }
            set { _textDisplayType = value; }
        }

        /// <summary>
        /// The format to use for the 'UserValue' TextDisplayType. Leave this null to use WISCE™'s setting.
        /// </summary>
        /// <seealso cref="TextDisplayType"/>
        [Category("WISCE™")]
        [Browsable(true)]
        [Description("The format to use for the 'UserValue' TextDisplayType. If left unset, uses WISCE™'s setting.")]
        [DefaultValue(null)]
        public DisplayFormat? ValueDisplayFormat 
        {
            get { return _valueDisplayFormat; }
            set	{ _valueDisplayFormat = value; }
        }

        /// <summary>
        /// Determines if the label is shown in the slider
        /// </summary>
        [Category("WISCE™")]
        [Browsable(true)]
        [Description("True then the slider shows the label.")]
        public bool ShowLabel
        {
            get { return _showLabel; }
            set { _showLabel = value; }
        }

        /// <summary>
        /// Determines if the range is shown in the slider
        /// </summary>
        [Category("WISCE™")]
        [Browsable(true)]
        [Description("True then the slider shows the min/max range.")]
        public bool ShowRange
        {
            get
            {
                return _showRange;
            }
            set
            {
                _showRange = value;
            }
        }

        /// <summary>
        /// Gets/Sets the width of the label. By default this equal 45 pixels
        /// </summary>
        [Category("WISCE™")]
        [Browsable(true)]
        [Description("The width of the label displayed on the slider.")]
        public int LabelWidth
        {
            get
            {
                return _textWidth;
            }
            set
            {
                _textWidth = value;
            }
        }

        /// <summary>
        /// How the text is aligned when on either minimum or maximum
        /// </summary>
        [Category("WISCE™")]
        [Browsable(true)]
        [Description("The alignment of the text on the slider.")]
        public System.Drawing.ContentAlignment TextAlign
        {
            get
            {
                return btnMin.TextAlign;
            }
            set
            {
                // Min and max labels always share one alignment; the getter reports the min
                // label's alignment as the value for both.
                btnMin.TextAlign = btnMax.TextAlign = value;
            }
        }

        /// <summary>
        /// Which way the slider goes
        /// </summary>
        [Category("WISCE™")]
        [Browsable(true)]
        [Description("The orientation of the slider.")]
        public System.Windows.Forms.Orientation Orientation
        {
            get
            {
                return orientationSlider.Orientation;
            }
            set
            {
                orientationSlider.Orientation = value;
                // Docking is rearranged for each orientation so the labels sit beside a vertical
                // track or above a horizontal one.
                if (orientationSlider.Orientation == Orientation.Vertical)
                {
                    containerTextLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
                    btnMin.Dock = System.Windows.Forms.DockStyle.Left;
                    btnMax.Dock = System.Windows.Forms.DockStyle.Left;
                    btnValue.Dock = System.Windows.Forms.DockStyle.Bottom;
                    orientationSlider.Dock = System.Windows.Forms.DockStyle.Right;


                    // Vertical width is 43 pixels of track plus the label width; with the default
                    // 45 that makes 88 by 256.
                    Width = 43 + LabelWidth;
                    Height = 256;

                }
                else
                {
                    containerTextLabel.Dock = System.Windows.Forms.DockStyle.Left;
                    btnMin.Dock = System.Windows.Forms.DockStyle.Top;
                    btnMax.Dock = System.Windows.Forms.DockStyle.Top;
                    btnValue.Dock = System.Windows.Forms.DockStyle.Left;
                    orientationSlider.Dock = System.Windows.Forms.DockStyle.Bottom;

                    Width = 256;
                    // Horizontal height fits the value label, 35 pixels of track and two lines of
                    // the container font. With 13-pixel fonts, for example, that is 13 + 35 + 26 =
                    // 74.
                    Height = labelText.Font.Height + 35 + (containerTextLabel.Font.Height * 2);

                    // With the label hidden it is stretched to the full control width.
                    if (ShowLabel == false)
                        labelText.Width = Width;
                }




            }
        }

        /// <summary>
        /// Where the ticks appear
        /// </summary>
        [Category("WISCE™")]
        [Browsable(true)]
        [Description("Where the ticks appear on the slider.")]
        public System.Windows.Forms.TickStyle TickStyle
        {
            get
            {
                return orientationSlider.TickStyle;
            }
            set
            {
                orientationSlider.TickStyle = value;
            }
        }

        /// <summary>
        /// True if the Minimum/Maximum is automatically worked out from the characteristics of the WISCE™ field
        /// </summary>
        [DefaultValue(true)]
        [Category("WISCE™")]
        [Browsable(true)]
        [Description("Whether the slider's Minimum and Maximum will be automatically set from the datasource.")]
        public bool AutoSetMinMax
        {
            get
            {
                return _autoSetMinMax;
            }
            set
            {
                _autoSetMinMax = value;
            }
        }

        /// <summary>
        /// The slider's minimum value.
        /// </summary>
        /// <remarks>Leave both <see cref="Minimum"/> and <see cref="Maximum"/> as 0 for this to be calculated automatically.</remarks>
        /// <seealso cref="Maximum"/>
        [Category("WISCE™")]
        [Browsable(true)]
        [Description("The minimum value for the slider. Leave Minimum and Maximum as 0 for this to be automatically set.")]
        public int Minimum
        {
            get
            {
                return orientationSlider.Minimum;
            }
            set
            {
                // Label text is refreshed on every range change. The TrackBar keeps Minimum and
                // Maximum consistent, so setting one past the other also moves the other.
                orientationSlider.Minimum = value;

                UpdateLabelMinMax();
            }
        }

        /// <summary>
        /// The slider's maximum value.
        /// </summary>
        /// <remarks>Leave both <see cref="Minimum"/> and <see cref="Maximum"/> as 0 for this to be calculated automatically.</remarks>
        /// <seealso cref="Minimum"/>
        [Category("WISCE™")]
        [Browsable(true)]
        [Description("The maximum value for the slider. Leave Minimum and Maximum as 0 for this to be automatically set.")]
        public int Maximum
        {
            get
            {
                return orientationSlider.Maximum;
            }
            set
            {
                orientationSlider.Maximum = value;
                UpdateLabelMinMax();
            }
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
        #endregion
        #endregion
        #region Events

        private void MinimumMaximum_Click(object sender, EventArgs e)
        {
            if (ValueChangeEnabled)
            {
                if (DataSource != null && DataSource.CanWrite == true)
                {
                    Label minMax = sender as Label;

                    if (minMax != null)
                    {
                        // Label text is parsed back into a number, so only labels showing plain
                        // decimal integers can write; any other text, including an empty label, is
                        // ignored.
                        if (minMax.Text.Length > 0)
                        {
                            int output = 0;

                            if (Int32.TryParse(minMax.Text, out output))
                            {
                                DataSource.SetValue(this,output);
                            }
                        }
                    }
                }
            }
        }

        private void btnValue_Click(object sender, EventArgs e)
        {
            if (ValueChangeEnabled)
            {
                if (DataSource != null && DataSource.CanWrite == true)
                {
                    if (btnValue.Text.Length > 0)
                    {
                        int output = 0;

                        // Same parse rule as the min and max labels: non-numeric text writes
                        // nothing.
                        if (Int32.TryParse(btnValue.Text, out output))
                        {
                            DataSource.SetValue(this, output);
                        }
                    }
                }
            }
        }

        private void orientationSlider_Scroll(object sender, EventArgs e)
        {
            if (ValueChangeEnabled)
            {
                if (DataSource != null && DataSource.CanWrite == true)
                {
                    // The write runs on a new thread per Scroll event so device I/O does not block
                    // the UI. The position is read here on the UI thread, and writes are serialised
                    // so that only the newest position is written.
                    IFieldDataSource<int> ds = DataSource;
                    int position = orientationSlider.Value;
                    int sequence = System.Threading.Interlocked.Increment(ref _scrollSequence);
                    new System.Threading.Thread(delegate()
                    {
                        lock (_scrollLock)
                        {
                            if (sequence == System.Threading.Thread.VolatileRead(ref _scrollSequence))
                                ds.SetValue(this, position);
                        }
                    }).Start();   
                }
            }
        }
        #endregion
        #region UI Component
        /// <summary>
        /// UI Component
        /// </summary>
        private void InitializeComponent()
        {            
            this.labelText = new System.Windows.Forms.Label();
            this.orientationSlider = new System.Windows.Forms.TrackBar();
            this.btnMin = new System.Windows.Forms.Label();
            this.btnMax = new System.Windows.Forms.Label();
            this.containerTextLabel = new System.Windows.Forms.Panel();
            this.btnValue = new System.Windows.Forms.Label();
            this.containerTextLabel.SuspendLayout();
            this.SuspendLayout();          

            // labelText
            this.labelText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelText.Name = "labelText";

            // btnValue
            this.btnValue.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnValue.Name = "btnValue";

            // containerTextLabel
            this.containerTextLabel.Controls.Add(this.labelText);
            this.containerTextLabel.Controls.Add(this.btnValue);
            this.containerTextLabel.Dock = System.Windows.Forms.DockStyle.Left;
            this.containerTextLabel.Width = TextWidth;
            this.containerTextLabel.Name = "containerTextLabel";

            // btnMin
            this.btnMin.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnMin.Name = "btnMin";

            // btnMax
            this.btnMax.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnMax.Name = "btnMax";

            // orientationSlider
            this.orientationSlider.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.orientationSlider.Name = "orientationSlider";

            // FieldSlider
            this.Controls.Add(this.orientationSlider);
            this.Controls.Add(this.btnMax);
            this.Controls.Add(this.btnMin);
            this.Controls.Add(this.containerTextLabel);
            this.Name = "FieldSlider";
            this.Size = new System.Drawing.Size(256, 80);

            this.orientationSlider.Scroll += new System.EventHandler(this.orientationSlider_Scroll);

            this.btnMin.Click += new System.EventHandler(this.MinimumMaximum_Click);
            this.btnMax.Click += new System.EventHandler(this.MinimumMaximum_Click);
            this.btnValue.Click += new System.EventHandler(this.btnValue_Click);

            this.containerTextLabel.ResumeLayout(false);
            this.ResumeLayout(false);

            this.PerformLayout();
        }
        #endregion
        #region Labels
        private string GetText(int value)
        {
            // "Text" (or no data source) keeps the slider's own text; other types show the field's property.
            if (_textDisplayType == null || _textDisplayType == "Text" || DataSource == null)
                return Text;
            if (_textDisplayType == "UserValue")
                return _valueDisplayFormat == null ? DataSource.UserValue : DataSource.GetDisplayValue((DisplayFormat)_valueDisplayFormat);
            return DataSource.GetPropertyValue(_textDisplayType);
        }

        private void UpdateLabelMinMax()
        {
            btnMin.Text = ShowRange ? Minimum.ToString() : "";
            btnMax.Text = ShowRange ? Maximum.ToString() : "";
        }
        #endregion
        #region Dispose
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
#endregion
    }
}
