namespace Miratia.WISCE.UI.Views.Registers
{
    partial class RegisterMapFindForm
    {
        private void InitializeComponent()
        {
            this.tbSearchText = new System.Windows.Forms.TextBox();
            this.grpDirection = new System.Windows.Forms.GroupBox();
            this.rbSearchUp = new System.Windows.Forms.RadioButton();
            this.rbSearchDown = new System.Windows.Forms.RadioButton();
            this.btnFind = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.grpDirection.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbSearchText
            // 
            this.tbSearchText.Location = new System.Drawing.Point(12, 12);
            this.tbSearchText.Size = new System.Drawing.Size(260, 20);
            // 
            // grpDirection
            // 
            this.grpDirection.Controls.Add(this.rbSearchUp);
            this.grpDirection.Controls.Add(this.rbSearchDown);
            this.grpDirection.Location = new System.Drawing.Point(12, 40);
            this.grpDirection.Size = new System.Drawing.Size(130, 45);
            this.grpDirection.Text = "Direction";
            // 
            // rbSearchUp
            // 
            this.rbSearchUp.AutoSize = true;
            this.rbSearchUp.Location = new System.Drawing.Point(8, 18);
            this.rbSearchUp.Text = "Up";
            // 
            // rbSearchDown
            // 
            this.rbSearchDown.AutoSize = true;
            this.rbSearchDown.Checked = true;
            this.rbSearchDown.Location = new System.Drawing.Point(60, 18);
            this.rbSearchDown.Text = "Down";
            // 
            // btnFind
            // 
            this.btnFind.Location = new System.Drawing.Point(197, 40);
            this.btnFind.Text = "Find";
            this.btnFind.Click += new System.EventHandler(this.OnFindButtonClicked);
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(197, 66);
            this.btnClear.Text = "Clear";
            this.btnClear.Click += new System.EventHandler(this.OnClearButtonClicked);
            // 
            // RegisterMapFindForm
            // 
            this.AcceptButton = this.btnFind;
            this.ClientSize = new System.Drawing.Size(284, 97);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.tbSearchText, this.grpDirection, this.btnFind, this.btnClear });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Find";
            this.grpDirection.ResumeLayout(false);
            this.grpDirection.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
