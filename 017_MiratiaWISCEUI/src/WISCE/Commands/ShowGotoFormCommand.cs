/*
 * Opens a new GotoForm docked inside the owning WISCEView, and returns without showing anything
 * when the command's owner is not a WISCEView.
 */
using Miratia.WISCE.UI.Views.Commands;
using Miratia.WISCE.UI.Views;
using System.Windows.Forms;
using Miratia.WISCE.UI.Views.Registers;
using Miratia.WISCE.Entities;

namespace Miratia.WISCE.UI.WISCE.Commands
{
    public class ShowGotoFormCommand : UICommandBase
    {
        protected override void Execute()
        {
            WISCEView wiscev = Owner as WISCEView;
            if (wiscev == null) return;

            RegisterMapGotoForm gotof = new RegisterMapGotoForm(AppEntity.Default);

            wiscev.ShowDockedForm<RegisterMapGotoForm>(gotof);
        }
    }
}
