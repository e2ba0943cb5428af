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
		}

		public WISCEBridgeParameters Parameters { get; }

		private void WISCEBridgeConnection_Load(object sender, EventArgs e)
		{
		}

		private void saveChangesBtn_Click(object sender, EventArgs e)
		{
		}

		private void okButton_Click(object sender, EventArgs e)
		{
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
		}

		private void UpdateControls()
		{
		}

		private bool ValidateAddress(string address) => true;

		private bool ValidatePort(string port) => true;

		public bool ValidateConnectTimeout(string connectTimeoutString) => true;

		public bool ValidateReadTimeout(string readTimeoutString) => true;

		public bool ValidateRetryCount(string retryCountString) => true;

		private int GetReadTimeout(int readTimeoutSecMin) => 0;

		private int GetRetryCount(int retryCount) => 0;

		private void SetWisceConnectStatus(string message) { }

		protected override void Dispose(bool disposing) { }

		private void InitializeComponent()
		{
		}
	}
}
