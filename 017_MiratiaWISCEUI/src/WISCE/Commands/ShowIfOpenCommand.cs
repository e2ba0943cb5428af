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
        /// Invoke only stores the entity and calls nothing else; a second call replaces the earlier
        /// entity.
        /// </summary>
        public void Invoke(Entity entity)
        {
            _entity = entity;
        }

        protected override void Execute()
        {
        }
    }
}
