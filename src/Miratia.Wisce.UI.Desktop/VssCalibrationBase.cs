/*
 * Base UserControl for the VSS calibration pages, which gives them two virtual hooks, UpdateState
 * and LoadState, that take a VssFilterState. Both hooks have empty bodies, so a page that does not
 * override one leaves the state untouched. A type initializer guards the class before any instance
 * is built.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
namespace Miratia.Wisce.UI.Desktop
{
    [LicenseProvider(typeof(BADCPGJKAACBDIILLBLJELPPBOAGKJDOODIL.JOCMPCGFDFNBLDDGEJCMANEGLMDIJIMEHGIO))]
    public class VssCalibrationBase : UserControl
    {
        static VssCalibrationBase()
        {
            OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC.HLEDDABBIKOJJOEPGNGPJKJBCBLAHOHOOOJK.JEHODLCGDKCHELOOICFFNMFKAKMEBCBBKJLO();
            // The Base64 text of the assembly's public key token is passed with a short tag to a
            // helper, and the result is compared with a fixed string. On a mismatch the loop below
            // never exits, so the type initializer never completes.
            if (OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC.HLEDDABBIKOJJOEPGNGPJKJBCBLAHOHOOOJK.MPKHFLFKMMNINMNAGKFOAKGFOBHEEHNNCBJK(Convert.ToBase64String(typeof(VssCalibrationBase).Assembly.GetName().GetPublicKeyToken()), "eo") != "Hrz9pqL8/Bw8YqQfucvRV0ws1W1O6DojDLXhEaRAFek=")
            {
                while (true)
                {
                    OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC.HLEDDABBIKOJJOEPGNGPJKJBCBLAHOHOOOJK.ce4DmfsmSrOT856tDgfrkMb();
                }
            }
            // This line is reached only when the comparison matches. LicenseManager.Validate
            // throws when the attribute's provider grants no license, and that failure leaves the
            // type unusable.
            LicenseManager.Validate(typeof(VssCalibrationBase));
        }
        // once again, this class is implemented only to provide
        // a common base to the user controls. it has no real functionality.
        public VssCalibrationBase()
        {
        }

        public virtual void UpdateState(VssFilterState state)
        {

        }

        public virtual void LoadState(VssFilterState state)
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
        /// <summary>
        /// These are protected so derived pages can reach them.
        /// </summary>
        protected TextBox textBox1;
        protected Panel panel1;
    }
}
