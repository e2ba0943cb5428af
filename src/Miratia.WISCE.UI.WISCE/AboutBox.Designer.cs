namespace Miratia.WISCE.UI.WISCE
{
    partial class AboutBox
    {
        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.TextBox txtRevision;
        private System.Windows.Forms.TextBox txtBuildDT;
        private System.Windows.Forms.TextBox txtVersion;
        private System.Windows.Forms.TextBox txtProductName;
        private System.Windows.Forms.TextBox txtHostMachine;
        private System.Windows.Forms.TextBox txtHostUser;
        private System.Windows.Forms.PictureBox pictureBox1;

        #endregion
    }
}
