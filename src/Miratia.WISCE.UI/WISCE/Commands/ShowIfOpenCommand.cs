/*
 * A UICommandBase command that keeps an Entity, passed through Invoke, in a private field.
 */
using Miratia.WISCE.UI.Views.Commands;
using Miratia.WISCE.UI.Views;
using System.Windows.Forms;
using Miratia.WISCE.DTOs;
using Miratia.WISCE.Entities;

namespace Miratia.WISCE.UI.WISCE.Commands
{
    public class ShowIfOpenCommand : UICommandBase
    {
        private Miratia.WISCE.Entities.Entity _entity;
        /// <summary>
        /// Stores the entity and runs the command for it; a second call replaces the earlier
        /// entity.
        /// </summary>
        public void Invoke(Entity entity)
        {
            _entity = entity;
            Invoke();
        }

        /// <summary>
        /// Brings the entity's view forward when it is already open.
        /// </summary>
        protected override void Execute()
        {
            if (_entity != null && AppEntity.Default != null)
                AppEntity.Default.ShowIfOpen(_entity);
        }
    }
}
