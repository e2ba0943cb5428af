/*
 * Binds a label to one WISCE field and shows the aspect of that field named by TextDisplayType.
 * Assigning DataSource moves the ValueChange subscription to the new source and refreshes the
 * label at once. DataSource_ValueChange then picks the text: for "Text" and "Value" it reads the
 * typed value of the source passed to it, and for the other types it reads a named property of the
 * stored source. The polling settings and ValueDisplayFormat are only stored; nothing in this
 * class reads them. SetError overwrites the text until the next handled change.
 */
using System;
using Miratia.WISCE.Common;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.Plugins;
using System.Drawing;
using System.Windows.Forms;

namespace Miratia.WISCE.UIComponents
{
    /// <summary>
    /// Handles and associates WISCE values with graphical Labels
    /// </summary>
    [ToolboxBitmap(typeof(FieldLabel))]
    [ToolboxItem(true)]
    public class FieldLabel : System.Windows.Forms.Label, IPluginFieldControl<String>, IPluginControl, IPoller
    {

        WISCEPluginControl pluginControl;
        /// <summary>
        /// Stored source; the property-based display types read from this field, not from the
        /// handler's argument, so it must be set before those types can show anything.
        /// </summary>
        IFieldDataSource<String> dataSource;
        String displayType;
        String field;
        Boolean valueChangeEnabled = true;

        int pollingInterval = 500;
        bool polling;
        bool pollNotifyUnchanged;
        /// <summary>
        /// Null means unset; the property description says WISCE's own format applies in that case.
        /// </summary>
        DisplayFormat? displayFormat;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// AutoSize lets the label fit its text, so the 33 by 17 size is only the starting size
        /// before any text is shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FieldLabel
            // 
            this.AutoSize = true;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Size = new System.Drawing.Size(33, 17);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Initializes a new instance of the FieldLabel
        /// </summary>
        public FieldLabel()
            : base()
        {
            InitializeComponent();
        }



        /// <summary>
        /// Gets or sets the plugin handler of this plugin.
        /// </summary>
        [Browsable(false)]
        public WISCEPluginControl PluginControl
        {
            get { return pluginControl; }
            set { pluginControl = value; }
        }

        /// <summary>
        /// The data source of this plugin
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IFieldDataSource<String> DataSource
        {
            get { return dataSource; }
            set
            {
                // Unhooks the old source first, so a replaced source can no longer write into this
                // label; without this, both sources would keep raising updates.
                if (dataSource != null)
                {
                    dataSource.ValueChange -= new ValueChangeEventHandler<String>(DataSource_ValueChange);
                }
                dataSource = value;
                if (dataSource != null)
                {
                    dataSource.ValueChange += new ValueChangeEventHandler<String>(DataSource_ValueChange);
                    // Refreshes straight away so the label shows the current value without waiting
                    // for a change event; this is skipped in effect when ValueChangeEnabled is
                    // false, because the handler returns early.
                    DataSource_ValueChange(this, dataSource);
                }
            }
        }

        /// <summary>
        /// The name of the field within WISCE™ To retrieve the value from
        /// </summary>
        [Browsable(true), Category("WISCE™"), Description("The field within WISCE™ the label uses")]
        public string Field
        {
            get { return field; }
            set { field = value; }
        }

        /// <summary>
        /// The time to poll in milliseconds
        /// </summary>
        [Description("The poll interval in milliseconds must be greater than 0"), Category("WISCE™"), Browsable(true), DefaultValue(500)]
        public int PollingInterval
        {
            get { return pollingInterval; }
            set { pollingInterval = value; }
        }

        /// <summary>
        /// Polling flag
        /// </summary>
        [Description("If the data source polls for data"),DefaultValue(false)]
        [Category("WISCE™"), Browsable(true)]
        public bool Polling
        {
            get { return polling; }
            set { polling = value; }
        }

        /// <summary>
        /// If we update the control even thought the value does not change
        /// </summary>
        [Description("If the data source notifies even if the data is unchanged"),DefaultValue(false)]
        [Category("WISCE™"), Browsable(true)]
        public bool PollNotifyUnchanged
        {
            get { return pollNotifyUnchanged; }
            set { pollNotifyUnchanged = value; }
        }

        /// <summary>
        /// How the label displays the field's value
        /// </summary>
        [TypeConverter(typeof(ElementConverter)), Browsable(true)]
        [Category("WISCE™"), Description("How the label should display the field's value.")]
        public String TextDisplayType
        {
            get { return displayType; }
            set { displayType = value; }
        }

        /// <summary>
        /// Flag to determine if the value change is enabled
        /// </summary>
        [DefaultValue(true)]
        [Description("If the control should react to field changes."), Category("WISCE™"), Browsable(true)]
        public Boolean ValueChangeEnabled
        {
            get { return valueChangeEnabled; }
            set { valueChangeEnabled = value; }
        }

        /// <summary>
        /// The format used for the UserValue display type
        /// </summary>
        [DefaultValue(null)]
        [Category("WISCE™"), Browsable(true),Description("The format to use for the 'UserValue' TextDisplayType. If left unset, uses WISCE™'s setting.")]
        public DisplayFormat? ValueDisplayFormat
        {
            get { return displayFormat; }
            set { displayFormat = value; }
        }

        /// <summary>
        /// Sets the data source upon change
        /// </summary>
        /// <param name="caller">caller</param>
        /// <param name="dataSource">data source</param>
        public void DataSource_ValueChange(object caller, IBaseDataSource dataSource)
        {
            // When disabled, the label keeps whatever it last showed, including any error text
            // from SetError.
            if (!valueChangeEnabled)
                return;
            // With no display type chosen, the label goes blank with inverted dark colours; the
            // normal colours come back on the first call after a type is set.
            if (displayType == null)
            {
                this.Text = null;
                this.BackColor = SystemColors.ControlDarkDark;
                this.ForeColor = SystemColors.ControlLightLight;
                return;
            }
            else
            {
                this.BackColor = SystemColors.Control;
                this.ForeColor = SystemColors.ControlText;
            }

            // "Text" with a string source returns the typed value here. With any other source,
            // "Text" falls through to the switch below and reads the TextValue property instead.
            if (dataSource is IFieldDataSource<String> && displayType == "Text")
            {
                IFieldDataSource<String> stringSource = dataSource as IFieldDataSource<String>;
                this.Text = stringSource.GetValue();
                return;
            }

            // These two branches do not return, so the later checks still run; none of them match
            // "UserValue" or "Web", so the text set here stays.
            if (displayType == "UserValue")
            {
                this.Text = this.dataSource.GetPropertyValue("FormattedValue");
            }
            if (displayType == "Web")
            {
                this.Text = this.dataSource.GetPropertyValue("ExtraWebValue");
            }

            // The ulong check comes before the double check. For example, "Value" with a ulong
            // source of 42 shows "42". A source of neither type falls to the switch, which has no
            // "Value" case, so the text is left as it was.
            if (displayType == "Value" && dataSource is IFieldDataSource<ulong>)
            {
                this.Text = (dataSource as IFieldDataSource<ulong>).GetValue().ToString();
                return;
            }

            if (displayType == "Value" && dataSource is IFieldDataSource<double>)
            {
                this.Text = (dataSource as IFieldDataSource<double>).GetValue().ToString();

                return;
            }

            // Each case maps a display type to a property name on the stored source. Any unlisted
            // type leaves Text unchanged, although the colours were already reset above.
            switch (displayType)
            {
                case "Name":
                    this.Text = this.dataSource.GetPropertyValue("Name");
                    break;
                case "Descript":
                    this.Text = this.dataSource.GetPropertyValue("Description");
                    break;
                case "Alarm":
                    this.Text = this.dataSource.GetPropertyValue("AlarmValue");
                    break;
                case "Global":
                    this.Text = this.dataSource.GetPropertyValue("GlobalValue");
                    break;
                case "Nominal":
                    this.Text = this.dataSource.GetPropertyValue("NominalValue");
                    break;
                case "Summary":
                    this.Text = this.dataSource.GetPropertyValue("SummaryValue");
                    break;
                case "Extra":
                    this.Text = this.dataSource.GetPropertyValue("ExtraPhysicalValue");
                    break;
                case "Text":
                    this.Text = this.dataSource.GetPropertyValue("TextValue");
                    break;
                case "WorstCase":
                    this.Text = this.dataSource.GetPropertyValue("WorstCaseValue");
                    break;
            }
        }

        /// <summary>
        /// Sets an error value on the control
        /// </summary>
        /// <param name="value">Error code</param>
        public void SetError(string value)
        {
            // A null value clears the text; the next handled value change replaces the error.
            this.Text = value;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
