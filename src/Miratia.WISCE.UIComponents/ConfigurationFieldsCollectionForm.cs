/*
 * Provides a dialog for editing a list of device IDs, each paired by position with a plug-in ID
 * string. AddConfigurations splits incoming ConfigurationFields into two parallel arrays,
 * DeviceIDs and PlugInIDs, which the handlers read and resize together so that index i in one
 * matches index i in the other. The add and delete handlers rebuild both arrays, and then
 * LoadListBox redraws the list as eight-digit hex text. RetrieveDeviceIDFromString turns a
 * selected entry back into a number. GetConfigurationFields rebuilds ConfigurationFields objects
 * from the arrays when the caller reads the result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Miratia.WISCE.Plugins ;

namespace Miratia.WISCE.UIComponents
{
	public partial class ConfigurationFieldsCollectionForm : System.Windows.Forms.Form
	{
		#region Converters
		/// <summary>
		/// Created once and shared by every instance of the form.
		/// </summary>
		private static TypeConverter hexConverter = new HexIDConverter();
		private static FieldCollectionEditor fieldEditor = new FieldCollectionEditor();
		#endregion

		#region Form support functions

		/// <summary>
		/// Must run before any member that reads DeviceIDs or PlugInIDs, because those arrays are
		/// only created here. It ends by clearing the text boxes and reloading the list.
		/// </summary>
		public void AddConfigurations(Miratia.WISCE.Plugins.ConfigurationFields[] configurations)
		{
			DeviceIDs  = new uint[configurations.Length] ;
			PlugInIDs  = new string[configurations.Length] ;
			for(int	i = 0; i< configurations.Length; i++)
			{
				DeviceIDs[i] = configurations[i].DeviceID ;
				PlugInIDs[i] = configurations[i].PlugInID ;
			}
			OnRefreshDevices(null,new EventArgs()) ;
		}
		/// <summary>
		/// Pairs DeviceIDs[i] with PlugInIDs[i] into newly constructed objects placed in a new
		/// array.
		/// </summary>
		public Miratia.WISCE.Plugins.ConfigurationFields[] GetConfigurationFields()
		{
			Miratia.WISCE.Plugins.ConfigurationFields[] configurations = new Miratia.WISCE.Plugins.ConfigurationFields[DeviceIDs.Length] ;
			for(int	i = 0; i< configurations.Length; i++)
			{
				configurations[i] = new Miratia.WISCE.Plugins.ConfigurationFields(DeviceIDs[i],PlugInIDs[i]);
			}
			return configurations ;
		}

		/// <summary>
		/// Save is enabled only after a change, and Refresh only when nothing has changed. Every
		/// non-Panel control in ConfigPanel is enabled only when a device is selected and
		/// PlugIndexTB has text.
		/// </summary>
		private void HandleEnableState(bool changed = false)
		{
			bool	deviceSelected = DeviceLB.SelectedItem != null;
			AddDeviceBtn.Enabled  = !string.IsNullOrWhiteSpace(DeviceIDField.Text) ;

			DeleteDeviceBtn.Enabled=	deviceSelected		; 
			SaveBtn.Enabled		   =	changed				;
			RefreshBtn.Enabled	   =	changed	==	false	;

			foreach(Control item in	ConfigPanel.Controls) 
			{ 
				if(!(item is Panel)) item.Enabled =	deviceSelected && PlugIndexTB.Text.Length >	0  ; 
			}

		}

		#endregion

		private void OnAddDevice(object sender,EventArgs e)
		{
			// The entry is read as hex, so "1A" gives 26; non-hex text or a value above FFFFFFFF
			// is reported and nothing is added.
			uint	newDeviceID;
			if(!System.UInt32.TryParse(DeviceIDField.Text,System.Globalization.NumberStyles.HexNumber,System.Globalization.CultureInfo.CurrentCulture,out newDeviceID))
			{
				MessageBox.Show("Device ID must be a hexadecimal value up to FFFFFFFF - not added","DEIS") ;
				return ;
			}
			uint	placeHolder	= 	0 ;
			// Counts the entries equal to the new ID; any count above zero means the ID is a
			// duplicate.
			for(int	i = 0; i< DeviceIDs.Length;i++)
			{
				placeHolder	+=	DeviceIDs[i] == newDeviceID ? 1u :	0u ;
			}
			// checks that the device doesn't already exist
			if(placeHolder	== 0)
			{
				// Marks the list as changed, matching the button state that
				// HandleEnableState(true) sets.
				SaveBtn.Enabled		= true; 
				RefreshBtn.Enabled	= false; 
				// Both arrays grow by one and keep their order. With DeviceIDs {0x10, 0x20},
				// adding 0x30 gives {0x10, 0x20, 0x30}, and PlugInIDs gains an empty string at
				// index 2.
				uint	index		= (uint) DeviceIDs.Length  ;
				var updatedID = new uint[++index];
				var updatedPID = new string[index];	// These must be lengthened at the same time


				DeviceIDs.CopyTo(updatedID, 0);
				PlugInIDs.CopyTo(updatedPID, 0);
				updatedID[index - 1] = newDeviceID;
				updatedPID[index - 1] = "";
				DeviceIDs = updatedID;
				PlugInIDs = updatedPID;

				LoadListBox();
                updatedID   = null;
                updatedPID  = null;
            }
			else
			{
				MessageBox.Show("Device already exists in table - not added","DEIS") ;
			}
		}

		private void OnPlugInChange(object sender, EventArgs e)
		{
			HandleEnableState(true);
		}

		private void OnDeleteDevice(object sender,EventArgs e)
		{
			uint	deviceID	= RetrieveDeviceIDFromString(DeviceLB.SelectedItem) ;
			for(int	i = 0;i<DeviceIDs.Length;i++)
			{
				if(DeviceIDs[i]	== deviceID)
				{
					// The last entry is copied over the match and both arrays are then cut by one,
					// so order is not kept. Deleting 0x10 from {0x10, 0x20, 0x30} leaves {0x30,
					// 0x20}.
					DeviceIDs[i]		= DeviceIDs[DeviceIDs.Length - 1];
					PlugInIDs[i]		= PlugInIDs[PlugInIDs.Length - 1];
					uint	index		= (uint) (DeviceIDs.Length - 1);
					var updatedID = new uint[index];
					var updatedPID = new string[index];


					Array.Copy(DeviceIDs, 0, updatedID, 0,index);
					Array.Copy(PlugInIDs, 0, updatedPID, 0, index);
					DeviceIDs = updatedID;
					PlugInIDs = updatedPID;

					break ;
				}
			}
			LoadListBox();
		}
		/// <summary>
		/// Clears the text boxes, returns the buttons to their unchanged state and redraws the list
		/// from the current arrays without altering them.
		/// </summary>
		private	void OnRefreshDevices(object sender,EventArgs e)
		{
			ClearControls();
			HandleEnableState();
			LoadListBox();
		}

		/// <summary>
		/// Only resets the buttons to the unchanged state; the arrays are left as they are.
		/// </summary>
		private void OnSaveDevices(object sender,EventArgs e)
		{
			HandleEnableState();
		}

		private void OnSelectDevice(object sender,EventArgs e)
		{
			uint	currentDeviceID		= RetrieveDeviceIDFromString(DeviceLB.SelectedItem) ;
			// If no entry matches, PlugInIndex keeps its previous value and that entry's plug-in
			// ID is shown.
			for(int i = 0; i< DeviceIDs.Length;i++)
			{
				if(currentDeviceID	== DeviceIDs[i])
				{
					PlugInIndex			= i;
					break;
				}
			}
			PlugIndexTB.Text			= PlugInIDs[PlugInIndex] ;
			ChangeConfigBtn.Enabled		= true  ;
		}

		#region Windows	Form designer	code

		/// Cleans	up any resources being	used.
		/// <param name="disposing">true if	managed	resources should be disposed; otherwise, false.</param>

		protected override void	Dispose(bool disposing)
		{
			// components is disposed only on an explicit Dispose call, not when reached from a
			// finalizer.
			if(disposing  &&	(components	!=	null))
			{
				components.Dispose() ;
			}
			base.Dispose(disposing) ;
		}


		#endregion
		#region "Variable declaration"
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ListBox DeviceLB;
		private System.Windows.Forms.Button AddDeviceBtn;
		private System.Windows.Forms.Button DeleteDeviceBtn;
		private System.Windows.Forms.Button RefreshBtn;
		private System.Windows.Forms.Panel DevicePanel;
		private System.Windows.Forms.Panel ConfigPanel;
		private System.Windows.Forms.Panel NoDevicePanel;
		private System.Windows.Forms.Button SaveBtn;
		private System.Windows.Forms.Button ChangeConfigBtn;

		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox DeviceIDField;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox PlugIndexTB;

		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button ReloadConfigBtn;
		#endregion

		#region	GUIDs
		// A list	of device IDs
		private uint[] DeviceIDs;
		// An	equivalent list of plug	in IDs
		private string[] PlugInIDs;
		#endregion

		#region	Misc
		// Given a plugin	index, which value in the	string array does it map	to
		private int PlugInIndex =	0;
		#endregion

		public ConfigurationFieldsCollectionForm() : base()
		{
			InitializeComponent();
		}
		/// <summary>
		/// IDs equal to 0 are left out of the list, and the others show as eight hex digits, so 26
		/// becomes 0000001A.
		/// </summary>
		private void LoadListBox()
		{
			DeviceLB.Items.Clear() ;

			for(int	i = 0; i< DeviceIDs.Length; i++)
			{
				if(DeviceIDs[i] > 0)
				{
					DeviceLB.Items.Add((String.Format("{0:X8}",DeviceIDs[i]))) ;
				}
			}
			// Selects the first item and copies its text into DeviceIDField.
			if(DeviceLB.Items.Count > 0)
			{
				DeviceLB.SelectedIndex  = 0 ;
				DeviceIDField.Text	    = DeviceLB.Items[0].ToString();
			}
		}
		/// <summary>
		/// Reads the list text back as hex, so 0000001A gives 26; a null selection gives 0.
		/// </summary>
		private uint RetrieveDeviceIDFromString(object fromObject)
		{
			if(fromObject != null)
			{
				return uint.Parse(fromObject.ToString(),System.Globalization.NumberStyles.HexNumber);
			}
			else
			{
				return 0 ;
			}
		}
		private void ClearControls()
		{
			DeviceIDField.Clear() ;
			PlugIndexTB.Clear() ;
		}
	}
}
