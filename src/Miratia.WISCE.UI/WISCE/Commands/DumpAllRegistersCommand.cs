/*
 * Runs as a plain, non-asynchronous command. It hands the whole job to the hardware's
 * DumpAllRegisters and does nothing with a result or progress.
 */
using Miratia.WISCE.UI.Views;
using Miratia.WISCE.UI.Views.Commands;

namespace Miratia.WISCE.UI.WISCE.Commands
{
    /// <summary>
    /// Command to dump all registers
    /// </summary>
    public class DumpAllRegistersCommand : UICommandBase
    {
        #region Functions

        /// <summary>
        /// Executes the command.
        /// </summary>
        protected override void Execute()
        {
            this.Hardware.DumpAllRegisters();
        }
        #endregion Functions
    }
}
