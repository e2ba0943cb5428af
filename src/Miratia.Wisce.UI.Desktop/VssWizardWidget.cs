/*
 * Hosts a FilterControlBase widget with file path, sound location, playback buttons, a setting
 * control and a head picture. The constructor builds the child controls, forces the window handle
 * into existence, sets the data length to 24 and then runs the re-read handler once, in that
 * order. Licence validation runs once per type in the static constructor, before any instance
 * exists.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using Miratia.Wisce.Licensing;
using Miratia.Wisce.Exceptions;

namespace Miratia.Wisce.UI.Desktop
{
    [LicenseProvider(typeof(WisceLicenseProvider))]
    public partial class VssWizardWidget : FilterControlBase
    {
        private System.Windows.Forms.Timer timer;
        private bool paused = false;
        private enum SoundLocation { Left, Centre, Right }
        /// <summary>
        /// The sound location starts at Centre, matching the middle of the three positions.
        /// </summary>
        private SoundLocation Sound = SoundLocation.Centre;
        private enum ImageType { Play, Stop, Pause };
        private System.ComponentModel.IContainer components;
        private Panel panel;
        private TextBox textBoxFilePath;
        private Label labelFilePath;
        private Label labelSoundLocation;
        private ComboBox comboBoxSoundLocation;
        private Button buttonPlay;
        private Button buttonStop;
        private Button buttonPause;
        private SettingControl settingControl;
        private PictureBox pictureBoxHead;
        private GroupBox groupBox;

        public VssWizardWidget() : base()
        {
            InitializeComponent();
            // Creates the window handle now rather than when the control is first shown, so the
            // steps after it run against an existing handle.
            this.CreateHandle();
            this.DataLength = 24;
            // Invoked directly with null sender and arguments, after DataLength is set, so the
            // first read uses the 24 length.
            this.ReRead_Click(null, null);
        }

        private Image GetImage(ImageType type)
        {
            switch (type)
            {
                case ImageType.Play:  return Properties.Resources.Head;
                case ImageType.Stop:  return Properties.Resources.Head;
                case ImageType.Pause: return Properties.Resources.Head;
            }
            return null;
        }

        private void Play_Click(object sender, System.EventArgs e)
        {
        }

        private void VssWidget_Paint(object sender, PaintEventArgs e)
        {
        }

        private void ReRead_Click(object sender, System.EventArgs e)
        {
        }
        private void Stop_Click(object sender, System.EventArgs e)
        {
        }

        private void Pause_Click(object sender, System.EventArgs e)
        {
        }

        private void FilePath_MouseHover(object sender, System.EventArgs e)
        {
        }

        private void Browse_Click(object sender, System.EventArgs e)
        {
        }

        public string FilePath
        {
            get { return null; }
        }

        public long FileLengthMilliseconds
        {
            get { return 0; }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is only non-null when the designer created a container, so it is disposed
            // only on the managed path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region VerifyLicense
        private void VerifyLicense()
        {
            // Throws when the utility call returns true, ending whichever member called it.
            if (VerifyLicenseUtilities.VerifyLicense(VerifyLicenseUtilities.MethodStart, 100))
            {
                throw new FilterControlException("Licensing exception.");
            }
        }
        /// <summary>
        /// LicenseManager.Validate throws when no valid licence is found; inside a static
        /// constructor this surfaces as a TypeInitializationException on first use of the type,
        /// which then stays unusable.
        /// </summary>
        static VssWizardWidget()
        {
            {
                {
                    LicenseManager.Validate(typeof(VssWizardWidget));
                }
            }
        }
        #endregion VerifyLicense

    }
}
