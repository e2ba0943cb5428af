/*
 * Opens a new GotoForm docked inside the owning WISCEView, and returns without showing anything
 * when the command's owner is not a WISCEView.
 */
using Miratia.WISCE.UI.Views.Commands;
using Miratia.WISCE.UI.Views;
using System.Windows.Forms;

namespace Miratia.WISCE.UI.WISCE.Commands
{
    public class ShowGotoFormCommand : UICommandBase
    {
        protected override void Execute()
        {
            WISCEView wiscev = Owner as WISCEView;
            if (wiscev == null) return;

            GotoForm gotof = new GotoForm();

            wiscev.ShowDockedForm<GotoForm>(gotof);
        }
    }
}
