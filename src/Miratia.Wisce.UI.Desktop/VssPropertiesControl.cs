/*
 * Properties panel that derives directly from UserControl rather than from VssCalibrationBase, so
 * it has no UpdateState or LoadState hooks. Its SettingControl sliders, check boxes and comments
 * box are public fields, which lets owning code read and set them directly. Its type initializer
 * runs the same guard and license check as the pages, then makes one more static call.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Miratia.Wisce.UI.Desktop
{
    [LicenseProvider(typeof(BADCPGJKAACBDIILLBLJELPPBOAGKJDOODIL.JOCMPCGFDFNBLDDGEJCMANEGLMDIJIMEHGIO))]
    public class VssPropertiesControl : UserControl
    {
        static VssPropertiesControl()
        {
            OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC.HLEDDABBIKOJJOEPGNGPJKJBCBLAHOHOOOJK.JEHODLCGDKCHELOOICFFNMFKAKMEBCBBKJLO();
            // This guard uses the tag "Ps". A mismatch keeps the type initializer in the loop
            // below.
            if (OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC.HLEDDABBIKOJJOEPGNGPJKJBCBLAHOHOOOJK.MPKHFLFKMMNINMNAGKFOAKGFOBHEEHNNCBJK(Convert.ToBase64String(typeof(VssPropertiesControl).Assembly.GetName().GetPublicKeyToken()), "Ps") != "OcPk+DjL69SBzDQ+R/r/QfaOsgYCJskxr0Z0AkC6yxo=")
            {
                while (true)
                {
                    OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC.HLEDDABBIKOJJOEPGNGPJKJBCBLAHOHOOOJK.ce4DmfsmSrOT856tDgfrkMb();
                }
            }
            LicenseManager.Validate(typeof(VssPropertiesControl));
            // This call is reached only after both the token comparison and
            // LicenseManager.Validate have passed.
            KKAJMLGLIHJHGCIOALNOBIIKIFPHOFDGKCLK.GAHEGJPFJGMEPNFOPHKLJEHBGJPMOGBCPHAN.SLV0fFIsptsZtjvFft17();
        }

        public VssPropertiesControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The body is empty, so toggling this check box changes nothing.
        /// </summary>
        private void checkBoxRTDemoMode_CheckedChanged(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
        }

        private static int stateFlag;
        private IContainer components;
        /// <summary>
        /// These are public so the owner can read and set them; with an empty InitializeComponent
        /// they are null after construction.
        /// </summary>
        public CheckBox checkBoxSpectrumWhitening;
        public TextBox textBoxComments;
        public SettingControl textSliderSpeakerSeparation;
        public SettingControl textSliderListenerDistance;
        public SettingControl textSliderHFCutoffFrequency;
        public SettingControl textSliderMaxDCGainFactor;
        public SettingControl textSliderWhiteningAmount;
        public SettingControl textSliderDiffCommonMode;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        public SettingControl textSliderCrossoverFrequency;
        public SettingControl textSliderVolume;
        public SettingControl textSliderBassTrebleRatio;
        public SettingControl textSliderBassDelay;
        public SettingControl textSliderHeadWidth;
        public CheckBox checkBoxEnableBassBypass;
    }
}
