/*
 * Base of the program's main window: the owner that commands such as ShowGotoFormCommand show
 * their tool forms in. The main window overrides ShowDockedForm to dock the form in its panes.
 */
using System.Windows.Forms;

namespace Miratia.WISCE.UI.Views
{
    public class WISCEView : Form
    {
        public virtual void ShowDockedForm<T>(T form) where T : Form
        {
            form.Owner = this;
            form.Show();
        }
    }
}
