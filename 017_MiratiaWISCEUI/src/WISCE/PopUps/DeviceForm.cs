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
		}

		private void InitializeInterfaceList()
		{

		}

		#endregion
		#region Properties

		/// <summary>
		/// Get the selected device
		/// </summary>
		public DeviceInfo SelectedDeviceInfo
		{
			get { return null; }
			// The setter is private, so code using the dialog can read the selection but only the
			// form itself can change it; the same holds for the other three properties.
			private set { }
		}

		/// <summary>
		/// Get the selected control interface
		/// </summary>
		public ControlInterface SelectedControlInterface
		{
			get { return null; }
			private set { }
		}

		/// <summary>
		/// Get the selected address
		/// </summary>
		public String SelectedAddress
		{
			get { return null; }
			private set { }
		}

		/// <summary>
		/// Did the device load properly
		/// </summary>
		public bool DeviceWasLoaded
		{
			get { return true; }
			private set { }
		}

		#endregion

		#region Methods

		private void AddButton_Click(Object sender, EventArgs e)
		{
		}

		private void CancelButton_Click(Object sender, EventArgs e)
		{
		}

		/// <summary>
		/// TextChanged fires on every change to the combo box text, whether typed or picked from
		/// the list, so this handler and the one below run on each edit, not only on a finished
		/// selection.
		/// </summary>
		private void DeviceComboBox_TextChanged(Object sender, EventArgs e)
		{
		}

		private void CommPortComboBox_TextChanged(object sender, EventArgs e)
		{
		}

		private void AddressNumericUpDown_ValueChanged(Object sender, EventArgs e)
		{
		}

		protected override void Dispose(bool disposing)
		{
		}

		private void InitializeComponent()
		{
		}

		#endregion
	}
}
