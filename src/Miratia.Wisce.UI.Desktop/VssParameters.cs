/*
 * Parameters page that groups many track bars, two combo boxes and a check box across three tab
 * pages. Each slider has its own value-changed handler, and OnSettingChanged acts as a shared
 * handler. Every handler and the UpdateState override have empty bodies, so UI changes do not
 * reach the VssFilterState passed in. LoadState is not overridden and falls back to the empty base
 * hook.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Miratia.Wisce.UI.Desktop
{
    [LicenseProvider(typeof(BADCPGJKAACBDIILLBLJELPPBOAGKJDOODIL.JOCMPCGFDFNBLDDGEJCMANEGLMDIJIMEHGIO))]
    public class VssParameters : VssCalibrationBase
    {
        static VssParameters()
        {
            OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC.HLEDDABBIKOJJOEPGNGPJKJBCBLAHOHOOOJK.JEHODLCGDKCHELOOICFFNMFKAKMEBCBBKJLO();
            // This guard uses the tag "dr". As in the other pages, a failed comparison means the
            // loop below never ends and the type can't be initialised.
            if (OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC.HLEDDABBIKOJJOEPGNGPJKJBCBLAHOHOOOJK.MPKHFLFKMMNINMNAGKFOAKGFOBHEEHNNCBJK(Convert.ToBase64String(typeof(VssParameters).Assembly.GetName().GetPublicKeyToken()), "dr") != "02Zgyl31vWBuDD/PZH0YHIMc7NjjcUfZuqJz/hX3KxQ=")
            {
                while (true)
                {
                    OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC.HLEDDABBIKOJJOEPGNGPJKJBCBLAHOHOOOJK.ce4DmfsmSrOT856tDgfrkMb();
                }
            }
            LicenseManager.Validate(typeof(VssParameters));
        }
        public VssParameters()
        {
            InitializeComponent();
        }

        /// <summary>
        /// These per-slider handlers have empty bodies, so changing a slider has no effect on
        /// state.
        /// </summary>
        private void trackBarCrossoverFrequency_ValueChanged(object sender, EventArgs e)
        {
        }

        private void trackBarDiffCommonMode_ValueChanged(object sender, EventArgs e)
        {

        }

        private void trackBarSpkSeparation_ValueChanged(object sender, EventArgs e)
        {


        }

        private void trackBarListenerDist_ValueChanged(object sender, EventArgs e)
        {

        }

        private void trackBar6_ValueChanged(object sender, EventArgs e)
        {

        }

        private void trackBar7_ValueChanged(object sender, EventArgs e)
        {

        }

        private void trackBar5_ValueChanged(object sender, EventArgs e)
        {

        }

        private void trackBar8_ValueChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// This shared handler for settings has an empty body.
        /// </summary>
        private void OnSettingChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The body is empty, so calling GetState-style code through this hook leaves the state
        /// unchanged.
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

        /// <summary>
        /// InitializeComponent has an empty body here, so these control fields hold null after
        /// construction.
        /// </summary>
        private IContainer components;
        private ComboBox comboBox1;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private TrackBar trackBarSpkSeparation;
        private TrackBar trackBarStages;
        private TrackBar trackBarNormGain;
        private TrackBar trackBarListenerDist;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private Label label9;
        /// <summary>
        /// Two combo boxes sit beside the sliders; this one and comboBox1 are the only list-style
        /// inputs on the page.
        /// </summary>
        private ComboBox comboBoxPolarity;
        private TrackBar trackBarCrossoverFrequency;
        private TrackBar trackBarFilterGain;
        private Label label10;
        private Label label11;
        private Label label12;
        private Label label13;
        private Label label14;
        private Label label15;
        private Label label16;
        private Label label17;
        private TrackBar trackBarHFCutoffCoeff;
        private TrackBar trackBarHFCutoffGain;
        private Label label18;
        private CheckBox checkBoxSpecWhiten;
    }
}
