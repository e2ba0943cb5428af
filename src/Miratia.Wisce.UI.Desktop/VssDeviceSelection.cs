/*
 * Page with a combo box for picking the device to configure. It plugs into VssCalibrationBase's
 * hooks, but its UpdateState override is empty.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Miratia.Wisce.UI.Desktop
{
    [LicenseProvider(typeof(BADCPGJKAACBDIILLBLJELPPBOAGKJDOODIL.JOCMPCGFDFNBLDDGEJCMANEGLMDIJIMEHGIO))]
    public class VssDeviceSelection : VssCalibrationBase
    {
        static VssDeviceSelection()
        {
            OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC.HLEDDABBIKOJJOEPGNGPJKJBCBLAHOHOOOJK.JEHODLCGDKCHELOOICFFNMFKAKMEBCBBKJLO();
            // This is the same guard as in the base class, with its own tag and expected string.
            // Creating an instance runs this initializer and also VssCalibrationBase's, so both
            // checks must pass.
            if (OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC.HLEDDABBIKOJJOEPGNGPJKJBCBLAHOHOOOJK.MPKHFLFKMMNINMNAGKFOAKGFOBHEEHNNCBJK(Convert.ToBase64String(typeof(VssDeviceSelection).Assembly.GetName().GetPublicKeyToken()), "cp") != "Kxet53n5SLWjUq9kk2/omwS8E+/+SD0RjlR7V28MAU0=")
            {
                while (true)
                {
                    OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC.HLEDDABBIKOJJOEPGNGPJKJBCBLAHOHOOOJK.ce4DmfsmSrOT856tDgfrkMb();
                }
            }
            LicenseManager.Validate(typeof(VssDeviceSelection));
        }
        // implements the drop-down box in which the user selects which VSS 
        // device to configure.
        public VssDeviceSelection()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The body is empty, so the state is returned unchanged. LoadState is not overridden, so
        /// it falls back to the base no-op.
        /// </summary>
        public override void UpdateState(VssFilterState state)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // This only forwards to the base class, so the UserControl disposal path still runs.
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
        }

        private IContainer components;
        private ComboBox comboBoxDevice;
    }
}
