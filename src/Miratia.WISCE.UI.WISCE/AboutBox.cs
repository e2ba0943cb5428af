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
            Close();
        }

        private static Bitmap GetLogo()
        {
            return images[new Random().Next(images.Count)];
        }

        private void LoadLogo()
        {
            if (images.Count == 0)
                images.AddRange(new[] { Properties.Resources.About1, Properties.Resources.About2, Properties.Resources.About3, Properties.Resources.About4, Properties.Resources.About5 });
        }

        private void ShowLogo()
        {
            pictureBox1.Image = GetLogo();
        }

        #endregion

        #region Assembly Attribute Accessors

        private static T GetAttribute<T>() where T : Attribute
        {
            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(T), false);
            return attributes.Length == 0 ? null : (T)attributes[0];
        }

        public static string AssemblyTitle
        {
            get
            {
                AssemblyTitleAttribute title = GetAttribute<AssemblyTitleAttribute>();
                return title != null && title.Title != "" ? title.Title : System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().Location);
            }
        }

        public static string AssemblyProduct
        {
            get { AssemblyProductAttribute product = GetAttribute<AssemblyProductAttribute>(); return product == null ? "" : product.Product; }
        }

        /// <summary>
        /// When the program file was built.
        /// </summary>
        public static string AssemblyBuildInfo
        {
            get { return System.IO.File.GetLastWriteTime(Assembly.GetExecutingAssembly().Location).ToString(); }
        }

        public static string AssemblyCompany
        {
            get { AssemblyCompanyAttribute company = GetAttribute<AssemblyCompanyAttribute>(); return company == null ? "" : company.Company; }
        }

        public static string AssemblyCopyright
        {
            get { AssemblyCopyrightAttribute copyright = GetAttribute<AssemblyCopyrightAttribute>(); return copyright == null ? "" : copyright.Copyright; }
        }

        #endregion

        protected override void Dispose( bool disposing )
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// This function is required for designer support. Do NOT edit with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pictureBox1 = new PictureBox { Location = new Point(12, 12), Size = new Size(120, 120), SizeMode = PictureBoxSizeMode.Zoom };
            this.txtProductName = new TextBox();
            this.txtVersion = new TextBox();
            this.txtBuildDT = new TextBox();
            this.txtRevision = new TextBox();
            this.txtHostMachine = new TextBox();
            this.txtHostUser = new TextBox();
            int y = 12;
            foreach (TextBox box in new[] { txtProductName, txtVersion, txtBuildDT, txtRevision, txtHostMachine, txtHostUser })
            {
                box.ReadOnly = true;
                box.BorderStyle = BorderStyle.None;
                box.Location = new Point(144, y);
                box.Width = 300;
                y += 24;
                this.Controls.Add(box);
            }
            this.btnClose = new Button { Text = "OK", Location = new Point(369, 160), DialogResult = DialogResult.OK };
            this.btnClose.Click += new EventHandler(this.ok_Click);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnClose);
            this.AcceptButton = this.btnClose;
            this.ClientSize = new Size(456, 195);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += (s, e) => { LoadLogo(); ShowLogo(); };
        }
        #endregion
    }
}
