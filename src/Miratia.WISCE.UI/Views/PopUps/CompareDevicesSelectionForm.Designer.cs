namespace Miratia.WISCE.UI.Views.PopUps
{
    partial class CompareDevicesSelectionForm
    {
        private void InitializeComponent()
        {
            this.lblHeading = new System.Windows.Forms.Label();
            this.lblBaseDevice = new System.Windows.Forms.Label();
            this.lblCompareDevice = new System.Windows.Forms.Label();
            this.cmbDevices = new System.Windows.Forms.ComboBox();
            this.chkRefreshDevices = new System.Windows.Forms.CheckBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblHeading
            // 
            this.lblHeading.AutoSize = true;
            this.lblHeading.Location = new System.Drawing.Point(12, 9);
            this.lblHeading.Text = "Select the device to compare with.";
            // 
            // lblBaseDevice
            // 
            this.lblBaseDevice.AutoSize = true;
            this.lblBaseDevice.Location = new System.Drawing.Point(12, 32);
            this.lblBaseDevice.Text = "Base device:";
            // 
            // lblCompareDevice
            // 
            this.lblCompareDevice.AutoSize = true;
            this.lblCompareDevice.Location = new System.Drawing.Point(12, 58);
            this.lblCompareDevice.Text = "Compare with:";
            // 
            // cmbDevices
            // 
            this.cmbDevices.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDevices.Location = new System.Drawing.Point(100, 55);
            this.cmbDevices.Size = new System.Drawing.Size(220, 21);
            // 
            // chkRefreshDevices
            // 
            this.chkRefreshDevices.AutoSize = true;
            this.chkRefreshDevices.Location = new System.Drawing.Point(15, 86);
            this.chkRefreshDevices.Text = "Refresh devices before comparing";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(164, 116);
            this.btnOk.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(245, 116);
            this.btnCancel.Text = "Cancel";
            // 
            // CompareDevicesSelectionForm
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(334, 151);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblHeading, this.lblBaseDevice, this.lblCompareDevice, this.cmbDevices, this.chkRefreshDevices, this.btnOk, this.btnCancel });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Compare Devices";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
