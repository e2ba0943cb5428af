/*
 * Adds a device to the hardware of the current system: a device dialog picks the interface,
 * address and device, the address is parsed as hexadecimal, and the hardware adds the device
 * there, with a warning on failure or a DevicesUpdate notification on success.
 */
namespace Miratia.WISCE.UI.WISCE.Commands
{
    using System.Windows.Forms;
    using MVVM.Bindings;
    using Miratia.WISCE.Entities;
    using Miratia.WISCE.UI.WISCE.PopUps;
    using Miratia.WISCE.UI.Views;

using System.Runtime.CompilerServices;

    /// <summary>
    /// Command for adding a new device file.
    /// </summary>
    public class AddDeviceCommand : UICommandBase
    {
        /// <summary>
        /// Instantiates the AddDeviceCommand.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
public AddDeviceCommand()
            
        {
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
protected override void Execute()
        {
            // Without both a system and hardware there is nowhere to add a device, so nothing
            // happens.
            if (CurrentSystem == null || Hardware == null)
                return;
            using (DeviceForm form = new DeviceForm(CurrentSystem))
            {
                int address;
                // Cancelling, or an address that isn't plain hex digits, ends without adding; "1A"
                // gives 26, while "0x1A" fails to parse.
                if (form.ShowDialog() != DialogResult.OK || !int.TryParse(form.SelectedAddress, System.Globalization.NumberStyles.HexNumber, null, out address))
                    return;
                if (Hardware.AddDeviceAt(form.SelectedControlInterface.Interface, address, form.SelectedDeviceInfo.Name) == null)
                    MessageBox.Show("Failed to add the device " + form.SelectedDeviceInfo.Name, "Add Device", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                    Notify("DevicesUpdate");
            }
        }
    }
}
