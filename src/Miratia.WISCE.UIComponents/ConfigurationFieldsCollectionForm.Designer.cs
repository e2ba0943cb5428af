namespace Miratia.WISCE.UIComponents
{
	partial class ConfigurationFieldsCollectionForm
	{
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.DeviceLB = new System.Windows.Forms.ListBox();
			this.AddDeviceBtn = new System.Windows.Forms.Button();
			this.DeleteDeviceBtn = new System.Windows.Forms.Button();
			this.RefreshBtn = new System.Windows.Forms.Button();
			this.DevicePanel = new System.Windows.Forms.Panel();
			this.ConfigPanel = new System.Windows.Forms.Panel();
			this.NoDevicePanel = new System.Windows.Forms.Panel();
			this.SaveBtn = new System.Windows.Forms.Button();
			this.ChangeConfigBtn = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.DeviceIDField = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.PlugIndexTB = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.ReloadConfigBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// groupBox1: device list and its buttons
			this.groupBox1.Text = "Devices";
			this.groupBox1.SetBounds(8, 8, 200, 240);
			this.DeviceLB.SetBounds(8, 20, 184, 150);
			this.DeviceLB.SelectedIndexChanged += new System.EventHandler(this.OnSelectDevice);
			this.label2.Text = "Device ID (hex)";
			this.label2.SetBounds(8, 176, 90, 20);
			this.DeviceIDField.SetBounds(100, 174, 92, 20);
			this.DeviceIDField.TextChanged += (sender, e) => this.HandleEnableState(this.SaveBtn.Enabled);
			this.AddDeviceBtn.Text = "Add";
			this.AddDeviceBtn.SetBounds(8, 204, 56, 24);
			this.AddDeviceBtn.Click += new System.EventHandler(this.OnAddDevice);
			this.DeleteDeviceBtn.Text = "Delete";
			this.DeleteDeviceBtn.SetBounds(72, 204, 56, 24);
			this.DeleteDeviceBtn.Click += new System.EventHandler(this.OnDeleteDevice);
			this.RefreshBtn.Text = "Refresh";
			this.RefreshBtn.SetBounds(136, 204, 56, 24);
			this.RefreshBtn.Click += new System.EventHandler(this.OnRefreshDevices);
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] { this.DeviceLB, this.label2, this.DeviceIDField, this.AddDeviceBtn, this.DeleteDeviceBtn, this.RefreshBtn });
			// ConfigPanel: the plug-in ID of the selected device
			this.ConfigPanel.SetBounds(216, 8, 220, 240);
			this.label3.Text = "Plug-in ID";
			this.label3.SetBounds(0, 12, 70, 20);
			this.PlugIndexTB.SetBounds(72, 10, 140, 20);
			this.PlugIndexTB.TextChanged += new System.EventHandler(this.OnPlugInChange);
			this.ChangeConfigBtn.Text = "Change";
			this.ChangeConfigBtn.SetBounds(72, 40, 64, 24);
			this.ConfigPanel.Controls.AddRange(new System.Windows.Forms.Control[] { this.label3, this.PlugIndexTB, this.ChangeConfigBtn, this.panel1 });
			// NoDevicePanel, DevicePanel: hint and buttons
			this.label4.Text = "Add a device to configure it.";
			this.label4.SetBounds(0, 0, 200, 20);
			this.NoDevicePanel.Controls.Add(this.label4);
			this.NoDevicePanel.SetBounds(8, 256, 200, 24);
			this.SaveBtn.Text = "Save";
			this.SaveBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.SaveBtn.SetBounds(0, 0, 64, 24);
			this.SaveBtn.Click += new System.EventHandler(this.OnSaveDevices);
			this.ReloadConfigBtn.Text = "Reload";
			this.ReloadConfigBtn.SetBounds(72, 0, 64, 24);
			this.ReloadConfigBtn.Click += new System.EventHandler(this.OnRefreshDevices);
			this.panel2.Controls.AddRange(new System.Windows.Forms.Control[] { this.SaveBtn, this.ReloadConfigBtn });
			this.panel2.SetBounds(0, 0, 140, 24);
			this.DevicePanel.Controls.Add(this.panel2);
			this.DevicePanel.SetBounds(216, 256, 220, 24);
			// ConfigurationFieldsCollectionForm
			this.ClientSize = new System.Drawing.Size(444, 288);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.groupBox1, this.ConfigPanel, this.NoDevicePanel, this.DevicePanel });
			this.Text = "Configuration Fields";
			this.ResumeLayout(false);
		}
	}
}
