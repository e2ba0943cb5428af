namespace Miratia.WISCE.UI.Views.Registers
{
    partial class RegisterMapGotoForm
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.lblAddress = new System.Windows.Forms.Label();
            this.tbAddress = new System.Windows.Forms.TextBox();
            this.btnGoto = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblAddress
            // 
            this.lblAddress.AutoSize = true;
            this.lblAddress.Location = new System.Drawing.Point(12, 15);
            this.lblAddress.Text = "Address:";
            // 
            // tbAddress
            // 
            this.tbAddress.Location = new System.Drawing.Point(70, 12);
            this.tbAddress.Size = new System.Drawing.Size(170, 20);
            // 
            // btnGoto
            // 
            this.btnGoto.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnGoto.Location = new System.Drawing.Point(84, 44);
            this.btnGoto.Text = "Go to";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(165, 44);
            this.btnCancel.Text = "Cancel";
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // RegisterMapGotoForm
            // 
            this.AcceptButton = this.btnGoto;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(252, 79);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblAddress, this.tbAddress, this.btnGoto, this.btnCancel });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Go To";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
