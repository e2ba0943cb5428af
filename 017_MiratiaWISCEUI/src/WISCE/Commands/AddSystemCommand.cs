namespace Miratia.WISCE.UI.WISCE.Commands
{
    using System.Windows.Forms;
    using MVVM.Bindings;
    using MVVM.Documents;
    using Miratia.WISCE.Entities;
    using Miratia.WISCE.UI.Desktop;
    using Miratia.WISCE.UI.WISCE.PopUps;
    using Miratia.WISCE.UI.Views;

using System.Runtime.CompilerServices;

    /// <summary>
    /// Command for adding a new system.
    /// </summary>
    public class AddSystemCommand : UICommandBase
    {
        /// <summary>
        /// Instantiates the AddSystemCommand.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
public AddSystemCommand()
            
        {
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
protected override void Execute()
        {
        }
    }
}
