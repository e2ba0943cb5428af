namespace Miratia.WISCE.UI.WISCE.Commands
{
    using System.Windows.Forms;
    using MVVM.Bindings;
    using Miratia.WISCE.Entities;
    using Miratia.WISCE.UI.WISCE.PopUps;
    using Miratia.WISCE.UI.Views;

using System.Runtime.CompilerServices;

    /// <summary>
    /// Command for adding a new device file.
    /// </summary>
    public class AddDeviceCommand : UICommandBase
    {
        /// <summary>
        /// Instantiates the AddDeviceCommand.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
public AddDeviceCommand()
            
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
