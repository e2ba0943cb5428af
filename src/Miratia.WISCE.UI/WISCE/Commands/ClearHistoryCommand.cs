namespace Miratia.WISCE.UI.WISCE.Commands
{
    using System.Windows.Forms;

using System.Runtime.CompilerServices;

    /// <summary>
    /// Clears the history of the currently selected error in the runtime events window.
    /// </summary>
    public class ClearHistoryCommand : UICommandBase
    {
        /// <summary>
        /// Instantiates the ClearHistoryCommand.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
public ClearHistoryCommand()
            
        {
        }

        /// <summary>
        /// Executes this command.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
protected override void Execute()
        {
            Entities.AppEntity.Default.History.Clear();
        }
    }
}
