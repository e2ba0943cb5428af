namespace Miratia.WISCE.UI.Views.PopUps
{
    partial class NewSystemForm
    {
        private void InitializeComponent()
        {
            this.lblNewSystem = new System.Windows.Forms.Label();
            this.lblOpenSystem = new System.Windows.Forms.Label();
            this.lblCreateTemplate = new System.Windows.Forms.Label();
            this.lblTemplate = new System.Windows.Forms.Label();
            this.rbDefaultTemplate = new System.Windows.Forms.RadioButton();
            this.rbSmartTemplate = new System.Windows.Forms.RadioButton();
            this.rbTrilogiTemplate = new System.Windows.Forms.RadioButton();
            this.rbOtherTemplate = new System.Windows.Forms.RadioButton();
            this.tbDescription = new System.Windows.Forms.TextBox();
            this.btnCreate = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblNewSystem
            // 
            this.lblNewSystem.AutoSize = true;
            this.lblNewSystem.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblNewSystem.ForeColor = System.Drawing.Color.Blue;
            this.lblNewSystem.Location = new System.Drawing.Point(12, 12);
            this.lblNewSystem.Text = "New system";
            this.lblNewSystem.Click += new System.EventHandler(this.OnNewSystemClicked);
            // 
            // lblOpenSystem
            // 
            this.lblOpenSystem.AutoSize = true;
            this.lblOpenSystem.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblOpenSystem.ForeColor = System.Drawing.Color.Blue;
            this.lblOpenSystem.Location = new System.Drawing.Point(12, 36);
            this.lblOpenSystem.Text = "Open system...";
            this.lblOpenSystem.Click += new System.EventHandler(this.OnOpenSystemClicked);
            // 
            // lblCreateTemplate
            // 
            this.lblCreateTemplate.AutoSize = true;
            this.lblCreateTemplate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblCreateTemplate.ForeColor = System.Drawing.Color.Blue;
            this.lblCreateTemplate.Location = new System.Drawing.Point(12, 60);
            this.lblCreateTemplate.Text = "Create template from system...";
            this.lblCreateTemplate.Click += new System.EventHandler(this.OnCreateNewTemplateClicked);
            // 
            // lblTemplate
            // 
            this.lblTemplate.AutoSize = true;
            this.lblTemplate.Location = new System.Drawing.Point(12, 92);
            this.lblTemplate.Text = "New system from template:";
            // 
            // rbDefaultTemplate
            // 
            this.rbDefaultTemplate.AutoSize = true;
            this.rbDefaultTemplate.Checked = true;
            this.rbDefaultTemplate.Location = new System.Drawing.Point(24, 112);
            this.rbDefaultTemplate.Text = "Default";
            // 
            // rbSmartTemplate
            // 
            this.rbSmartTemplate.AutoSize = true;
            this.rbSmartTemplate.Location = new System.Drawing.Point(24, 135);
            this.rbSmartTemplate.Text = "Smart";
            // 
            // rbTrilogiTemplate
            // 
            this.rbTrilogiTemplate.AutoSize = true;
            this.rbTrilogiTemplate.Location = new System.Drawing.Point(24, 158);
            this.rbTrilogiTemplate.Text = "Trilogi";
            // 
            // rbOtherTemplate
            // 
            this.rbOtherTemplate.AutoSize = true;
            this.rbOtherTemplate.Location = new System.Drawing.Point(24, 181);
            this.rbOtherTemplate.Text = "Other";
            // 
            // tbDescription
            // 
            this.tbDescription.Location = new System.Drawing.Point(120, 112);
            this.tbDescription.Multiline = true;
            this.tbDescription.ReadOnly = true;
            this.tbDescription.Size = new System.Drawing.Size(220, 88);
            // 
            // btnCreate
            // 
            this.btnCreate.Location = new System.Drawing.Point(184, 212);
            this.btnCreate.Text = "Create";
            this.btnCreate.Click += new System.EventHandler(this.OnNewSystemTemplateClicked);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(265, 212);
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.OnCloseClicked);
            // 
            // NewSystemForm
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(352, 247);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblNewSystem, this.lblOpenSystem, this.lblCreateTemplate, this.lblTemplate, this.rbDefaultTemplate, this.rbSmartTemplate, this.rbTrilogiTemplate, this.rbOtherTemplate, this.tbDescription, this.btnCreate, this.btnClose });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New System";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
