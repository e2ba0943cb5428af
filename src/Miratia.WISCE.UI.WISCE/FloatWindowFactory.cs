/*
 * Implements the docking library's floating-window factory interface, but both creation overloads
 * return null for any panel, pane or bounds passed, so no floating window is ever built here.
 */
namespace Miratia.WISCE.UI.WISCE
{
    using System.Drawing;
    using WeifenLuo.WinFormsUI.Docking;
    using System.Runtime.CompilerServices;

    public class FloatWindowFactory : DockPanelExtender.IFloatWindowFactory
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FloatWindow CreateFloatWindow(DockPanel dockPanel, DockPane pane)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FloatWindow CreateFloatWindow(DockPanel dockPanel, DockPane pane, Rectangle bounds)
        {
            // The bounds rectangle is ignored as well, so this overload matches the two-argument
            // one exactly.
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FloatWindowFactory()
        {
        }
    }
}
