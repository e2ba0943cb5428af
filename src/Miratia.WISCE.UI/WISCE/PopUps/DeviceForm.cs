/*
 * A Windows Forms dialog for picking a device from a system, a control interface and an address,
 * with a combo box for each, a browse button and Add and Cancel buttons. One constructor takes
 * only the system; the other also takes the current device, interface, an integer address and a
 * flag about whether interface and address may be edited. The outcome is exposed through read-only
 * properties, and the button and text-change handlers are where user input reaches the form.
 */
using System;
using System.Windows.Forms;

using Miratia.WISCE.Common;
using Miratia.WISCE.Entities;
using Miratia.WISCE.DTOs;

namespace Miratia.WISCE.UI.WISCE.PopUps
{
	public class DeviceForm : Form
	{
		#region Constants

		private const int DEVICE_INDEX = 15;
		private const int CONTROL_INTERFACE_INDEX = 15;

		#endregion

		#region Fields

		private SystemEntity _system;
		private DeviceInfo _currentDevice;
		private CONTROL_INTERFACE _controlInterface;
		private string _deviceAddress;
		private bool _enableInterfaceAndAddress;
		private DeviceInfo _selectedDeviceInfo;
		private ControlInterface _selectedControlInterface;
		private string _selectedAddress;
		private bool _deviceWasLoaded;

		private System.ComponentModel.IContainer components;
		private ComboBox DeviceComboBox;
		private ComboBox InterfaceComboBox;
		private ComboBox CommPortComboBox;
		private Button AddButton;
		/// <summary>
		/// The name differs from the inherited Form.CancelButton property, so this field does not
		/// hide it.
		/// </summary>
		private Button CancelDialogButton;
		private Label DeviceLabel;
		private Label InterfaceLabel;
		private Label AddressLabel;
		private Button BrowseButton;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor. 
		/// </summary>
		/// <param name="system"></param>
		public DeviceForm(SystemEntity system)
			: this(system, null, CONTROL_INTERFACE.CTRL_UNKNOWN, 0, true)
		{
		}

		/// <summary>
		/// Constructor. 
		/// </summary>
		/// <param name="system"></param>
		/// <param name="currentDevice"></param>
		/// <param name="controlInterface"></param>
		/// <param name="deviceAddress"></param>
		/// <param name="enableInterfaceAndAddress"></param>
		public DeviceForm(SystemEntity system, DeviceInfo currentDevice, CONTROL_INTERFACE controlInterface, int deviceAddress, bool enableInterfaceAndAddress)
		{
			_system = system;
			_currentDevice = currentDevice;
			_controlInterface = controlInterface;
			_deviceAddress = deviceAddress.ToString("X");
			_enableInterfaceAndAddress = enableInterfaceAndAddress;
			InitializeComponent();
			InitializeInterfaceList();
			if (currentDevice != null)
				DeviceComboBox.Text = currentDevice.Name;
			CommPortComboBox.Text = _deviceAddress;
			InterfaceComboBox.Enabled = CommPortComboBox.Enabled = enableInterfaceAndAddress;
		}

		private void InitializeInterfaceList()
		{
			InterfaceComboBox.Items.Clear();
			foreach (CONTROL_INTERFACE item in Enum.GetValues(typeof(CONTROL_INTERFACE)))
				InterfaceComboBox.Items.Add(item);
			InterfaceComboBox.SelectedItem = _controlInterface;
		}

		#endregion
		#region Properties

		/// <summary>
		/// Get the selected device
		/// </summary>
		public DeviceInfo SelectedDeviceInfo
		{
			get { return _selectedDeviceInfo; }
			// The setter is private, so code using the dialog can read the selection but only the
			// form itself can change it; the same holds for the other three properties.
			private set { _selectedDeviceInfo = value; }
		}
		/// <summary>
		/// Get the selected control interface
		/// </summary>
		public ControlInterface SelectedControlInterface
		{
			get { return _selectedControlInterface; }
			private set { _selectedControlInterface = value; }
		}

		/// <summary>
		/// Get the selected address
		/// </summary>
		public String SelectedAddress
		{
			get { return _selectedAddress; }
			private set { _selectedAddress = value; }
		}

		/// <summary>
		/// Did the device load properly
		/// </summary>
		public bool DeviceWasLoaded
		{
			get { return _deviceWasLoaded; }
			private set { _deviceWasLoaded = value; }
		}

		#endregion

		#region Methods

		private void AddButton_Click(Object sender, EventArgs e)
		{
			// The device is named by its definition file, which the system loads when adding it.
			SelectedDeviceInfo = new DeviceInfo { Name = DeviceComboBox.Text };
			SelectedControlInterface = new ControlInterface { Interface = InterfaceComboBox.SelectedItem is CONTROL_INTERFACE ? (CONTROL_INTERFACE)InterfaceComboBox.SelectedItem : _controlInterface };
			SelectedAddress = CommPortComboBox.Text;
			DeviceWasLoaded = System.IO.File.Exists(DeviceComboBox.Text);
			DialogResult = DialogResult.OK;
		}
		private void CancelButton_Click(Object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}
		private void BrowseButton_Click(Object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Device Files (*.xml)|*.xml|All Files|*.*" })
				if (dialog.ShowDialog() == DialogResult.OK)
					DeviceComboBox.Text = dialog.FileName;
		}

		/// <summary>
		/// TextChanged fires on every change to the combo box text, whether typed or picked from
		/// the list, so this handler and the one below run on each edit, not only on a finished
		/// selection.
		/// </summary>
		private void DeviceComboBox_TextChanged(Object sender, EventArgs e)
		{
			AddButton.Enabled = DeviceComboBox.Text.Length > 0 && CommPortComboBox.Text.Length > 0;
		}

		private void CommPortComboBox_TextChanged(object sender, EventArgs e)
		{
			DeviceComboBox_TextChanged(sender, e);
		}

		private void AddressNumericUpDown_ValueChanged(Object sender, EventArgs e)
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			DeviceLabel = new Label { Text = "Device:", Bounds = new System.Drawing.Rectangle(12, 15, 70, 20) };
			InterfaceLabel = new Label { Text = "Interface:", Bounds = new System.Drawing.Rectangle(12, 45, 70, 20) };
			AddressLabel = new Label { Text = "Address:", Bounds = new System.Drawing.Rectangle(12, 75, 70, 20) };
			DeviceComboBox = new ComboBox { Bounds = new System.Drawing.Rectangle(85, 12, 230, 21) };
			BrowseButton = new Button { Text = "...", Bounds = new System.Drawing.Rectangle(320, 11, 30, 23) };
			InterfaceComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Bounds = new System.Drawing.Rectangle(85, 42, 265, 21) };
			CommPortComboBox = new ComboBox { Bounds = new System.Drawing.Rectangle(85, 72, 265, 21) };
			AddButton = new Button { Text = "&Add", Enabled = false, Bounds = new System.Drawing.Rectangle(194, 110, 75, 23) };
			CancelDialogButton = new Button { Text = "Cancel", Bounds = new System.Drawing.Rectangle(275, 110, 75, 23) };
			DeviceComboBox.TextChanged += DeviceComboBox_TextChanged;
			CommPortComboBox.TextChanged += CommPortComboBox_TextChanged;
			BrowseButton.Click += BrowseButton_Click;
			AddButton.Click += AddButton_Click;
			CancelDialogButton.Click += CancelButton_Click;
			Controls.AddRange(new Control[] { DeviceLabel, InterfaceLabel, AddressLabel, DeviceComboBox, BrowseButton, InterfaceComboBox, CommPortComboBox, AddButton, CancelDialogButton });
			AcceptButton = AddButton;
			CancelButton = CancelDialogButton;
			ClientSize = new System.Drawing.Size(362, 145);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Device";
		}

		#endregion
	}
}
