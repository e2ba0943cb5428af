/*
 * Opens the same configuration dialog used for devices, but for the whole current system. The
 * SystemUpdated notification is sent to listeners only when the user accepts with OK; cancelling
 * changes nothing here.
 */
using Miratia.WISCE.UI.Views;
using Miratia.WISCE.UI.Views.Commands;
using Miratia.WISCE.UI.WISCE.PopUps;

namespace Miratia.WISCE.UI.WISCE.Commands
{
    /// <summary>
    /// Command to edit the current system
    /// </summary>
    public class EditSystemCommand : UICommandBase
    {
        #region Functions
        /// <summary>
        /// Executes the command.
        /// </summary>
        protected override void Execute()
        {
            if (this.CurrentSystem == null)
                return;
            if (new SystemForm(this.CurrentSystem).ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.Notify("SystemUpdated");
            }
        }
        #endregion Functions
    }
}
