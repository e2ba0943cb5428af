namespace Miratia.WISCE.UI.Views.PopUps
{
    partial class MessageBoxCheck
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblMessage = new System.Windows.Forms.Label();
            this.chkIgnore = new System.Windows.Forms.CheckBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.tmrResize = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblMessage.Location = new System.Drawing.Point(12, 12);
            this.lblMessage.Size = new System.Drawing.Size(311, 45);
            // 
            // chkIgnore
            // 
            this.chkIgnore.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.chkIgnore.AutoSize = true;
            this.chkIgnore.Location = new System.Drawing.Point(12, 70);
            this.chkIgnore.Text = "Check to suppress";
            this.chkIgnore.CheckedChanged += new System.EventHandler(this.OnIgnoreCheckedChanged);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(248, 66);
            this.btnOk.Text = "OK";
            // 
            // tmrResize
            // 
            this.tmrResize.Tick += new System.EventHandler(this.OnTimerTick);
            // 
            // MessageBoxCheck
            // 
            this.AcceptButton = this.btnOk;
            this.ClientSize = new System.Drawing.Size(335, 101);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblMessage, this.chkIgnore, this.btnOk });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
