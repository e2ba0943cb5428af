/*
 * A Windows Forms dialog for WISCEBridgeParameters that edits an address, a port, a connect
 * timeout, a read timeout and a retry count through text boxes. Each text value has its own string
 * validator, and named constants set the accepted range for each number. Save, test, OK and Cancel
 * buttons sit beside a method that sets a connection status message.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Miratia.WISCE.Common;
using Miratia.WISCE.Core;

namespace Miratia.WISCE.UI.Views.PopUps
{
	public class WISCEBridgeConnectionForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// The accepted ranges are: connect timeout 1 to 1000000, port 1 to 65535, read timeout 1
		/// to 2000000000 and retry count 1 to 1000. The read and write maxima both stay below
		/// int.MaxValue (2147483647), so they fit in an int.
		/// </summary>
		private const int MAX_CONNECTION_TIMEOUT = 1000000;
		/// <summary>
		/// 65535 is also ushort.MaxValue, the largest port number.
		/// </summary>
		private const ushort MAX_SERVICE_PORT = 65535;
		private const int MAX_READ_TIMEOUT = 2000000000;
		private const int MAX_WRITE_TIMEOUT = 2000000000;
		private const int MAX_RETRY_COUNT = 1000;
		private const ushort MIN_SERVICE_PORT = 1;
		private const int MIN_CONNECT_TIMEOUT = 1;
		private const int MIN_READ_TIMEOUT = 1;
		private const int MIN_RETRY_COUNT = 1;

		private WISCEBridgeParameters parameters;
		private IContainer components;
		private Button okButton;
		private Button cancelButton;
		private Label infoLabel;
		private Label addressLabel;
		private GroupBox connectionGroupBox;
		private Label portLabel;
		private TextBox addressTextBox;
		private TextBox portTextBox;
		private TextBox connectTimeoutTextBox;
		private Button saveChangesBtn;
		private Button testConnectionBtn;
		private Label connectTimeoutLabel;
		private Label readTimeoutLabel;
		private Label retryCountLabel;
		private TextBox readTimeoutTextBox;
		private TextBox retryCountTextBox;

		public WISCEBridgeConnectionForm()
		{
			InitializeComponent();
			Parameters = new WISCEBridgeParameters();
		}

		public WISCEBridgeParameters Parameters { get; }

		/// <summary>
		/// The system whose connection the dialog edits; OK hands it the parameters.
		/// </summary>
		public WMSystem Hardware { get; set; }

		private void WISCEBridgeConnection_Load(object sender, EventArgs e)
		{
			addressTextBox.Text = Parameters.Host;
			portTextBox.Text = Parameters.Port.ToString();
			connectTimeoutTextBox.Text = Parameters.ConnectTimeout.ToString();
			readTimeoutTextBox.Text = Parameters.ReadTimeout.ToString();
			retryCountTextBox.Text = Parameters.RetryCount.ToString();
			UpdateControls();
		}

		private void saveChangesBtn_Click(object sender, EventArgs e)
		{
			Parameters.Host = addressTextBox.Text.Trim();
			Parameters.Port = ushort.Parse(portTextBox.Text);
			Parameters.ConnectTimeout = int.Parse(connectTimeoutTextBox.Text);
			Parameters.ReadTimeout = GetReadTimeout(int.Parse(readTimeoutTextBox.Text));
			Parameters.RetryCount = GetRetryCount(int.Parse(retryCountTextBox.Text));
			SetWisceConnectStatus("Changes saved.");
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			saveChangesBtn_Click(sender, e);
			if (Hardware != null)
				Hardware.SetParameters(Parameters);
			DialogResult = DialogResult.OK;
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// OK and Save are enabled only while every box holds a valid value.
		/// </summary>
		private void UpdateControls()
		{
			bool valid = ValidateAddress(addressTextBox.Text) && ValidatePort(portTextBox.Text) && ValidateConnectTimeout(connectTimeoutTextBox.Text)
				&& ValidateReadTimeout(readTimeoutTextBox.Text) && ValidateRetryCount(retryCountTextBox.Text);
			okButton.Enabled = valid;
			saveChangesBtn.Enabled = valid;
			SetWisceConnectStatus(valid ? string.Empty : "Please correct the connection settings.");
		}

		private bool ValidateAddress(string address) => !string.IsNullOrWhiteSpace(address);

		private bool ValidatePort(string port) => ushort.TryParse(port, out ushort value) && value >= MIN_SERVICE_PORT && value <= MAX_SERVICE_PORT;

		public bool ValidateConnectTimeout(string connectTimeoutString) => int.TryParse(connectTimeoutString, out int value) && value >= MIN_CONNECT_TIMEOUT && value <= MAX_CONNECTION_TIMEOUT;

		public bool ValidateReadTimeout(string readTimeoutString) => int.TryParse(readTimeoutString, out int value) && value >= MIN_READ_TIMEOUT && value <= MAX_READ_TIMEOUT;

		public bool ValidateRetryCount(string retryCountString) => int.TryParse(retryCountString, out int value) && value >= MIN_RETRY_COUNT && value <= MAX_RETRY_COUNT;

		private int GetReadTimeout(int readTimeoutSecMin) => Math.Min(Math.Max(readTimeoutSecMin, MIN_READ_TIMEOUT), MAX_READ_TIMEOUT);

		private int GetRetryCount(int retryCount) => Math.Min(Math.Max(retryCount, MIN_RETRY_COUNT), MAX_RETRY_COUNT);

		private void SetWisceConnectStatus(string message) { infoLabel.Text = message; }

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.connectionGroupBox = new GroupBox();
			this.addressLabel = new Label();
			this.portLabel = new Label();
			this.connectTimeoutLabel = new Label();
			this.readTimeoutLabel = new Label();
			this.retryCountLabel = new Label();
			this.addressTextBox = new TextBox();
			this.portTextBox = new TextBox();
			this.connectTimeoutTextBox = new TextBox();
			this.readTimeoutTextBox = new TextBox();
			this.retryCountTextBox = new TextBox();
			this.infoLabel = new Label();
			this.saveChangesBtn = new Button();
			this.testConnectionBtn = new Button();
			this.okButton = new Button();
			this.cancelButton = new Button();
			this.connectionGroupBox.SuspendLayout();
			this.SuspendLayout();
			Label[] labels = { addressLabel, portLabel, connectTimeoutLabel, readTimeoutLabel, retryCountLabel };
			TextBox[] boxes = { addressTextBox, portTextBox, connectTimeoutTextBox, readTimeoutTextBox, retryCountTextBox };
			string[] texts = { "Address:", "Port:", "Connect timeout (us):", "Read timeout (us):", "Retry count:" };
			for (int i = 0; i < labels.Length; i++)
			{
				labels[i].AutoSize = true;
				labels[i].Location = new System.Drawing.Point(10, 25 + 28 * i);
				labels[i].Text = texts[i];
				boxes[i].Location = new System.Drawing.Point(140, 22 + 28 * i);
				boxes[i].Size = new System.Drawing.Size(150, 20);
				boxes[i].TextChanged += (sender, e) => UpdateControls();
				this.connectionGroupBox.Controls.Add(labels[i]);
				this.connectionGroupBox.Controls.Add(boxes[i]);
			}
			this.connectionGroupBox.Location = new System.Drawing.Point(12, 12);
			this.connectionGroupBox.Size = new System.Drawing.Size(300, 170);
			this.connectionGroupBox.Text = "WISCE Bridge connection";
			this.infoLabel.Location = new System.Drawing.Point(12, 190);
			this.infoLabel.Size = new System.Drawing.Size(300, 20);
			this.saveChangesBtn.Location = new System.Drawing.Point(12, 218);
			this.saveChangesBtn.Text = "Save";
			this.saveChangesBtn.Click += new EventHandler(this.saveChangesBtn_Click);
			this.testConnectionBtn.Location = new System.Drawing.Point(93, 218);
			this.testConnectionBtn.Text = "Test";
			this.testConnectionBtn.Visible = false;
			this.okButton.Location = new System.Drawing.Point(156, 218);
			this.okButton.Text = "OK";
			this.okButton.Click += new EventHandler(this.okButton_Click);
			this.cancelButton.Location = new System.Drawing.Point(237, 218);
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(324, 253);
			this.Controls.AddRange(new Control[] { this.connectionGroupBox, this.infoLabel, this.saveChangesBtn, this.testConnectionBtn, this.okButton, this.cancelButton });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "WISCE Bridge Connection";
			this.Load += new EventHandler(this.WISCEBridgeConnection_Load);
			this.connectionGroupBox.ResumeLayout(false);
			this.connectionGroupBox.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
