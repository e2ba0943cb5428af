namespace Miratia.WISCE.UI.WISCE
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Diagnostics;
    using System.Reflection;

    public partial class AboutBox : Form
    {
        private static readonly List<Bitmap> images = new List<Bitmap>();

        #region Construction & Destruction

        public AboutBox()
        {
            this.InitializeComponent();
            this.Text = "About " + AssemblyTitle;
            this.txtProductName.Text = AssemblyProduct;
            this.txtVersion.Text = Assembly.GetExecutingAssembly().GetName().Version.ToString().Replace('.', ' ');
            this.txtBuildDT.Text = AssemblyBuildInfo;
            this.txtRevision.Text =
                FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
            this.txtHostMachine.Text = AssemblyCompany;
            this.txtHostUser.Text = AssemblyCopyright;
        }

        private void ok_Click(object sender, EventArgs e)
        {
        }

        private static Bitmap GetLogo()
        {
            return null;
        }

        private void LoadLogo()
        {
        }

        private void ShowLogo()
        {
        }

        #endregion

        protected override void Dispose( bool disposing )
        {
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// This function is required for designer support. Do NOT edit with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }
        #endregion
    }
}
