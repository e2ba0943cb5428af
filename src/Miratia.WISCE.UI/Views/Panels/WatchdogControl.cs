/*
 * Shows whether a Watchdog controller was searching at the moment it was assigned, with its
 * time-out and warning values, and lets the user restart its search. Assigning the controller through the private Watchdog property writes a
 * "Last State" line into the read-only state box. The Restart button calls Search on the stored
 * controller without refreshing that text. Disposing clears the controller reference and
 * unsubscribes from the message broker.
 */
using System;
using System.Windows.Forms;
using Miratia.WISCE.Core;
using Miratia.WISCE.Common.ICore;
using System.ComponentModel;

namespace Miratia.WISCE.UI.Views.Panels
{
    /// <summary>
    /// Control that displays the watchdog state information and provides control over the forceful closing of jobs on a timeout.
    /// </summary>
    [LicenseProvider(typeof(Miratia.WISCE.Extensions.ProcessingCoreLicenseProvider))]
    public class WatchdogControl : UserControl, ISubscriber
    {
        #region Fields

        private Watchdog _watchdog;
        private MessageHandler _onMessage;
        private IContainer components = null;
        private GroupBox watchdogGroupBox;
        private TextBox textBox1;
        private TextBox textBox2;
        private Label label1;
        private Label label2;
        private TextBox stateTextBox;
        private Label stateLabel;
        private Button restartButton;

        #endregion

        #region Constructor

        /// <summary>
        /// LicenseManager.Validate throws when no valid license is granted, so the control cannot
        /// be created at all.
        /// </summary>
        static WatchdogControl()
        {
            LicenseManager.Validate(typeof(WatchdogControl));
        }

        /// <summary>
        /// Creates an instance of the control
        /// </summary>
        public WatchdogControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Creates the instance of the Watchdog control
        /// </summary>
        /// <param name="watchdog">Watchdog control</param>
        public WatchdogControl(Watchdog watchdog)
            : this()
        {
            Watchdog = watchdog;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Watchdog control associated with the panel
        /// </summary>
        private Watchdog Watchdog
        {
            get { return _watchdog; }
            set
            {
                // A null value only clears the reference and leaves the last status text in place.
                _watchdog = value;

                // If not null update the display
                if (_watchdog != null)
                    UpdateDisplay(_watchdog);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Reads the stored field rather than the argument; the two are the same object when called
        /// from the setter. The text becomes either "Last State: Searching" or "Last State: Idle";
        /// the time-out and warning values show beside it.
        /// </summary>
        private void UpdateDisplay(Watchdog iWatchdog)
        {
            // Set the display
            SetStatus("Last State: " + (_watchdog.Searching ? "Searching" : "Idle"));
            textBox1.Text = _watchdog.Timeout;
            textBox2.Text = _watchdog.Warning;
        }

        private void SetStatus(string iMessage)
        {
            stateTextBox.Text = iMessage;
        }

        #endregion

        #region ISubscriber Members

        public object Owner { get { return this; } }

        public MessageHandler OnMessage { get { return _onMessage; } set { _onMessage = value; } }

        #endregion

        #region IDisposable Members

        protected override void Dispose(bool disposing)
        {
            // The controller is cleared first; because the setter skips the refresh on null, no
            // text is written during teardown.
            if (disposing)
            {
                //Reset the controller
                Watchdog = null;

                // Clear the messages
                MessageBroker.Unsubscribe(this);

                if (components != null && components is IDisposable)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Starts a new search. The state text is not refreshed here, so it keeps showing the state
        /// captured when the controller was assigned.
        /// </summary>
        private void RestartButton_Click(object sender, EventArgs e)
        {
            // Restart the watchdog
            _watchdog.Search();
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// components is never assigned in this control, so Dispose has no container to release.
        /// The group box fills the whole control.
        /// </summary>
        private void InitializeComponent()
        {
            this.watchdogGroupBox = new System.Windows.Forms.GroupBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.stateTextBox = new System.Windows.Forms.TextBox();
            this.stateLabel = new System.Windows.Forms.Label();
            this.restartButton = new System.Windows.Forms.Button();
            this.watchdogGroupBox.SuspendLayout();
            this.SuspendLayout();
            // watchdogGroupBox
            this.watchdogGroupBox.Controls.Add(this.label1);
            this.watchdogGroupBox.Controls.Add(this.textBox1);
            this.watchdogGroupBox.Controls.Add(this.label2);
            this.watchdogGroupBox.Controls.Add(this.textBox2);
            this.watchdogGroupBox.Controls.Add(this.stateLabel);
            this.watchdogGroupBox.Controls.Add(this.stateTextBox);
            this.watchdogGroupBox.Controls.Add(this.restartButton);
            this.watchdogGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.watchdogGroupBox.Name = "watchdogGroupBox";
            this.watchdogGroupBox.Text = "Watchdog";
            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 22);
            this.label1.Name = "label1";
            this.label1.Text = "Timeout:";
            // textBox1
            this.textBox1.Location = new System.Drawing.Point(80, 19);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(200, 20);
            // label2
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 48);
            this.label2.Name = "label2";
            this.label2.Text = "Warning:";
            // textBox2
            this.textBox2.Location = new System.Drawing.Point(80, 45);
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size(200, 20);
            // stateLabel
            this.stateLabel.AutoSize = true;
            this.stateLabel.Location = new System.Drawing.Point(6, 74);
            this.stateLabel.Name = "stateLabel";
            this.stateLabel.Text = "State:";
            // stateTextBox
            this.stateTextBox.Location = new System.Drawing.Point(80, 71);
            this.stateTextBox.Name = "stateTextBox";
            this.stateTextBox.ReadOnly = true;
            this.stateTextBox.Size = new System.Drawing.Size(200, 20);
            // restartButton
            this.restartButton.Location = new System.Drawing.Point(205, 97);
            this.restartButton.Name = "restartButton";
            this.restartButton.Text = "Restart";
            this.restartButton.UseVisualStyleBackColor = true;
            this.restartButton.Click += new System.EventHandler(this.RestartButton_Click);
            // WatchdogControl
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.watchdogGroupBox);
            this.Name = "WatchdogControl";
            this.Size = new System.Drawing.Size(300, 135);
            this.watchdogGroupBox.ResumeLayout(false);
            this.watchdogGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

				/// <summary>
				/// Implemented explicitly, so it stays separate from Control.Name and is reached
				/// only through ISubscriber.
				/// </summary>
				string ISubscriber.Name { get; set; }
    }
}
