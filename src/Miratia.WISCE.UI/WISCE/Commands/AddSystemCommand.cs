namespace Miratia.WISCE.UI.WISCE.Commands
{
    using System.Windows.Forms;
    using MVVM.Bindings;
    using Miratia.WISCE.Entities;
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
        /// The template the new system starts from.
        /// </summary>
        public string Template { get; set; }

        /// <summary>
        /// Executes the command.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
protected override void Execute()
        {
            CurrentSystem = AppEntity.Default.CreateStandaloneSystem(Template ?? Views.PopUps.Configuration.Default);
            using (SystemForm form = new SystemForm(CurrentSystem))
                form.ShowDialog();
        }
    }
}
