/*
 * Loads a saved system chosen through an open-file dialog, after first asking the user whether to
 * continue. Invoke stops if ConfirmContinue declines or the dialog is cancelled. Otherwise
 * LoadSystem stores the file name, starts the base asynchronous run and returns CurrentSystem,
 * which Invoke then assigns back to CurrentSystem. Execute resolves a filter command factory, asks
 * it for the file command that matches an active-signal filter, and shows that command's dialog.
 */
using System.Linq;
using Miratia.WISCE.UI.Views;
using Miratia.WISCE.UI.Views.Commands;
using Miratia.WISCE.UI.WISCE.Dialogs;
using Miratia.WISCE.Persistence;
using Miratia.WISCE.Entities;
using Miratia.WISCE.ServiceContracts;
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
                this.CurrentSystem = this.LoadSystem(this.Dialog()["FileName"]);
            }
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        protected override void Execute()
        {
            IFilterCommandFactory filterCommandFactory = Factory.MakeResolve<IFilterCommandFactory>();

            // Create an empty active signal filter so we can get the correct filecommand
            Filters.FilterBase filter = new Filters.ActiveSignalFilter();
            // The new, empty ActiveSignalFilter serves only to choose which file command the
            // factory returns for that filter type.
            Commands.IFileCommand fileCommand = filterCommandFactory.UICreateFileCommand(filter);

            // Tell the command to load it.
            fileCommand.ShowDialog();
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
