/*
 * Page that keeps one VssFilterState for its whole life. Initialise stores that state and calls
 * LoadState on it. GetState calls UpdateState on the same object and then returns it. The class
 * overrides neither hook, so both calls resolve to the empty base methods unless a subclass
 * overrides them.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Miratia.Wisce.UI.Desktop
{
    [LicenseProvider(typeof(BADCPGJKAACBDIILLBLJELPPBOAGKJDOODIL.JOCMPCGFDFNBLDDGEJCMANEGLMDIJIMEHGIO))]
    public class VssThreeDSpaceControl : VssCalibrationBase
    {

        static VssThreeDSpaceControl()
        {
            OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC.HLEDDABBIKOJJOEPGNGPJKJBCBLAHOHOOOJK.JEHODLCGDKCHELOOICFFNMFKAKMEBCBBKJLO();
            // This guard uses the tag "pt". On a mismatch the loop below runs forever, so the type
            // never finishes initialising.
            if (OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC.HLEDDABBIKOJJOEPGNGPJKJBCBLAHOHOOOJK.MPKHFLFKMMNINMNAGKFOAKGFOBHEEHNNCBJK(Convert.ToBase64String(typeof(VssThreeDSpaceControl).Assembly.GetName().GetPublicKeyToken()), "pt") != "/sV9IYy5IcUqzX++7UIquF9PcqXKrHNutSiGieX5trI=")
            {
                while (true)
                {
                    OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC.HLEDDABBIKOJJOEPGNGPJKJBCBLAHOHOOOJK.ce4DmfsmSrOT856tDgfrkMb();
                }
            }
            LicenseManager.Validate(typeof(VssThreeDSpaceControl));
        }
        public VssThreeDSpaceControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This holds the object handed to Initialise. It stays null until Initialise has been
        /// called.
        /// </summary>
        private VssFilterState state;

        /// <summary>
        /// Starts the page from the given state.
        /// </summary>
        public void Initialise(VssFilterState state)
        {
            // The state is stored before LoadState runs, so an override of LoadState could already
            // read this field.
            this.state = state;
            LoadState(state);
        }

        /// <summary>
        /// The state with this page's settings applied.
        /// </summary>
        public VssFilterState GetState()
        {
            // UpdateState changes the stored object in place, and GetState returns that same
            // reference, not a copy. If Initialise was never called, UpdateState receives null and
            // null is returned.
            UpdateState(state);
            return state;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
        }

        private IContainer components;
    }
}
