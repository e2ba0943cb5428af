/*
 * Declares a UICommandBase subclass overriding the parameterless Execute method.
 */
using Miratia.WISCE.UI.Views.Commands;
using Miratia.WISCE.UI.Views;
namespace Miratia.WISCE.UI.WISCE.Commands
{
	public class ShowPreferencesCommand : UICommandBase
    {
		protected override void Execute()
        {
		}
    }
}
