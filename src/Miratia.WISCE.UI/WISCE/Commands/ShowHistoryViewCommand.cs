/*
 * Declares a UICommandBase subclass that overrides Execute, the parameterless hook of the command
 * base class.
 */
using System.Windows.Forms;
using Miratia.WISCE.UI.Views.Commands;
using Miratia.WISCE.UI.Views;
using Miratia.WISCE.Plugins;

namespace Miratia.WISCE.UI.WISCE.Commands
{
    public class ShowHistoryViewCommand : UICommandBase
    {
        protected override void Execute()
        {
            Entities.AppEntity.Default.ShowPane(Entities.AppEntity.Default.History);
        }
    }
}
