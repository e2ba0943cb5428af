/*
 * Offers every device except the base device as a comparison target and reports the user's choice
 * and the refresh option. The constructor fills the combo box and a parallel candidate list in the
 * same order. SelectedDevice relies on that order to turn the combo's selected index back into a
 * DeviceEntity.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Miratia.WISCE.Entities;

namespace Miratia.WISCE.UI.Views.PopUps
{
    /// <summary>
    /// Form which allows the user to select which device they will compare 
    /// the base device with. 
    /// </summary>
    public partial class CompareDevicesSelectionForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Button btnOk;
        private Button btnCancel;
        private ComboBox cmbDevices;
        private Label lblHeading;
        private Label lblBaseDevice;
        private Label lblCompareDevice;
        private CheckBox chkRefreshDevices;

        /// <summary>
        /// Kept index-aligned with cmbDevices.Items; each entry is added in the same step as its
        /// combo text.
        /// </summary>
        private readonly List<DeviceEntity> _compareCandidates = new List<DeviceEntity>();

        public CompareDevicesSelectionForm(DeviceEntity deviceSelected, DeviceEntity[] devices)
        {
            InitializeComponent();

            lblBaseDevice.Text += " " + deviceSelected.DeviceAddress.ToString("X") + " " + deviceSelected.Name;
            cmbDevices.Items.Clear();

            // Devices are matched on DeviceId, not by reference. For example, with A, B and C
            // where B is selected, the combo shows A then C, and index 1 maps to C.
            for (int i = 0; i < devices.Length; i++)
            {
                if (devices[i].DeviceId != deviceSelected.DeviceId)
                {
                    _compareCandidates.Add(devices[i]);
                    cmbDevices.Items.Add(
                        devices[i].DeviceAddress.ToString("X") + " " + devices[i].Name);
                }
            }
            // The first candidate is preselected when there is one. With no other devices, the
            // index stays at -1.
            if (cmbDevices.Items.Count > 0)
                cmbDevices.SelectedIndex = 0;
        }

        /// <summary>
        /// The selected device to compare to.
        /// </summary>
        public DeviceEntity SelectedDevice
        {
            get
            {
                int index = cmbDevices.SelectedIndex;
                // Returns null when nothing is selected or there are no candidates, so callers
                // must check for null before comparing.
                return index >= 0 && index < _compareCandidates.Count ? _compareCandidates[index] : null;
            }
        }

        /// <summary>
        /// Flag to indicate whether the devices should be refreshed before being compared.
        /// </summary>
        public bool ResfreshDevicesBeforeCompare => chkRefreshDevices.Checked;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
