/*
 * Opens the system dialog (the one Add system shows) on the current system, and disposes it when
 * it closes. The SystemUpdated notification is sent to listeners only when the user accepts with OK; cancelling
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
            using (SystemForm form = new SystemForm(this.CurrentSystem))
            {
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.Notify("SystemUpdated");
                }
            }
        }
        #endregion Functions
    }
}
