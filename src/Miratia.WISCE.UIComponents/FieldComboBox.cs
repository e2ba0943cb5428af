using System;
using Miratia.WISCE.Common;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using Miratia.WISCE.Plugins;
using System.Windows.Forms;
using System.Drawing;
using Miratia.WISCE.Common.ICore;

namespace Miratia.WISCE.UIComponents
{
    /// <summary>
    /// Handles and associates WISCE values with graphical ComboBoxes
    /// </summary>
    [ToolboxBitmap(typeof(FieldComboBox))]
    [ToolboxItem(true)]
    public class FieldComboBox : System.Windows.Forms.ComboBox, IPluginFieldControl<ulong>, IPluginControl, IPoller
    {

        /// <summary>
        /// Owner of this control; the combo box itself only stores it.
        /// </summary>
        WISCEPluginControl pluginControl;
        IFieldDataSource<ulong> dataSource;
        String field;
        /// <summary>
        /// Named values of the field, taken from an IDataElementSource. The combo box stays empty
        /// and Value ignores writes until this is set.
        /// </summary>
        DataElementValueCollection dataValues;
        /// <summary>
        /// Last value shown or written. Value compares against it, so setting the same value again
        /// does nothing.
        /// </summary>
        ulong lastValue;
        Boolean valueChangeEnabled = true;

        int pollingInterval = 500;
        bool polling;
        bool pollNotifyUnchanged;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Creates a new instance of the FieldComboBox
        /// </summary>
        public FieldComboBox()
            : base()
        {
            // Creates the components container before the events are wired, so Dispose always has
            // something to release.
            InitializeComponent();
            // The item list is rebuilt from dataValues each time the list opens, so names added
            // after binding still appear.
            this.DropDown += new EventHandler(FieldComboBox_DropDown);
            // Goes through the overriding DropDownStyle setter, which rejects Simple; DropDownList
            // keeps the user from typing names outside the collection.
            this.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        /// <summary>
        /// The plugin handler
        /// </summary>
        [Browsable(false)]
        public WISCEPluginControl PluginControl
        {
            get { return pluginControl; }
            set { pluginControl = value; }
        }

        /// <summary>
        /// The data source
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IFieldDataSource<UInt64> DataSource
        {
            get { return dataSource; }
            set
            {
                // Unhooks from the old source before replacing it, so a replaced source can no
                // longer update this control.
                if (dataSource != null)
                {
                    dataSource.ValueChange -= new ValueChangeEventHandler<ulong>(DataSource_ValueChange);
                }
                dataSource = value;
                if (dataSource != null)
                {
                    dataSource.ValueChange += new ValueChangeEventHandler<ulong>(DataSource_ValueChange);
                    // Pulls the current state at once, so the control shows the field without
                    // waiting for the first change event.
                    DataSource_ValueChange(this, dataSource);
                }
            }
        }

        /// <summary>
        /// The WISCE field to use
        /// </summary>
        [Description("The field within WISCE™ the combobox uses"), Category("WISCE™"), Browsable(true)]
        public String Field
        {
            get { return field; }
            set { field = value; }
        }

        /// <summary>
        /// The polling interval in milliseconds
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
        [Description("If the data source polls for data")]
        [Category("WISCE™"), Browsable(true), DefaultValue(false)]
        public bool Polling
        {
            get { return polling; }
            set { polling = value; }
        }

        /// <summary>
        /// If poll notifications should be sent even if the data is unchanged from the previous value.
        /// </summary>
        [Description("If the data source notifies even if the data is unchanged"), Category("WISCE™"), Browsable(true), DefaultValue(false)]
        public bool PollNotifyUnchanged
        {
            get { return pollNotifyUnchanged; }
            set { pollNotifyUnchanged = value; }
        }

        /// <summary>
        /// Hold the last value set or displayed
        /// </summary>
        [Category("WISCE™"), Browsable(false)]
        public UInt64 Value
        {
            get { return lastValue; }
            set
            {
                // Without the named-value collection there is nothing to select, so the write is
                // dropped and lastValue keeps its old value.
                if (dataValues == null)
                    return;

                if (value != lastValue)
                {
                    // The lookup uses only the low 16 bits. For example, 0x10002 is looked up as
                    // 2.
                    DataElementValueCollection found = dataValues.GetElementsByValue((UInt16)value);
                    // The selection changes only when exactly one name matches. With no match or
                    // several matches, the old selection stays, but lastValue is still updated
                    // below.
                    if (found != null && found.Count == 1)
                    {
                        try
                        {
                            this.SelectedItem = found[0].Label;
                        }
                        catch
                        {
                            // If the name cannot be selected, the selection is cleared rather than
                            // left pointing at a stale entry.
                            this.SelectedItem = null;
                        }
                    }
                    lastValue = value;
                    // Writes back only when ValueChangeEnabled is true, so a read-only combo box
                    // can still follow the device.
                    if (this.dataSource != null && this.ValueChangeEnabled == true)
                        dataSource.SetValue(this, value);
                }
            }
        }

        /// <summary>
        /// Prevents the drop down style from being set to simple, which is unsupported
        /// </summary>
        [DefaultValue(ComboBoxStyle.DropDownList)]
        public new ComboBoxStyle DropDownStyle
        {
            set
            {
                // Simple is ignored without error, and the previous style stays in place.
                if (value != ComboBoxStyle.Simple)
                    base.DropDownStyle = value;
            }
            get
            {
                return base.DropDownStyle;
            }
        }

        /// <summary>
        /// Flag to determine if the value change is enabled
        /// </summary>
        [Description("If the control should react to field changes."), Category("WISCE™"), Browsable(true), DefaultValue(true)]
        public Boolean ValueChangeEnabled
        {
            get { return valueChangeEnabled; }
            set { valueChangeEnabled = value; }
        }

        void FieldComboBox_DropDown(object sender, EventArgs e)
        {
            int currentIndex = base.SelectedIndex;

            if (dataValues != null)
            {
                // Takes a copy of every element, so Items can be changed while this list is
                // walked.
                List<DataElementValue> items = dataValues.FindAll(delegate(DataElementValue element) { return true; });
                int lowValue = int.MaxValue;
                int highValue = int.MinValue;
                foreach (DataElementValue item in items)
                {
                    // Skips names already present, so repeated drop-downs do not add duplicates.
                    if (!base.Items.Contains(item.Label))
                    {
                        base.Items.Add(item.Label);
                    }

                    if ((int)item.Value < lowValue)
                        lowValue = (int)item.Value;

                    if ((int)item.Value > highValue)
                        highValue = (int)item.Value;
                }
                if (lowValue != currentIndex && base.Items.Count > 0)
                {
                    if (highValue != currentIndex)
                    {
                        //do nothing as the value is already correct
                    }
                    else
                    {
                        base.SelectedIndex = highValue;
                    }
                }
                else if (base.Items.Count > 0)
                {
                    base.SelectedIndex = lowValue;
                }
            }
        }

        /// <summary>
        /// Triggered when the data source detects a value change
        /// </summary>
        /// <param name="caller">caller</param>
        /// <param name="dataSource">datasource</param>
        public void DataSource_ValueChange(object caller, IBaseDataSource dataSource)
        {
            if (dataSource is IFieldDataSource<ulong>)
            {
                IFieldDataSource<ulong> constantElement = (dataSource as IFieldDataSource<ulong>);
                if (constantElement != null)
                {
                    dataValues = constantElement.Values;
                    // The old names are dropped before the rebuild, so entries from a previous
                    // collection never linger.
                    this.Items.Clear();
                    FieldComboBox_DropDown(this, new EventArgs());
                    // The cleared list lost the selection, which Value restores only for a
                    // changed value: the shown value is selected again here.
                    DataElementValueCollection found = dataValues == null ? null : dataValues.GetElementsByValue((UInt16)lastValue);
                    if (found != null && found.Count == 1)
                        this.SelectedItem = found[0].Label;
                }
            }
            // One source may be both kinds. The names are loaded first so that Value can find a
            // match.
            if (dataSource is IFieldDataSource<ulong>)
            {
                Value = (UInt16)(dataSource as IFieldDataSource<ulong>).GetValue();
            }
        }


        /// <summary>
        /// Set the error value of the bit.
        /// </summary>
        /// <param name="value">the updated value</param>
        public void SetError(string value)
        {
            // The error text becomes the only entry, so it is what the closed combo box shows. A
            // null value leaves the list empty.
            this.Items.Clear();
            if (value != null)
            {
                this.Items.Add(value);
                this.SelectedIndex = 0;
            }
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

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
