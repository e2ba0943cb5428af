namespace Miratia.WISCE.UI.WISCE.PopUps
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Miratia.WISCE.Entities;
    using MVVM.Bindings;

using System.Runtime.CompilerServices;

    /// <summary>
    /// Dialog window used to create/modify systems. 
    /// It shows the document for systems which don't exist yet or systems which do exist and are read only because they are attached to the serial port.
    /// Otherwise it lets the user modify the system. If they do so then the system's document is shown and they must save the system manually.
    /// </summary>
    public class SystemForm : Form
    {
        /// <summary>The system we're showing the form for</summary>
        private SystemEntity system;
        /// <summary>The preferences of the current user</summary>
        private UserPreferencesEntity preferences;
        /// <summary>The bindings between the system and form controls</summary>
        private BindingCollection bindings;
        /// <summary>The supported baud rates for this system</summary>
        private Array baudRates;
        /// <summary>The possible settings for low level serial port timeouts</summary>
        private Array lowLevelTimeouts;
        /// <summary>The original baud rate when the form was opened</summary>
        private double originalBaudRate;
        /// <summary>The original low level serial port timeout when the form was opened</summary>
        private double originalTimeout;
        /// <summary>True if the toolstrip button for assigning the system to a port is highlighted</summary>
        private bool portAssigned;
        /// <summary>True if the toolstrip button for tracking writes to the serial port is highlighted</summary>
        private bool trackWrites;
        /// <summary>Maximum caption length of a form if the system has no associated device file</summary>
        private uint maxCaptionLength;

        /// <summary>The title of the form: "System"</summary>
        private string formTitle;
        /// <summary>The label for this system: "System Name"</summary>
        private string systemNameLabel;
        /// <summary>The label for the system image: "System Picture"</summary>
        private string systemPictureLabel;
        /// <summary>The label for the device file associated with the system: "Associated Device"</summary>
        private string attachedDeviceLabel;
        /// <summary>The tooltip text for the low level timeout control</summary>
        private const string LowLevelTimeoutToolTip = "1-5000 ms: the timeout period after a transaction completes before the low level serial port is closed.\nNote: the timeout may vary between x and 2x-1 ms.\n0: disabled - port is opened and closed for each transaction";

        /// <summary>
        /// Instantiates the form, setting up the data bindings between the form and the user preferences.
        /// </summary>
        /// <param name="system">The system we're showing this form for</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
public SystemForm(Miratia.WISCE.Entities.SystemEntity system)
            
        {
InitializeComponent();

            
            //assign our system to that we're editing
            this.system = system;
            //get the preferences for the user that opened this form
            preferences = Miratia.WISCE.Entities.AppEntity.Default.Preferences;
            //create the bindings between the form on our system
            bindings = new BindingCollection();

            //get the list of valid baud rates for our system and set up the combo box accordingly
            baudRates = system.Type.BaudRates.ToArray();
            baudList.Items.Clear();
            foreach (double baudRate in baudRates)
                baudList.Items.Add(baudRate);
            baudList.SelectedItem = system.Baud;
            
            //get the list of low level timeouts which are valid for the system and populate the list
            lowLevelTimeouts = system.Type.LowLevelTimeouts.ToArray();
            lowLevelTimeoutControl.Minimum = (decimal)GetMinimumOf(lowLevelTimeouts, 0, nameof(SystemTypeEntity.LowLevelTimeouts));
            lowLevelTimeoutControl.Value = (decimal)system.LowLevelPortTimeout;

            //keep track of the original baud rate and low level timeout so that we can ask the user to confirm a change if the system is on-line
            originalBaudRate = system.Baud;
            originalTimeout = system.LowLevelPortTimeout;

            //keep track of the maximum form caption length depending on whether the system has an asociated device file
            maxCaptionLength = system.LastFileName == null ? 20u : uint.MaxValue;
            formTitle = Text;
            Text = formTitle + " - " + (system.Name.Length > maxCaptionLength ? system.Name.Substring(0, (int)maxCaptionLength) : system.Name);
        }

        /// <summary>
        /// Ensures that bindings are removed and events disconnected for outstanding items.
        /// </summary>
        /// <param name="disposing"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
protected override void Dispose(bool disposing)
        {
            //if our bindings haven't been disposed yet then unbind them and dispose of them
            if ((bindings != null) && !bindings.Disposed)
            {
                bindings.Unbind();
                bindings.Dispose();
            }

            //unsubscribe the events for the low level timeout and submit controls
            lowLevelTimeoutControl.TextChanged -= new System.EventHandler(OnTextChanged);
            submitButton.Click -= new System.EventHandler(OnSave);

            //Release managed resources
            if (disposing)
            {
                //if something has happened that has disposed of our form then this will be null which we don't 
                //want to keep around, so create a new collection
                if (components == null)
                    components = new System.ComponentModel.Container();
                //dispose of our components
                components.Dispose();
            }

            //run the base form logic as well
            base.Dispose(disposing);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
private void OnTextChanged(object sender, EventArgs e)
        {
            //a timeout beyond the longest the system offers can't be saved
            submitButton.Enabled = lowLevelTimeoutControl.Value <= (decimal)lowLevelTimeouts.Cast<double>().Max();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
private void OnSave(object sender, EventArgs e)
        {
            //a baud rate typed in rather than picked from the list leaves the system's own
            double baudRate = baudList.SelectedItem == null ? originalBaudRate : (double)baudList.SelectedItem;
            double timeout = (double)lowLevelTimeoutControl.Value;

            //ask the user to confirm a change to a system that is on-line; if they don't, the form stays open
            if ((baudRate != originalBaudRate || timeout != originalTimeout) && system.WMSystem.IsConnected &&
                MessageBox.Show(this, "The system is on-line. Change its settings?", formTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                DialogResult = DialogResult.None;
                return;
            }

            system.Baud = baudRate;
            system.LowLevelPortTimeout = timeout;
        }
#region Windows Form Designer generated code
        [MethodImpl(MethodImplOptions.NoInlining)]
private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Label label4;
            System.Windows.Forms.Label label3;
            this.toolTip = new ToolTip(this.components);
            this.lowLevelTimeoutControl = new NumericUpDown();
            this.serialPortComboBox = new ComboBox();
            this.nameLabel = new Label();
            this.submitButton = new Button();
            this.cancelButton = new Button();
            this.baudList = new ComboBox();
            this.label2 = new Label();
            this.allowCommandsBox = new CheckBox();
            this.IsLocked = new CheckBox();
            this.bottomPanel = new Panel();
            this.closeButton = new Button();
            this.buttonPanel = new Panel();
            this.label11 = new Label();
            label2 = new Label();
            label1 = new Label();
            label4 = new Label();
            label3 = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.lowLevelTimeoutControl)).BeginInit();
            this.bottomPanel.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(11, 64);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(84, 13);
            label2.Text = "Serial Port Name";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(11, 91);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(53, 13);
            label1.Text = "Baud Rate";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(271, 91);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(117, 13);
            label4.Text = "Low Level Timeout (ms)";
            // 
            // label3
            // 
            label3.Location = new System.Drawing.Point(271, 64);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(98, 18);
            label3.Text = "Allow Commands";
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 20000;
            this.toolTip.InitialDelay = 500;
            this.toolTip.ReshowDelay = 100;
            this.toolTip.ShowAlways = true;
            // 
            // lowLevelTimeoutControl
            // 
            this.lowLevelTimeoutControl.Location = new System.Drawing.Point(411, 90);
            this.lowLevelTimeoutControl.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.lowLevelTimeoutControl.Name = "lowLevelTimeoutControl";
            this.lowLevelTimeoutControl.Size = new System.Drawing.Size(52, 20);
            this.lowLevelTimeoutControl.TabIndex = 101;
            this.toolTip.SetToolTip(this.lowLevelTimeoutControl, LowLevelTimeoutToolTip);
            this.lowLevelTimeoutControl.Value = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.lowLevelTimeoutControl.ValueChanged += new EventHandler(this.OnTextChanged);
            // 
            // serialPortComboBox
            // 
            this.serialPortComboBox.Location = new System.Drawing.Point(131, 63);
            this.serialPortComboBox.Name = "serialPortComboBox";
            this.serialPortComboBox.Size = new System.Drawing.Size(121, 21);
            this.serialPortComboBox.TabIndex = 99;
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(19, 20);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(70, 13);
            this.nameLabel.Text = "System Name";
            // 
            // submitButton
            // 
            this.submitButton.DialogResult = DialogResult.OK;
            this.submitButton.Location = new System.Drawing.Point(2, -2);
            this.submitButton.Name = "submitButton";
            this.submitButton.Size = new System.Drawing.Size(75, 23);
            this.submitButton.TabIndex = 103;
            this.submitButton.Text = "Save";
            this.submitButton.Click += new EventHandler(this.OnSave);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(398, 3);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 104;
            this.cancelButton.Text = "Cancel";
            // 
            // baudList
            // 
            this.baudList.Location = new System.Drawing.Point(131, 90);
            this.baudList.Name = "baudList";
            this.baudList.Size = new System.Drawing.Size(121, 21);
            this.baudList.TabIndex = 98;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(271, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(98, 13);
            this.label2.Text = "Allow Commands";
            // 
            // allowCommandsBox
            // 
            this.allowCommandsBox.AutoSize = true;
            this.allowCommandsBox.Location = new System.Drawing.Point(375, 64);
            this.allowCommandsBox.Name = "allowCommandsBox";
            this.allowCommandsBox.Size = new System.Drawing.Size(15, 14);
            this.allowCommandsBox.TabIndex = 3;
            this.allowCommandsBox.UseVisualStyleBackColor = true;
            // 
            // IsLocked
            // 
            this.IsLocked.AutoSize = true;
            this.IsLocked.Location = new System.Drawing.Point(489, 90);
            this.IsLocked.Name = "IsLocked";
            this.IsLocked.Size = new System.Drawing.Size(46, 17);
            this.IsLocked.TabIndex = 106;
            this.IsLocked.Text = "Lock";
            this.toolTip.SetToolTip(this.IsLocked, "Locks the document to change system into Read-Only.\nUnchecking the box will reactivate the read/write mode");
            this.IsLocked.UseVisualStyleBackColor = true;
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.closeButton);
            this.bottomPanel.Controls.Add(this.buttonPanel);
            this.bottomPanel.Dock = DockStyle.Bottom;
            this.bottomPanel.Location = new System.Drawing.Point(-2, 145);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(619, 81);
            this.bottomPanel.TabIndex = 107;
            // 
            // closeButton
            // 
            this.closeButton.DialogResult = DialogResult.Cancel;
            this.closeButton.Location = new System.Drawing.Point(266, 4);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 26);
            this.closeButton.TabIndex = 106;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.submitButton);
            this.buttonPanel.Controls.Add(this.cancelButton);
            this.buttonPanel.Location = new System.Drawing.Point(192, 36);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(635, 32);
            this.buttonPanel.TabIndex = 48;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(19, 47);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(114, 13);
            this.label11.Text = "Associated Device File";
            // 
            // SystemForm
            // 
            this.ClientSize = new System.Drawing.Size(559, 226);
            this.Controls.Add(this.bottomPanel);
            this.Controls.Add(this.IsLocked);
            this.Controls.Add(label4);
            this.Controls.Add(this.lowLevelTimeoutControl);
            this.Controls.Add(this.serialPortComboBox);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(label3);
            this.Controls.Add(this.allowCommandsBox);
            this.Controls.Add(this.baudList);
            this.Controls.Add(label2);
            this.Controls.Add(label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SystemForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "System";
            ((System.ComponentModel.ISupportInitialize)(this.lowLevelTimeoutControl)).EndInit();
            this.bottomPanel.ResumeLayout(false);
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
#endregion

        private ToolTip toolTip;

        private NumericUpDown lowLevelTimeoutControl;

        private ComboBox serialPortComboBox;

        private Label nameLabel;

        private Button submitButton;

        private Button cancelButton;

        private ComboBox baudList;

        private Label label2;

        private CheckBox allowCommandsBox;

        private CheckBox IsLocked;

        private System.ComponentModel.IContainer components;

        private Panel bottomPanel;

        private Panel buttonPanel;

        private Label label11;

        [MethodImpl(MethodImplOptions.NoInlining)]
private void DrawComponent()
        {
        }
        /// <summary>
        /// Gets the minimum of an array relative to a converter
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
private double GetMinimumOf(Array array, double converter, string name)
        {
            //nothing offered: the value given stands
            return array.Length == 0 ? converter : array.Cast<object>().Min(value => Convert.ToDouble(value));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
private void ExecuteMethodW()
        {
        }
        private Button closeButton;
    }
}
