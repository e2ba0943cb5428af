/*
 * Binds a WinForms check box to a nullable-bool field data source. A change reported by the
 * source, or any change to Checked, runs DataSource_ValueChange. It rereads the source and sets
 * Checked from the value, flipped by ValueIsInverted, and uses Invoke to reach the form's UI
 * thread when required. SetError shows or clears an error by placing the host's ErrorSymbol beside
 * the box, tinting it and setting a tooltip. Dispose unhooks the source event and frees the
 * tooltip.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Miratia.WISCE.Common;
using Miratia.WISCE.Plugins;

namespace Miratia.WISCE.UIComponents
{
    /// <summary>
    /// Pairs only with nullable-bool sources; DataSource_ValueChange ignores any other source.
    /// </summary>
    [ToolboxBitmap(typeof(FieldCheckBox))]
    [ToolboxItem(true)]
    [LicenseProvider()]
    public class FieldCheckBox : CheckBox, IPluginFieldControl<Nullable<bool>>, IPluginControl, IPoller
    {
        /// <summary>
        /// Host plugin control; while it is null the value is never read and SetError skips the
        /// symbol.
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
        /// Kept out of designer code and the property grid, so it must be assigned at run time.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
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
        [Description("The field within WISCE™ the checkbox uses.")]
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
        /// Milliseconds. It matches DefaultValue(500), so the designer writes it only when changed.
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
        /// With false, a true value checks the box; with true, a false value checks it. Any other
        /// value, null included, unchecks it.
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
        /// When false, DataSource_ValueChange returns without reading the source or changing the
        /// colour.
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
        /// Carries the error message while an error is shown; disposed in Dispose.
        /// </summary>
        ToolTip toolTip1 = new ToolTip();

        /// <summary>
        /// The constructor for the class, it adds a listener for checked changes.
        /// </summary>
        public FieldCheckBox() : base()
        {
            this.CheckedChanged += new EventHandler(BooleanField_CheckedChanged);
        }

        /// <summary>
        /// Rereads the source after every change to Checked, including changes made by the refresh.
        /// CheckBox raises CheckedChanged only when Checked actually changes, so that re-entry ends
        /// after one extra pass.
        /// </summary>
        void BooleanField_CheckedChanged(object sender, EventArgs e)
        {
            this.DataSource_ValueChange(null, DataSource);
        }

        /// <summary>
        /// Called when the data source notifies of a data change.
        /// </summary>
        /// <param name="caller">The calling WISCEPluginControl class</param>
        /// <param name="dataSource">The calling data source.</param>
        public void DataSource_ValueChange(object caller, IBaseDataSource dataSource)
        {
            // Null for a missing source or a source of another value type; nothing happens then.
            IFieldDataSource<Nullable<bool>> fieldSource = dataSource as IFieldDataSource<Nullable<bool>>;
            if (fieldSource != null && ValueChangeEnabled_Field)
            {
                // Without a host or window handle nothing is read, but a disabled box still turns
                // LightGray below.
                if (PluginControl != null && IsHandleCreated)
                    if (PluginControl.Form.InvokeRequired && fieldSource.CanRead)
                        this.Invoke((MethodInvoker)delegate()
                        {
                            // The host is checked again because it may be cleared before the UI
                            // thread runs this. Unlike FieldButton, a null value doesn't equal
                            // !ValueIsInverted in either mode, so it unchecks the box rather than
                            // leaving it alone.
                            if (PluginControl != null)
                                if (PluginControl.Form.Visible)
                                    if (!fieldSource.Polling || fieldSource.HasUpdated)
                                        if (fieldSource.GetValue() == !ValueIsInverted_Field)
                                            Checked = true;
                                        else
                                            Checked = false;
                        });
                    else if (fieldSource.CanRead)
                        if (PluginControl.Form.Visible)
                            if (!fieldSource.Polling || fieldSource.HasUpdated)
                                if (fieldSource.GetValue() == !ValueIsInverted_Field)
                                    Checked = true;
                                else
                                    Checked = false;

                /*Set the back colour of the control*/
                if (!Enabled)
                    BackColor = System.Drawing.Color.LightGray;
            }
        }

        /// <summary>
        /// Sets/unsets the colour of the checkbox to indicate an error.
        /// </summary>
        /// <param name="value">The error message, if null the error indicator is removed.</param>
        public void SetError(string value)
        {
            // Both branches do the same work. No colour is saved, so clearing always sets
            // SystemColors.Window, whatever BackColor was before the error.
            if (InvokeRequired)
                Invoke((MethodInvoker)delegate()
                {
                    if (value == null)
                    {
                        if (PluginControl != null && PluginControl.ErrorSymbol.Parent != null)
                        {
                            PluginControl.ErrorSymbol.Parent.Controls.Remove(PluginControl.ErrorSymbol);
                        }
                        BackColor = SystemColors.Window;
                        toolTip1.SetToolTip(this, null);
                    }
                    else
                    {
                        if (PluginControl != null)
                        {
                            // Moves the host's ErrorSymbol onto the box's parent so Left and Top
                            // place it beside the box; BringToFront keeps it above the box.
                            PluginControl.ErrorSymbol.Parent = this.Parent;
                            PluginControl.ErrorSymbol.Parent.Controls.Add(PluginControl.ErrorSymbol);

                            // The symbol goes at the right edge when its current X + width + 2 is
                            // less than Width, otherwise at x = 2, both from Left on the parent.
                            // Example: Width 100, symbol 16 gives Left + 82.
                            int x = 2;
                            int y = this.Height - (PluginControl.ErrorSymbol.Height + 2);
                            if (Left + PluginControl.ErrorSymbol.Location.X + PluginControl.ErrorSymbol.Width + 2
                                    < Left + Width)
                                x = this.Width - (PluginControl.ErrorSymbol.Width + 2);

                            PluginControl.ErrorSymbol.Location = new System.Drawing.Point(Left + x, Top + y);
                            PluginControl.ErrorSymbol.BringToFront();
                        }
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
                    }
                    BackColor = SystemColors.Window;
                    toolTip1.SetToolTip(this, null);
                }
                else
                {
                    if (PluginControl != null)
                    {
                        PluginControl.ErrorSymbol.Parent = this.Parent;
                        PluginControl.ErrorSymbol.Parent.Controls.Add(PluginControl.ErrorSymbol);

                        // Same placement as the delegate above. Because the test reads the
                        // symbol's last X, one left at X 90 with width 16 and Width 100 gives 108,
                        // not below 100, so x stays 2.
                        int x = 2;
                        int y = this.Height - (PluginControl.ErrorSymbol.Height + 2);
                        if (Left + PluginControl.ErrorSymbol.Location.X + PluginControl.ErrorSymbol.Width + 2
                                < Left + Width)
                            x = this.Width - (PluginControl.ErrorSymbol.Width + 2);

                        PluginControl.ErrorSymbol.Location = new System.Drawing.Point(Left + x, Top + y);
                        PluginControl.ErrorSymbol.BringToFront();
                    }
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
            // Unhooks the source's ValueChange so it stops calling a disposed box, and drops the
            // host reference.
            if (disposing)
            {
                this.PluginControl_Field = null;
                if (DataSource != null)
                    DataSource.ValueChange -= DataSource_ValueChange;
                toolTip1.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
