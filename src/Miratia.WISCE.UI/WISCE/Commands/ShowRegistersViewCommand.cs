/*
 * Declares a UICommandBase subclass that overrides the base class's parameterless Execute method.
 */
using System.Windows.Forms;
using Miratia.WISCE.UI.Views.Commands;
using Miratia.WISCE.UI.Views;

namespace Miratia.WISCE.UI.WISCE.Commands
{
    public class ShowRegistersViewCommand : UICommandBase
    {
        protected override void Execute()
        {
            Entities.DeviceEntity device = Entities.AppEntity.Default.CurrentDevice;
            if (device != null)
                Entities.AppEntity.Default.ShowPane(device.ActiveMap);
        }
    }
}
