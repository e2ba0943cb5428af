/*
 * Provides a static DragDrop event handler that can be attached to Windows Forms controls; its
 * body takes no action when a drop occurs.
 */
using System.Windows.Forms;

namespace Miratia.WISCE.UI.Views
{
    public class DefaultHandler
    {
        public static void DragDrop(object sender, DragEventArgs e)
        {
        }
    }
}
