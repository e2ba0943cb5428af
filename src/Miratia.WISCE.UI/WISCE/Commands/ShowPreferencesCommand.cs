/*
 * Declares a UICommandBase subclass overriding the parameterless Execute method.
 */
using Miratia.WISCE.UI.Views.Commands;
using Miratia.WISCE.UI.Views;
using Miratia.WISCE.UI.Views.PopUps;
namespace Miratia.WISCE.UI.WISCE.Commands
{
	/// <summary>
	/// Opens the user preferences form modally on the application's Preferences; the using block
	/// disposes of the form once ShowDialog returns, whether it was accepted or cancelled.
	/// </summary>
	public class ShowPreferencesCommand : UICommandBase
    {
		protected override void Execute()
        {
            using (UserPreferencesForm form = new UserPreferencesForm(Entities.AppEntity.Default.Preferences))
                form.ShowDialog();
        }
    }
}
