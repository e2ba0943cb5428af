/*
 * The display half of the locking panel: filling the system list, showing the lock state of the
 * controller's regions and the violation details of the memory type chosen as the mode, and
 * clearing them.
 */
using System.Linq;
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.Core;

namespace Miratia.WISCE.UI.Views.Panels
{
    public partial class LockingControl
    {
        private void InitialiseDisplay()
        {
            UpdateDisplay(DSPLocking.SLAVES_TYPE);
            ClearViolationDetails();
            UpdateControls(false);
        }

        /// <summary>
        /// Shows whether every region is locked and the violation details, reading the device
        /// when asked to.
        /// </summary>
        private void UpdateControls(bool readFromDevice)
        {
            _updating = true;
            try
            {
                bool hasLocking = Locking != null && Locking.Region != null;
                bool locked = hasLocking && Locking.NumberOfLocks > 0 &&
                    Enumerable.Range(0, Locking.NumberOfLocks).All(i => Locking.GetRegionLockStatus(i, readFromDevice));
                stateLabel.Text = "State: " + (!hasLocking ? "-" : locked ? "Locked" : "Unlocked");
                lockButton.Enabled = hasLocking && !locked && systemComboBox.SelectedIndex >= 0;
                unlockButton.Enabled = hasLocking && locked;
                clearButton.Enabled = clearViolationsButton.Enabled = hasLocking;
                string bank = hasLocking ? modeComboBox.SelectedItem as string : null;
                if (bank == null)
                    return;
                textBox1.Text = FieldText(Locking.GetViolationAddressFieldName(bank));
                textBox2.Text = FieldText(Locking.GetViolationSourceFieldName(bank));
                textBox3.Text = FieldText(Locking.GetViolationWriteFieldName(bank));
            }
            finally
            {
                _updating = false;
            }
        }

        private string FieldText(string fieldName)
        {
            IDataElement element = Locking.Region.LookupElement(fieldName);
            return element == null ? string.Empty : element.GetDisplayText(element.Read());
        }

        private void ClearViolationDetails()
        {
            textBox1.Text = textBox2.Text = textBox3.Text = string.Empty;
        }

        private void ClearViolationState()
        {
            ClearViolationDetails();
            abortCheckBox.Checked = false;
        }

        /// <summary>
        /// Re-reads the state once the system, mode or abort choice changes (not while the
        /// display itself is being updated).
        /// </summary>
        private void UpdateLockSettings()
        {
            if (!_updating)
                UpdateControls(true);
        }
    }
}
