/*
 * Shows and drives a DSPLocking controller through two sections. In the barrier section the user
 * picks a connected system, a mode and an abort option, and locks or unlocks the barrier; the
 * violations section has read-only fields and two clear actions. Assigning the controller through
 * the Locking property refreshes the controls, and changes to system, mode or abort all route to
 * UpdateLockSettings. UpdateDisplay rebuilds the system list from device discovery, with the
 * loopback choice always last. Lock, unlock and clear failures of the handled kinds appear in
 * warning boxes, and disposing unsubscribes from the broker and drops the controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Miratia.WISCE.Core;
using Miratia.WISCE.Common.ICore;
using System.ComponentModel;



namespace Miratia.WISCE.UI.Views.Panels
{
    /// <summary>
    /// Control that displays the DR locking information for a panel
    /// </summary>
    [LicenseProvider(typeof(Miratia.WISCE.Extensions.ProcessingCoreLicenseProvider))]
    public partial class LockingControl : UserControl, ISubscriber
    {
        #region Constants

        private const string UNLOCKTEXT = "Error [Un]Locking Region"; //! Caption used for the [un]lock error message box
        /// <summary>
        /// Filled with the verb, the controller name and the exception message. Locking a
        /// controller named A that fails with "timeout" gives "Failed to lock A: timeout".
        /// </summary>
        private const string ERRORTEXT = "Failed to {0} {1}: {2}"; //! Text for the error message when [un]locking
        private const string CLEARTEXT = "Error Clearing Violations"; //! Text used for the warning message when clearing the violations
        private const string FAILEDTEXT = "Failed: {0}"; //! Failed text used in the shown message box.

        #endregion

        #region Fields

        private bool _updating; //!< Flag to prevent events whilst updating
        private DSPLocking _Locking; //!< Internal store of the DSPLocking object
        private MessageHandler _onMessage;
        private IContainer components = null;
        private GroupBox barrierGroupBox;
        private Label systemLabel;
        private Label stateLabel;
        private ComboBox systemComboBox;
        private GroupBox violationsGroupBox;
        private Label label1;
        private Label label2;
        private Label label3;
        private TextBox textBox1;
        private TextBox textBox2;
        private TextBox textBox3;
        private Button lockButton;
        private Button unlockButton;
        private ComboBox modeComboBox;
        private Button clearButton;
        private Button clearViolationsButton;
        private CheckBox abortCheckBox;
        private FlowLayoutPanel buttonsPanel;
        private ToolTip toolTip;

        #endregion

        #region Constructor

        /// <summary>
        /// LicenseManager.Validate throws when no valid license is granted, so the type initializer
        /// fails before any instance exists.
        /// </summary>
        static LockingControl()
        {
            LicenseManager.Validate(typeof(LockingControl));
        }

        /// <summary>
        /// Creates an instance of the control
        /// </summary>
        public LockingControl()
        {
            InitializeComponent();

            // Runs after InitializeComponent so that every child control already exists when the
            // display is initialised.
            InitialiseDisplay();
        }

        /// <summary>
        /// Creates an instance of the control
        /// </summary>
        /// <param name="locking">Locking controller object</param>
        public LockingControl(DSPLocking locking)
            : this()
        {
            Locking = locking;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Locking object
        /// </summary>
        private DSPLocking Locking
        {
            get { return _Locking; }
            set
            {
                _Locking = value;

                // A null value only clears the reference. Dispose relies on this to drop the
                // controller without refreshing a control that is being torn down.
                if (_Locking != null)
                    Populate(_Locking);
            }
        }

        #endregion

        #region Private functions

        /// <summary>
        /// Lists the controller's memory types as the modes, the first one chosen, and refreshes
        /// the controls through UpdateControls with false.
        /// </summary>
        private void Populate(DSPLocking iLocking)
        {
            _updating = true;
            modeComboBox.Items.Clear();
            modeComboBox.Items.AddRange(iLocking.GetMemoryTypes());
            if (modeComboBox.Items.Count > 0)
                modeComboBox.SelectedIndex = 0;
            _updating = false;
            UpdateControls(false);
        }

        /// <summary>
        /// Acts only on the slave-list update type; every other type leaves the display unchanged.
        /// The previous selection is restored by position, not by name, so if discovery returns
        /// systems in a different order the same index may point at another entry.
        /// </summary>
        private void UpdateDisplay(int iUpdateType)
        {
            switch (iUpdateType)
            {
                case DSPLocking.SLAVES_TYPE:
                    // Get the selected index
                    int selectedIndex = systemComboBox.SelectedIndex;

                    // Get the new system list
                    string[] vSlaves = Miratia.WISCE.Entities.AppEntity.Default == null ? new string[0] : Miratia.WISCE.Entities.AppEntity.Default.Systems.Select(x => x.Name).ToArray();

                    // Systems are shown by the last comma-separated part of their name and listed
                    // in order of that name. For example, "a,b,c" is listed as "c".
                    SortedList<string, string> vSortedSlaves = new SortedList<string, string>();

                    foreach (var slave in vSlaves)
                        vSortedSlaves[slave.Split(',').Last()] = slave.Split(',').Last();

                    // List of System options
                    systemComboBox.Items.Clear();

                    // Add any connectecd systems
                    systemComboBox.Items.AddRange(vSortedSlaves.Values.ToArray());

                    // Add an extra option at the end for using this system (loopback).
                    systemComboBox.Items.Add(DSPLocking.THIS_SYSTEM);

                    // Reset the selected index if there is one.
                    if (selectedIndex < systemComboBox.Items.Count && selectedIndex >= 0)
                        systemComboBox.SelectedIndex = selectedIndex;

                    break;
            }
        }

        /// <summary>
        /// Resets the displayed violation details before asking the controller to clear. Only
        /// RegistersMissingException is shown here; other exceptions propagate out of the event
        /// handler.
        /// </summary>
        private void ClearButton_Click(object sender, EventArgs e)
        {
            // Clear the datatype
            ClearViolationDetails();

            // Just clear them.
            try
            {
                Locking.Clear();
            }
            catch (RegistersMissingException exception)
            {
                // Display a warning message
                string message = string.Format(FAILEDTEXT, exception.Message);
                // When a detailed message is present, it follows the short message after a blank
                // line.
                if (!string.IsNullOrEmpty(exception.DetailedMessage))
                    message += "\r\n\r\n" + exception.DetailedMessage;
                MessageBox.Show(message, CLEARTEXT, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Same flow as the Clear button, except that the violation state, rather than the details,
        /// is reset in the display first.
        /// </summary>
        private void ClearViolationsButton_Click(object sender, EventArgs e)
        {
            // Clear the datatype
            ClearViolationState();

            // Just clear them.
            try
            {
                Locking.Clear();
            }
            catch (RegistersMissingException exception)
            {
                // Display a warning message
                string message = string.Format(FAILEDTEXT, exception.Message);
                if (!string.IsNullOrEmpty(exception.DetailedMessage))
                    message += "\r\n\r\n" + exception.DetailedMessage;
                MessageBox.Show(message, CLEARTEXT, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// System, mode and abort changes all share UpdateLockSettings, so the settings are
        /// re-applied whenever any one of them changes.
        /// </summary>
        private void SystemComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateLockSettings();
        }

        private void ModeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateLockSettings();
        }

        private void AbortCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateLockSettings();
        }

        /// <summary>
        /// Shared by the Lock and Unlock buttons, where true means lock. Every exception is caught
        /// and shown, and the name falls back to "&lt;Unknown&gt;" when no controller is set. The
        /// state is read back from the device afterwards.
        /// </summary>
        private void SetBarrier(object sender, EventArgs e, bool iLock)
        {
            try
            {
                // Set the barrier value
                Locking.SetBarrierValue(iLock);
                UpdateControls(true);
            }
            catch (Exception exception)
            {
                // Display a warning message
                string message = string.Format(ERRORTEXT, iLock ? "lock" : "unlock", Locking != null ? Locking.Name : "<Unknown>", exception.Message);
                MessageBox.Show(message, UNLOCKTEXT, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void LockButton_Click(object sender, EventArgs e)
        {
            SetBarrier(sender, e, true);
        }

        private void UnlockButton_Click(object sender, EventArgs e)
        {
            SetBarrier(sender, e, false);
        }

        #endregion

        #region ISubscriber Members

        public object Owner { get { return this; } }

        public MessageHandler OnMessage { get { return _onMessage; } set { _onMessage = value; } }

        #endregion

        #region IDisposable Members

        protected override void Dispose(bool disposing)
        {
            // Unsubscribes first, then releases the container that owns the tool tip, and finally
            // clears the controller; the setter skips the refresh when given null.
            if (disposing)
            {
                // Clear the messages
                MessageBroker.Unsubscribe(this);

                if (components != null && components is IDisposable)
                    components.Dispose();

                // Make sure the controller reference is cleared.
                Locking = null;
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// The container is created first because the tool tip registers with it, which lets
        /// Dispose release the tool tip. Both group boxes dock to the top. The barrier box is added
        /// last, so it is docked first and sits above the violations box.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.barrierGroupBox = new System.Windows.Forms.GroupBox();
            this.systemLabel = new System.Windows.Forms.Label();
            this.stateLabel = new System.Windows.Forms.Label();
            this.systemComboBox = new System.Windows.Forms.ComboBox();
            this.violationsGroupBox = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.lockButton = new System.Windows.Forms.Button();
            this.unlockButton = new System.Windows.Forms.Button();
            this.modeComboBox = new System.Windows.Forms.ComboBox();
            this.clearButton = new System.Windows.Forms.Button();
            this.clearViolationsButton = new System.Windows.Forms.Button();
            this.abortCheckBox = new System.Windows.Forms.CheckBox();
            this.buttonsPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.barrierGroupBox.SuspendLayout();
            this.violationsGroupBox.SuspendLayout();
            this.buttonsPanel.SuspendLayout();
            this.SuspendLayout();
            // barrierGroupBox
            this.barrierGroupBox.Controls.Add(this.systemLabel);
            this.barrierGroupBox.Controls.Add(this.systemComboBox);
            this.barrierGroupBox.Controls.Add(this.stateLabel);
            this.barrierGroupBox.Controls.Add(this.modeComboBox);
            this.barrierGroupBox.Controls.Add(this.buttonsPanel);
            this.barrierGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.barrierGroupBox.Name = "barrierGroupBox";
            this.barrierGroupBox.Size = new System.Drawing.Size(300, 110);
            this.barrierGroupBox.Text = "Locking";
            // systemLabel
            this.systemLabel.AutoSize = true;
            this.systemLabel.Location = new System.Drawing.Point(6, 22);
            this.systemLabel.Name = "systemLabel";
            this.systemLabel.Text = "System:";
            // systemComboBox
            this.systemComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.systemComboBox.Location = new System.Drawing.Point(80, 19);
            this.systemComboBox.Name = "systemComboBox";
            this.systemComboBox.Size = new System.Drawing.Size(200, 21);
            this.systemComboBox.SelectedIndexChanged += new System.EventHandler(this.SystemComboBox_SelectedIndexChanged);
            // stateLabel
            this.stateLabel.AutoSize = true;
            this.stateLabel.Location = new System.Drawing.Point(6, 49);
            this.stateLabel.Name = "stateLabel";
            this.stateLabel.Text = "State:";
            // modeComboBox
            this.modeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.modeComboBox.Location = new System.Drawing.Point(80, 46);
            this.modeComboBox.Name = "modeComboBox";
            this.modeComboBox.Size = new System.Drawing.Size(200, 21);
            this.modeComboBox.SelectedIndexChanged += new System.EventHandler(this.ModeComboBox_SelectedIndexChanged);
            // buttonsPanel
            this.buttonsPanel.Controls.Add(this.lockButton);
            this.buttonsPanel.Controls.Add(this.unlockButton);
            this.buttonsPanel.Location = new System.Drawing.Point(6, 73);
            this.buttonsPanel.Name = "buttonsPanel";
            this.buttonsPanel.Size = new System.Drawing.Size(274, 31);
            // lockButton
            this.lockButton.Name = "lockButton";
            this.lockButton.Text = "Lock";
            this.lockButton.UseVisualStyleBackColor = true;
            this.lockButton.Click += new System.EventHandler(this.LockButton_Click);
            // unlockButton
            this.unlockButton.Name = "unlockButton";
            this.unlockButton.Text = "Unlock";
            this.unlockButton.UseVisualStyleBackColor = true;
            this.unlockButton.Click += new System.EventHandler(this.UnlockButton_Click);
            // violationsGroupBox
            this.violationsGroupBox.Controls.Add(this.label1);
            this.violationsGroupBox.Controls.Add(this.textBox1);
            this.violationsGroupBox.Controls.Add(this.label2);
            this.violationsGroupBox.Controls.Add(this.textBox2);
            this.violationsGroupBox.Controls.Add(this.label3);
            this.violationsGroupBox.Controls.Add(this.textBox3);
            this.violationsGroupBox.Controls.Add(this.abortCheckBox);
            this.violationsGroupBox.Controls.Add(this.clearButton);
            this.violationsGroupBox.Controls.Add(this.clearViolationsButton);
            this.violationsGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.violationsGroupBox.Name = "violationsGroupBox";
            this.violationsGroupBox.Size = new System.Drawing.Size(300, 140);
            this.violationsGroupBox.Text = "Violations";
            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 22);
            this.label1.Name = "label1";
            // textBox1
            this.textBox1.Location = new System.Drawing.Point(80, 19);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(200, 20);
            // label2
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 48);
            this.label2.Name = "label2";
            // textBox2
            this.textBox2.Location = new System.Drawing.Point(80, 45);
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size(200, 20);
            // label3
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 74);
            this.label3.Name = "label3";
            // textBox3
            this.textBox3.Location = new System.Drawing.Point(80, 71);
            this.textBox3.Name = "textBox3";
            this.textBox3.ReadOnly = true;
            this.textBox3.Size = new System.Drawing.Size(200, 20);
            // abortCheckBox
            this.abortCheckBox.AutoSize = true;
            this.abortCheckBox.Location = new System.Drawing.Point(6, 100);
            this.abortCheckBox.Name = "abortCheckBox";
            this.abortCheckBox.Text = "Abort on violation";
            this.abortCheckBox.UseVisualStyleBackColor = true;
            this.abortCheckBox.CheckedChanged += new System.EventHandler(this.AbortCheckBox_CheckedChanged);
            // clearButton
            this.clearButton.Location = new System.Drawing.Point(130, 96);
            this.clearButton.Name = "clearButton";
            this.clearButton.Text = "Clear";
            this.clearButton.UseVisualStyleBackColor = true;
            this.clearButton.Click += new System.EventHandler(this.ClearButton_Click);
            // clearViolationsButton
            this.clearViolationsButton.Location = new System.Drawing.Point(205, 96);
            this.clearViolationsButton.Name = "clearViolationsButton";
            this.clearViolationsButton.Text = "Clear Violations";
            this.clearViolationsButton.UseVisualStyleBackColor = true;
            this.clearViolationsButton.Click += new System.EventHandler(this.ClearViolationsButton_Click);
            // LockingControl
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.violationsGroupBox);
            this.Controls.Add(this.barrierGroupBox);
            this.Name = "LockingControl";
            this.Size = new System.Drawing.Size(300, 250);
            this.buttonsPanel.ResumeLayout(false);
            this.violationsGroupBox.ResumeLayout(false);
            this.violationsGroupBox.PerformLayout();
            this.barrierGroupBox.ResumeLayout(false);
            this.barrierGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

				/// <summary>
				/// Implemented explicitly, so it does not hide Control.Name and is reached only
				/// through ISubscriber.
				/// </summary>
				string ISubscriber.Name { get; set; }
    }
}
