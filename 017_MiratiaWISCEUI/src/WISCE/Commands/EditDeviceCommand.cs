/*
 * Opens the device configuration dialog for the current system's selected device, passing the
 * hardware along. The dialog's result is ignored, so unlike the system editor this command sends
 * no notification afterwards.
 */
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
            new DeviceForm(this.CurrentSystem, device.DeviceInfo, device.ControlInterface, device.DeviceAddress, true).ShowDialog();
        }
        #endregion Functions
    }
}
