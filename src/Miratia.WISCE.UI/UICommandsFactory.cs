/*
 * Hands out the registered commands of the start dialog (NewSystemForm): a new system from a
 * template, opening a saved system, and saving the current system as a template.
 */
using Miratia.WISCE.UI.WISCE.Commands;

namespace Miratia.WISCE.UI
{
    public static class UICommandsFactory
    {
        public static UICommandBase NewSystem(string template)
        {
            AddSystemCommand command = UICommands.Default.Get<AddSystemCommand>();
            command.Template = template;
            return command;
        }

        public static UICommandBase OpenSystem()
        {
            return UICommands.Default.Get<LoadSystemCommand>();
        }

        public static UICommandBase CreateTemplateFromSystem()
        {
            return UICommands.Default.Get<SaveSystemAsCommand>();
        }
    }
}
