/*
 * Gain page that holds a label and a track bar. It overrides both state hooks and a value-changed
 * handler, all with empty bodies, so loading or updating a VssFilterState leaves it as it was.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
namespace Miratia.Wisce.UI.Desktop
{
    [LicenseProvider(typeof(BADCPGJKAACBDIILLBLJELPPBOAGKJDOODIL.JOCMPCGFDFNBLDDGEJCMANEGLMDIJIMEHGIO))]
    public class VssInputFilterCalibration : VssCalibrationBase
    {
        static VssInputFilterCalibration()
        {
            OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC.HLEDDABBIKOJJOEPGNGPJKJBCBLAHOHOOOJK.JEHODLCGDKCHELOOICFFNMFKAKMEBCBBKJLO();
            // This check uses the tag "pq" and its own expected string. A mismatch hangs the type
            // initializer in the loop below.
            if (OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC.HLEDDABBIKOJJOEPGNGPJKJBCBLAHOHOOOJK.MPKHFLFKMMNINMNAGKFOAKGFOBHEEHNNCBJK(Convert.ToBase64String(typeof(VssInputFilterCalibration).Assembly.GetName().GetPublicKeyToken()), "pq") != "2CyNyddkM8PivHsrimbnwpPscRUb28nSaK3I9ggLmJ0=")
            {
                while (true)
                {
                    OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC.HLEDDABBIKOJJOEPGNGPJKJBCBLAHOHOOOJK.ce4DmfsmSrOT856tDgfrkMb();
                }
            }
            LicenseManager.Validate(typeof(VssInputFilterCalibration));
        }
        public VssInputFilterCalibration()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The body is empty, so moving the track bar changes no state.
        /// </summary>
        private void trackBar1_ValueChanged(object sender, EventArgs e)
        {
        }

        public override void UpdateState(VssFilterState state)
        {
        }

        /// <summary>
        /// This override replaces the base hook, but it also does nothing with the state.
        /// </summary>
        public override void LoadState(VssFilterState state)
        {
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
        }

        private IContainer components;
        private Label labelGain;
        private TrackBar trackBar1;
    }
}
