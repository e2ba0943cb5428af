/*
 * Provides a dockable view that keeps a reference to one device entity, fixed at construction and
 * exposed read-only through Entity. The constructors that take an entity also subscribe the view's
 * own Shown and FormClosing handlers.
 */
namespace Miratia.WISCE.UI.Views.CustomControls
{
    using System;
    using System.Windows.Forms;
    using Miratia.WISCE.Entities;

    public class PaneView : DockableView
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used, since only the other constructors
        /// assign it.
        /// </summary>
        private Entity entity;

        public PaneView()
        {
        }

        public PaneView(Entity entity)
        {
            this.entity = entity;
            this.Shown += new EventHandler(this.PaneView_Shown);
            this.FormClosing += new FormClosingEventHandler(this.PaneView_FormClosing);
        }

        public PaneView(Entity entity, bool isGlobal)
        {
            this.entity = entity;
            this.Shown += new EventHandler(this.PaneView_Shown);
            this.FormClosing += new FormClosingEventHandler(this.PaneView_FormClosing);
        }

        public Entity Entity => this.entity;

        private void PaneView_Shown(object sender, EventArgs e)
        {
        }

        private void PaneView_FormClosing(object sender, EventArgs e)
        {
        }
    }
}
