/*
 * Shows the go-to form docked inside the owning WISCEView: one form, made on the first run and
 * shown again on later runs (a new one once it was closed). Returns without showing anything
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
        private RegisterMapGotoForm _form;

        protected override void Execute()
        {
            WISCEView wiscev = Owner as WISCEView;
            if (wiscev == null) return;

            if (_form == null || _form.IsDisposed)
                _form = new RegisterMapGotoForm(AppEntity.Default);

            wiscev.ShowDockedForm<RegisterMapGotoForm>(_form);
        }
    }
}
