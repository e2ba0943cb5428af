/*
 * Declares a UICommandBase subclass overriding the parameterless Execute method.
 */
using Miratia.WISCE.UI.Views.Commands;

namespace Miratia.WISCE.UI.WISCE.Commands
{
    /// <summary>
    /// Builds a new Systems pane on each run: a tree filling the pane, with one SystemNodeView per
    /// application system, docked into the owning WISCEView.
    /// </summary>
    public class ShowSystemsViewCommand : UICommandBase
    {
        protected override void Execute()
        {
            Views.WISCEView view = Owner as Views.WISCEView;
            // With no WISCEView owner or no application entity, it returns before building
            // anything.
            if (view == null || Entities.AppEntity.Default == null)
                return;
            // ShowNodeToolTips makes each node's ToolTipText show on hover.
            System.Windows.Forms.TreeView tree = new System.Windows.Forms.TreeView { Dock = System.Windows.Forms.DockStyle.Fill, ShowNodeToolTips = true };
            foreach (Entities.SystemEntity system in Entities.AppEntity.Default.Systems)
                tree.Nodes.Add(new Views.SystemNodeView(system));
            Views.CustomControls.PaneView pane = new Views.CustomControls.PaneView();
            pane.Text = "Systems";
            pane.Controls.Add(tree);
            view.ShowDockedForm(pane);
        }
    }
}
