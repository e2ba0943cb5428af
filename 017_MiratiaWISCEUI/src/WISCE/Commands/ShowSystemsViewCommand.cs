/*
 * Declares a UICommandBase subclass overriding the parameterless Execute method.
 */
using Miratia.WISCE.UI.Views.Commands;

namespace Miratia.WISCE.UI.WISCE.Commands
{
    public class ShowSystemsViewCommand : UICommandBase
    {
        protected override void Execute()
        {
        }
    }
}
