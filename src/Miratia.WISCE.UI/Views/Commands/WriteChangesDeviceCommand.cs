/*
 * Declares a UICommandBase subclass that overrides the parameterless Execute method the base class
 * defines.
 */
using Miratia.WISCE.UI.Views.Commands;
using Miratia.WISCE.Core;
using Miratia.WISCE.Plugins;
using System.Windows.Forms;
namespace Miratia.WISCE.UI.Views.Commands
{
	public class WriteChangesDeviceCommand : UICommandBase
    {
		protected override void Execute()
        {
            Miratia.WISCE.Entities.AppEntity.Default.CurrentDevice.DataRegion.WriteChanges();
        }
    }
}
