/*
 * Mirrors one field of a data region, looked up for a given DSP core, in a single check box, and
 * writes the box's state back to that field. Each of the three settable properties stores its
 * value and re-runs Populate. Populate disables the box until region, core and field name are all
 * set, then enables it only when the region reports the field as supported, and loads the field's
 * current value. Ticking or clearing the box converts the state to the field's data type and
 * assigns it. The control is also a message subscriber and removes itself from the broker when
 * disposed.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.Core;
using System.ComponentModel;

namespace Miratia.WISCE.UI.Views.Panels
{
    /// <summary>
    /// Control that enables or disables the debug clock of a DSP core through a field of a data region.
    /// </summary>
    [LicenseProvider(typeof(Miratia.WISCE.Extensions.ProcessingCoreLicenseProvider))]
    public class DebugClockControl : UserControl, ISubscriber
    {
        #region Fields

        private IDataRegion _dataRegion = null;
        private IDSPCore _dspCore = null;
        private string _debugClockEnableFieldName = null;
        private MessageHandler _onMessage;
        private IContainer components = null;
        private CheckBox debugClockCheckBox;

        #endregion

        #region Constructor

        /// <summary>
        /// LicenseManager.Validate throws LicenseException when no valid license is granted, so the
        /// type initializer fails and no instance of this control can be created.
        /// </summary>
        static DebugClockControl()
        {
            LicenseManager.Validate(typeof(DebugClockControl));
        }

        /// <summary>
        /// Creates an instance of the DebugClockControl
        /// </summary>
        public DebugClockControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Creates an instance of the DebugClockControl
        /// </summary>
        public DebugClockControl(IDataRegion region, IDSPCore core, string fieldName)
            : this()
        {
            // Each assignment goes through a property setter that calls Populate. The first two
            // calls run with incomplete settings and leave the box disabled; only the third
            // assignment actually loads the field.
            DataRegion = region;
            DSPCore = core;
            DebugClockEnableFieldName = fieldName;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Data Region that the component is associated with
        /// </summary>
        public IDataRegion DataRegion
        {
            get { return _dataRegion; }
            set
            {
                _dataRegion = value;
                Populate();
            }
        }

        /// <summary>
        /// Gets or sets the DSP Core that the DataRegion is associated with
        /// </summary>
        public IDSPCore DSPCore
        {
            get { return _dspCore; }
            set
            {
                _dspCore = value;
                Populate();
            }
        }

        /// <summary>
        /// Gets or sets the name of the field that enables the debug clock
        /// </summary>
        public string DebugClockEnableFieldName
        {
            get { return _debugClockEnableFieldName; }
            set
            {
                _debugClockEnableFieldName = value;
                Populate();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Everything after the guard reads the properties rather than the arguments. This is
        /// equivalent here because the parameterless overload always passes the properties.
        /// </summary>
        private void Populate(IDataRegion iIDataRegion, IDSPCore iIDSPCore, string ienableField)
        {
            if (iIDataRegion != null && iIDataRegion != null && iIDSPCore != null && iIDSPCore != null && !string.IsNullOrEmpty(ienableField))
            {
                // Attempt to get the field information from the data region
                var fieldInfo = DataRegion.GetFieldInfo(DSPCore, ienableField);

                // If the field exists then make sure the enable checkbox is enabled
                debugClockCheckBox.Enabled = fieldInfo.Supported;
                if (!fieldInfo.Supported)
                    return;
            }
            else
            {
                // Disable the debug clock control
                debugClockCheckBox.Enabled = false;
                return;
            }

            // Only reached when all three settings are present and the field exists. The field is fetched again by name
            // and its value is mapped to the check state. Setting Checked to a new state raises
            // CheckedChanged, so loading a value also writes it straight back to the field.
            var field = DataRegion.GetField(DSPCore, DebugClockEnableFieldName);
            switch (field.Type)
            {
                // An integer field counts as enabled for any nonzero value, so a stored 2 gives a
                // ticked box.
                case TransactionField.DataType.INT:
                case TransactionField.DataType.UINT:
                case TransactionField.DataType.BYTE:
                case TransactionField.DataType.UBYTE:
                    debugClockCheckBox.Checked = Convert.ToInt64(field.Value) != 0;
                    break;
                // Convert.ToBoolean accepts only "True" or "False", in any letter case, and throws
                // FormatException for other text such as "1".
                case TransactionField.DataType.STRING:
                    debugClockCheckBox.Checked = Convert.ToBoolean((string)field.Value);
                    break;
                // Any other type is expected to hold a boxed bool; the unboxing cast throws
                // InvalidCastException for anything else.
                default:
                    debugClockCheckBox.Checked = (bool)field.Value;
                    break;
            }
        }

        /// <summary>
        /// Runs on every change of the check state, whether it comes from the user or from
        /// Populate. Nothing is written until region, core and field name are all set.
        /// </summary>
        private void DebugClockCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Only actually update the values if all of the information has been provided
            if (DataRegion != null && DSPCore != null && !string.IsNullOrEmpty(DebugClockEnableFieldName))
            {
                var field = DataRegion.GetField(DSPCore, DebugClockEnableFieldName);
                // Integer fields receive an int 1 or 0, and byte fields receive a byte, so the
                // boxed value matches the field's width. Any other type receives the bool itself.
                if (field.Type == TransactionField.DataType.INT || field.Type == TransactionField.DataType.UINT)
                {
                    field.Value = (debugClockCheckBox.Checked == true ? 1 : 0);
                }
                else if (field.Type == TransactionField.DataType.BYTE || field.Type == TransactionField.DataType.UBYTE)
                {
                    field.Value = (debugClockCheckBox.Checked == true ? (byte)1 : (byte)0);
                }
                else
                {
                    field.Value = debugClockCheckBox.Checked;
                }
            }
        }

        private void Populate()
        {
            Populate(DataRegion, DSPCore, DebugClockEnableFieldName);
        }

        #endregion

        #region ISubscriber Members

        public object Owner { get { return this; } }

        public MessageHandler OnMessage { get { return _onMessage; } set { _onMessage = value; } }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Removes this subscriber from the message broker before releasing the child components.
        /// In this control, components is never assigned, so that branch has nothing to dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Dispose of the subscription
                MessageBroker.Unsubscribe(this);
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.debugClockCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // debugClockCheckBox
            this.debugClockCheckBox.AutoSize = true;
            this.debugClockCheckBox.Location = new System.Drawing.Point(3, 3);
            this.debugClockCheckBox.Name = "debugClockCheckBox";
            this.debugClockCheckBox.Text = "Enable Debug Clock";
            this.debugClockCheckBox.UseVisualStyleBackColor = true;
            this.debugClockCheckBox.CheckedChanged += new System.EventHandler(this.DebugClockCheckBox_CheckedChanged);
            // DebugClockControl
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.debugClockCheckBox);
            this.Name = "DebugClockControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

				/// <summary>
				/// Implemented explicitly, so this name is reached only through an ISubscriber
				/// reference and stays separate from Control.Name.
				/// </summary>
				string ISubscriber.Name { get; set; }
    }
}
