/*
 * Base of the panes the main window docks (PaneView): a DockPanelSuite dock content.
 */
using WeifenLuo.WinFormsUI.Docking;

namespace Miratia.WISCE.UI.Views.CustomControls
{
    public class DockableView : DockContent
    {
    }
}
