/*
 * Volume page that holds a single track bar. Its UpdateState override is empty, so the
 * VssFilterState it receives is left unchanged. LoadState falls back to the base no-op.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Miratia.Wisce.UI.Desktop
{
    [LicenseProvider(typeof(BADCPGJKAACBDIILLBLJELPPBOAGKJDOODIL.JOCMPCGFDFNBLDDGEJCMANEGLMDIJIMEHGIO))]
    public class VssVolumeCalibration : VssCalibrationBase
    {
        static VssVolumeCalibration()
        {
            OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC.HLEDDABBIKOJJOEPGNGPJKJBCBLAHOHOOOJK.JEHODLCGDKCHELOOICFFNMFKAKMEBCBBKJLO();
            // This guard uses the tag "Du". A mismatch stops the type initializer in the loop
            // below before license validation runs.
            if (OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC.HLEDDABBIKOJJOEPGNGPJKJBCBLAHOHOOOJK.MPKHFLFKMMNINMNAGKFOAKGFOBHEEHNNCBJK(Convert.ToBase64String(typeof(VssVolumeCalibration).Assembly.GetName().GetPublicKeyToken()), "Du") != "ekciEjYye5k2wtyB27ex+5KO2xkoCGTq2aygb26df/M=")
            {
                while (true)
                {
                    OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC.HLEDDABBIKOJJOEPGNGPJKJBCBLAHOHOOOJK.ce4DmfsmSrOT856tDgfrkMb();
                }
            }
            LicenseManager.Validate(typeof(VssVolumeCalibration));
        }
        public VssVolumeCalibration()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The body is empty, so the track bar's value is never written into the state.
        /// </summary>
        public override void UpdateState(VssFilterState state)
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
        /// This field is null after construction, because InitializeComponent is empty.
        /// </summary>
        private TrackBar trackBarVolume;
    }
}
