/*
 * Binds a WinForms button to a nullable-bool field data source. A click toggles the switch state
 * when ButtonIsSwitch is set, then runs the same refresh the source triggers through
 * DataSource_ValueChange. That refresh runs on the form's UI thread, using Invoke when needed. It
 * sets the on/off state from the source value, flipped by ValueIsInverted, and rewrites Text
 * according to TextDisplayType. It also marks read-only fields with an error colour and symbol
 * through SetError. The refresh and SetError share BackColourBeforeError_Field and
 * AutoSetError_Field, so the original colour comes back when the error clears. An automatic
 * read-only error is cleared once the field becomes writable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Miratia.WISCE.Common;
using Miratia.WISCE.Plugins;

namespace Miratia.WISCE.UIComponents
{
    /// <summary>
    /// Implements the field-control interface for nullable bool, so DataSource_ValueChange acts
    /// only on sources of that value type and ignores any other.
    /// </summary>
    [ToolboxBitmap(typeof(FieldButton))]
    [ToolboxItem(true)]
    [LicenseProvider()]
    public class FieldButton : Button, IPluginFieldControl<Nullable<bool>>, IPluginControl, IPoller
    {
        /// <summary>
        /// Host plugin control. While it is null the refresh skips all value and text updates, and
        /// SetError skips placing its ErrorSymbol.
        /// </summary>
        WISCEPluginControl PluginControl_Field;

        [Browsable(false)]
        public WISCEPluginControl PluginControl
        {
            get
            {
                return this.PluginControl_Field;
            }
            set
            {
                this.PluginControl_Field = value;
            }
        }

        IFieldDataSource<Nullable<bool>> DataSource_Field;

        /// <summary>
        /// Hidden from the property grid and from designer code generation, so it must be assigned
        /// at run time. The click handler passes whatever it holds to DataSource_ValueChange, which
        /// does nothing when it is null.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IFieldDataSource<Nullable<bool>> DataSource
        {
            get
            {
                return this.DataSource_Field;
            }
            set
            {
                this.DataSource_Field = value;
            }
        }

        string Field_Field;

        [Category("WISCE™")]
        [Browsable(true)]
        [Description("The field within WISCE™ the button uses.")]
        public string Field
        {
            get
            {
                return this.Field_Field;
            }
            set
            {
                this.Field_Field = value;
            }
        }

        /// <summary>
        /// Milliseconds. It matches DefaultValue(500), so the designer writes it out only when it
        /// has been changed.
        /// </summary>
        int PollingInterval_Field = 500;
        
        [Category("WISCE™")]
        [Browsable(true)]
        [Description("The poll interval in milliseconds must be greater than 0")]
        [DefaultValue(500)]
        public int PollingInterval
        {
            get
            {
                return this.PollingInterval_Field;
            }
            set
            {
                this.PollingInterval_Field = value;
            }
        }

        bool Polling_Field;

        [Category("WISCE™")]
        [Browsable(true)]
        [Description("If the data source polls for data")]
        [DefaultValue(false)]
        public bool Polling
        {
            get
            {
                return this.Polling_Field;
            }
            set
            {
                this.Polling_Field = value;
            }
        }

        bool PollNotifyUnchanged_Field;

        [Category("WISCE™")]
        [Browsable(true)]
        [Description("If the data source notifies even if the data is unchanged")]
        [DefaultValue(false)]
        public bool PollNotifyUnchanged
        {
            get
            {
                return this.PollNotifyUnchanged_Field;
            }
            set
            {
                this.PollNotifyUnchanged_Field = value;
            }
        }

        /// <summary>
        /// When true, clicks toggle On and the refresh sets On from the source value; when false,
        /// On is never changed here.
        /// </summary>
        bool ButtonIsSwitch_Field;

        [Category("WISCE™")]
        [Browsable(true)]
        [Description("True if the button is to act as a simple on/off switch.")]
        public bool ButtonIsSwitch
        {
            get
            {
                return this.ButtonIsSwitch_Field;
            }
            set
            {
                this.ButtonIsSwitch_Field = value;
            }
        }

        /// <summary>
        /// When false, a true value means on; when true, a false value means on. A null value
        /// matches neither case.
        /// </summary>
        bool ValueIsInverted_Field;

        [Category("WISCE™")]
        [Browsable(true)]
        [Description("If the value should be inverted. Usually a value of 1 is checked, inverted makes 0 checked.")]
        public bool ValueIsInverted
        {
            get
            {
                return this.ValueIsInverted_Field;
            }
            set
            {
                this.ValueIsInverted_Field = value;
            }
        }

        /// <summary>
        /// Overridden only to give Text the WISCE™ category and description. DataSource_ValueChange
        /// overwrites it whenever TextDisplayType is anything but "Text".
        /// </summary>
        [Category("WISCE™")]
        [Browsable(true)]
        [Description("The text that the button displays if TestDisplayType is set to 'Text'.")]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        /// <summary>
        /// "Text" keeps Text as set, and "UserValue" takes the source's user value. Any other
        /// string is the name of a public property on the data source's runtime type, which the
        /// refresh reads by reflection.
        /// </summary>
        string TextDisplayType_Field = "Text";

        [Category("WISCE™")]
        [Browsable(true)]
        [Description("How the button should display the field's value. If this is set to Text" +
                     " then the displayed value will be taken from the Text property of the button.")]
        [DefaultValue("Text")]
        [TypeConverter(typeof(DisplayTypeConverter))]
        public string TextDisplayType
        {
            get
            {
                return this.TextDisplayType_Field;
            }
            set
            {
                this.TextDisplayType_Field = value;
            }
        }

        /// <summary>
        /// When null, UserValue text comes from the source's UserValue property. When set, the
        /// refresh passes it to GetDisplayValue instead.
        /// </summary>
        Nullable<DisplayFormat> ValueDisplayFormat_Field = null;

        [Category("WISCE™")]
        [Browsable(true)]
        [DefaultValue(null)]
        [Description("The format to use for the 'UserValue' TextDisplayType. If left unset, uses WISCE™'s setting.")]
        public Nullable<DisplayFormat> ValueDisplayFormat
        {
            get
            {
                return this.ValueDisplayFormat_Field;
            }
            set
            {
                this.ValueDisplayFormat_Field = value;
            }
        }

        /// <summary>
        /// Switch state. Clicks toggle it, and the refresh sets it from the source value, but only
        /// while ButtonIsSwitch is true.
        /// </summary>
        bool On_Field;

        [Category("WISCE™")]
        [Browsable(true)]
        [Description("True if the switch is on (When the button is set to switch mode via the IsSwitch" +
                     " property). ")]
        public bool On
        {
            get
            {
                return this.On_Field;
            }
            set
            {
                this.On_Field = value;
            }
        }

        Color OnColour_Field;

        [Category("WISCE™")]
        [Browsable(true)]
        [Description("The colour to display when the button is in an on state(When the button is set to" +
                     " switch mode via the IsSwitch property).")]
        public Color OnColour
        {
            get
            {
                return this.OnColour_Field;
            }
            set
            {
                this.OnColour_Field = value;
            }
        }
        /// <summary>
        /// When false, DataSource_ValueChange returns at once and leaves state, text and colour
        /// alone.
        /// </summary>
        bool ValueChangeEnabled_Field = true;

        [Category("WISCE™")]
        [Browsable(true)]
        [DefaultValue(true)]
        [Description("If the control should react to field changes.")]
        public bool ValueChangeEnabled
        {
            get
            {
                return this.ValueChangeEnabled_Field;
            }
            set
            {
                this.ValueChangeEnabled_Field = value;
            }
        }
        /// <summary>
        /// Color.Empty means no colour is saved. Both error paths save BackColor only while this is
        /// empty, so a repeated error can't save the error colour over the original. SetError(null)
        /// restores it and empties it again.
        /// </summary>
        Color BackColourBeforeError_Field = Color.Empty;
        /// <summary>
        /// Lets the refresh clear only the read-only error it raised itself once the field turns
        /// writable. Errors set by other callers stay.
        /// </summary>
        bool AutoSetError_Field = false; //Indicates if the control automatically sets its error
        /// <summary>
        /// Shows the error message while an error is set; it is owned here and disposed in Dispose.
        /// </summary>
        ToolTip toolTip1 = new ToolTip();

        /// <summary>
        /// The constructor for the class, it adds a listener for the click event.
        /// </summary>
        public FieldButton() : base()
        {
            this.Click += new EventHandler(FieldButton_Click);
        }

        /// <summary>
        /// Toggles On first, then refreshes from DataSource. If the source is readable, passes the
        /// polling check and holds a non-null value, the refresh sets On from that value, so the
        /// source value decides the final state.
        /// </summary>
        void FieldButton_Click(object sender, EventArgs e)
        {
            if (this.ButtonIsSwitch_Field)
                On_Field = !On_Field;
            this.DataSource_ValueChange(null, DataSource);
        }

        /// <summary>
        /// Called when the data source notifies of a data change.
        /// </summary>
        /// <param name="caller">The calling WISCEPluginControl class</param>
        /// <param name="dataSource">The calling data source.</param>
        public void DataSource_ValueChange(object caller, IBaseDataSource dataSource)
        {
            // The cast gives null for a null source or a source of another value type, and then
            // nothing at all happens.
            IFieldDataSource<Nullable<bool>> fieldSource = dataSource as IFieldDataSource<Nullable<bool>>;
            if (fieldSource != null && ValueChangeEnabled_Field)
            {
                // With no host or no window handle yet, value and text are left alone, but the
                // colour step further down still runs.
                if (PluginControl != null && IsHandleCreated)
                    if (PluginControl.Form.InvokeRequired && fieldSource.CanRead)
                        this.Invoke((MethodInvoker)delegate()
                        {
                            // Checked again inside the delegate, because the host reference can be
                            // cleared (Dispose does this) before the UI thread runs it.
                            if (PluginControl != null)
                                if (PluginControl.Form.Visible)
                                {
                                    // A polling source updates the button only after reporting
                                    // HasUpdated; a non-polling source always does.
                                    if (!fieldSource.Polling || fieldSource.HasUpdated)
                                    {
                                        // Nullable comparison: with ValueIsInverted false, true
                                        // sets On and false clears it; with it true, false sets On
                                        // and true clears it. Null equals neither, so On keeps its
                                        // state.
                                        if (fieldSource.GetValue() == !ValueIsInverted_Field &&
                                            ButtonIsSwitch_Field)
                                            On_Field = true;
                                        else if (fieldSource.GetValue() == ValueIsInverted_Field &&
                                            ButtonIsSwitch_Field)
                                            On_Field = false;

                                        /*Set the text*/
                                        if (TextDisplayType_Field != "Text" && fieldSource.ValidField)
                                        {
                                            // UserValue leaves Text unchanged while the value is
                                            // null. Any other choice fetches the public property
                                            // of that name on the source's runtime type and shows
                                            // its ToString, or "null" when it returns null; the
                                            // name must exist there.
                                            if (TextDisplayType_Field == "UserValue")
                                            {
                                                if (ValueDisplayFormat_Field == null)
                                                {
                                                    if (fieldSource.GetValue() != null)
                                                        Text = fieldSource.UserValue;
                                                }
                                                else if (fieldSource.GetValue() != null)
                                                    Text = fieldSource.GetDisplayValue((DisplayFormat)ValueDisplayFormat_Field);
                                            }
                                            else
                                                Text = fieldSource.GetType().GetProperty(TextDisplayType_Field).GetValue(fieldSource, null) == null ? "null" : fieldSource.GetType().GetProperty(TextDisplayType_Field).GetValue(fieldSource, null).ToString();
                                        }
                                    }
                                }
                        });
                    else if (fieldSource.CanRead)
                    {
                        // Same steps as the delegate above, run directly because the form is
                        // already on the calling thread.
                        if (PluginControl.Form.Visible)
                        {
                            if (!fieldSource.Polling || fieldSource.HasUpdated)
                            {
                                if (fieldSource.GetValue() == !ValueIsInverted_Field &&
                                    ButtonIsSwitch_Field)
                                    On_Field = true;
                                else if (fieldSource.GetValue() == ValueIsInverted_Field &&
                                    ButtonIsSwitch_Field)
                                    On_Field = false;

                                /*Set the text*/
                                if (TextDisplayType_Field != "Text" && fieldSource.ValidField)
                                {
                                    if (TextDisplayType_Field == "UserValue")
                                    {
                                        if (ValueDisplayFormat_Field == null)
                                        {
                                            if (fieldSource.GetValue() != null)
                                                Text = fieldSource.UserValue;
                                        }
                                        else if (fieldSource.GetValue() != null)
                                            Text = fieldSource.GetDisplayValue((DisplayFormat)ValueDisplayFormat_Field);
                                    }
                                    else
                                        Text = fieldSource.GetType().GetProperty(TextDisplayType_Field).GetValue(fieldSource, null) == null ? "null" : fieldSource.GetType().GetProperty(TextDisplayType_Field).GetValue(fieldSource, null).ToString();
                                }
                            }
                        }
                    }

                /*Set the back colour of the control*/
                if (!Enabled)
                    BackColor = System.Drawing.Color.LightGray;
                else if (fieldSource.CanWrite)
                {
                    // A writable field clears only the read-only error this method raised, so an
                    // error set by another caller stays visible.
                    if(AutoSetError_Field)
                    {
                        this.SetError(null);
                        // SetError(null) resets the flag only when the symbol had a parent, so it
                        // is reset here as well.
                        AutoSetError_Field = false;
                    }
                }
                else
                {
                    // The saved colour and the tint are applied even without a host, so a
                    // read-only field still looks read-only.
                    if (BackColourBeforeError_Field == Color.Empty)
                        BackColourBeforeError_Field = BackColor;
                    BackColor = System.Drawing.Color.FromArgb(244, 244, 196);
                    // The error is raised unless the symbol is already visible and sits directly
                    // on the host. In that case the symbol is left where it is.
                    if (PluginControl != null)
                        if(!PluginControl.ErrorSymbol.Visible || PluginControl.ErrorSymbol.Parent != PluginControl)
                    {
                        SetError("Read Only field!");
                        if (AutoSetError_Field == false)
                            AutoSetError_Field = true;
                    }
                }
            }
        }

        /// <summary>
        /// Sets/unsets the colour of the button to indicate an error.
        /// </summary>
        /// <param name="value">The error message, if null the error indicator is removed.</param>
        public void SetError(string value)
        {
            // Both branches do the same work; Invoke only moves it onto the UI thread when the
            // caller is on another thread.
            if (InvokeRequired)
                Invoke((MethodInvoker)delegate()
                {
                    if (value == null)
                    {
                        // Removing the symbol also resets AutoSetError_Field; when the symbol has
                        // no parent, the flag is left as it is.
                        if (PluginControl != null && PluginControl.ErrorSymbol.Parent != null)
                        {
                            PluginControl.ErrorSymbol.Parent.Controls.Remove(PluginControl.ErrorSymbol);
                            AutoSetError_Field = false;
                        }
                        // Restores the saved colour. If no error was set, the saved value is still
                        // Color.Empty, which resets the button's own BackColor to its default.
                        BackColor = BackColourBeforeError_Field;
                        toolTip1.SetToolTip(this, null);
                        BackColourBeforeError_Field = Color.Empty;
                    }
                    else
                    {
                        if (PluginControl != null)
                        {
                            // Moves the host's ErrorSymbol onto the button's parent, beside the
                            // button, so Left and Top place it relative to the button.
                            // BringToFront keeps it drawn above the button.
                            PluginControl.ErrorSymbol.Parent = this.Parent;
                            PluginControl.ErrorSymbol.Parent.Controls.Add(PluginControl.ErrorSymbol);

                            // Symbol x defaults to 2. It moves to the right edge when it fits.
                            // Example: Width 100, symbol 16 wide gives x = 100 - 18 = 82, and y =
                            // Height - 18, both from Left and Top on the parent.
                            int x = 2;
                            int y = this.Height - (PluginControl.ErrorSymbol.Height + 2);
                            if (Left + PluginControl.ErrorSymbol.Location.X + PluginControl.ErrorSymbol.Width + 2
                                    < Left + Width)
                                x = this.Width - (PluginControl.ErrorSymbol.Width + 2);

                            PluginControl.ErrorSymbol.Location = new System.Drawing.Point(Left + x, Top + y);
                            PluginControl.ErrorSymbol.BringToFront();
                        }
                        if (BackColourBeforeError_Field == Color.Empty)
                            BackColourBeforeError_Field = BackColor;
                        BackColor = System.Drawing.Color.FromArgb(244, 244, 196);
                        toolTip1.SetToolTip(this, value);
                    }
                });
            else
            {
                if (value == null)
                {
                    if (PluginControl != null && PluginControl.ErrorSymbol.Parent != null)
                    {
                        PluginControl.ErrorSymbol.Parent.Controls.Remove(PluginControl.ErrorSymbol);
                        AutoSetError_Field = false;
                    }
                    BackColor = BackColourBeforeError_Field;
                    toolTip1.SetToolTip(this, null);
                    BackColourBeforeError_Field = Color.Empty;
                }
                else
                {
                    if (PluginControl != null)
                    {
                        PluginControl.ErrorSymbol.Parent = this.Parent;
                        PluginControl.ErrorSymbol.Parent.Controls.Add(PluginControl.ErrorSymbol);

                        // The fit test reads the symbol's current X on the parent, so it depends
                        // on where the symbol was left. At X 0, width 16 and Width 100, 18 < 100
                        // gives x = 82; left earlier at X 90, 108 is not below 100, so x stays 2.
                        int x = 2;
                        int y = this.Height - (PluginControl.ErrorSymbol.Height + 2);
                        if (Left + PluginControl.ErrorSymbol.Location.X + PluginControl.ErrorSymbol.Width + 2
                                < Left + Width)
                            x = this.Width - (PluginControl.ErrorSymbol.Width + 2);

                        PluginControl.ErrorSymbol.Location = new System.Drawing.Point(Left + x, Top + y);
                        PluginControl.ErrorSymbol.BringToFront();
                    }
                    if (BackColourBeforeError_Field == Color.Empty)
                        BackColourBeforeError_Field = BackColor;
                    BackColor = System.Drawing.Color.FromArgb(244, 244, 196);
                    toolTip1.SetToolTip(this, value);
                }
            }
        }

        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Unhooks the source's ValueChange so the source stops calling into a disposed button,
            // and drops the host reference.
            if (disposing)
            {
                this.PluginControl_Field = null;
                if(DataSource != null)
                    DataSource.ValueChange -= DataSource_ValueChange;
                toolTip1.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Designer drop-down for TextDisplayType. Because the list is exclusive, the property grid
    /// offers only these six strings; apart from "Text" and "UserValue", each is read as a property
    /// name on the data source.
    /// </summary>
    [LicenseProvider()]
    public class DisplayTypeConverter : StringConverter 
    {
        // return true, and the values we get from the GetStandardValues are exclusive
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        // return true, so the combobox has a fixed selection
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Order here is the order shown in the drop-down; a new entry must match a public property
        /// on the data source.
        /// </summary>
        static string[] StandardValues = {
                                             "Text",
                                             "UserValue",
                                             "FormattedValue",
                                             "Name",
                                             "Description",
                                             "DisplayText"
                                         };

        // if the return value is false, GetStandardValues is simply ignored
        public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(
                                                                            ITypeDescriptorContext context)
        {
            return new System.ComponentModel.TypeConverter.StandardValuesCollection(StandardValues);
        }
    }
}
