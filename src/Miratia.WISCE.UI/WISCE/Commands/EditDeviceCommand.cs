/*
 * Opens the device configuration dialog for the current system's selected device, with its
 * definition, interface and address. On OK the device moves to the interface and address chosen.
 */
using System.Windows.Forms;
using Miratia.WISCE.Common;
using Miratia.WISCE.UI.Views;
using Miratia.WISCE.UI.Views.Commands;
using Miratia.WISCE.UI.WISCE.PopUps;

namespace Miratia.WISCE.UI.WISCE.Commands
{
    /// <summary>
    /// Command to edit the selected device
    /// </summary>
    public class EditDeviceCommand : UICommandBase
    {
        #region Functions

        /// <summary>
        /// Executes the command.
        /// </summary>
        protected override void Execute()
        {
            Entities.DeviceEntity device = (Entities.DeviceEntity)this.CurrentSystem.SelectedDevice;
            using (DeviceForm form = new DeviceForm(this.CurrentSystem, device.DeviceInfo, device.ControlInterface, device.DeviceAddress, true))
            {
                if (form.ShowDialog() != DialogResult.OK)
                    return;
                if (device.MoveTo(form.SelectedControlInterface.Interface, form.SelectedAddress) != WM_RESULT.WMR_SUCCESS)
                    MessageBox.Show("Failed to move the device " + device.Name + " to " + form.SelectedAddress, "Edit Device", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                    Notify("DevicesUpdate");
            }
        }
        #endregion Functions
    }
}
