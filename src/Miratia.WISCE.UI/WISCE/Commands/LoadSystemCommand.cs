/*
 * Loads a saved system chosen through an open-file dialog, after first asking the user whether to
 * continue. Invoke stops if ConfirmContinue declines or the dialog is cancelled. Otherwise
 * LoadSystem stores the file name and starts the base asynchronous run, whose Execute loads the
 * chosen system file and makes the loaded system the command's CurrentSystem.
 */
using System.Linq;
using Miratia.WISCE.UI.Views;
using Miratia.WISCE.UI.Views.Commands;
using Miratia.WISCE.Entities;
using Miratia.WISCE.Plugins;

namespace Miratia.WISCE.UI.WISCE.Commands
{
    /// <summary>
    /// Command to load a system.
    /// </summary>
    public class LoadSystemCommand : UIAsyncCommand
    {
        #region Variables
        /// <summary>
        /// The name of the file to be loaded.
        /// </summary>
        private string fileName;
        #endregion Variables

        #region Functions
        /// <summary>
        /// Executes the command.
        /// </summary>
        public override void Invoke()
        {
            if (!this.ConfirmContinue()) return;

            if (this.Dialog("OFD", "WISCE Systems (*.wise)|*.wise|All Files|*.*") == System.Windows.Forms.DialogResult.OK)
            {
                this.LoadSystem(this.Dialog()["FileName"]);
            }
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        protected override void Execute()
        {
            this.CurrentSystem = AppEntity.Default.LoadSystem(this.fileName);
        }

        /// <summary>
        /// Loads the system from the specified file.
        /// </summary>
        private SystemEntity LoadSystem(string fileName)
        {
            this.fileName = fileName;
            base.Invoke();
            return this.CurrentSystem;
        }
        #endregion
    }
}
