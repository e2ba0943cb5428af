namespace Miratia.WISCE.UI.WISCE.Commands
{
    using Miratia.WISCE.Entities;
    using Miratia.WISCE.UI.Views;

using System.Runtime.CompilerServices;

    /// <summary>
    /// This command is used to close the current system (and switch it offline) in the application.
    /// </summary>
    public class CloseSystemCommand : UICommandBase
    {
        /// <summary>
        /// Instantiates the command.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
public CloseSystemCommand()
            
        {
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
protected override void Execute()
        {
            if (Connected)
                Hardware.Close();
            Entities.AppEntity.Default.RemoveCurrentSystem();
        }
    }
}
