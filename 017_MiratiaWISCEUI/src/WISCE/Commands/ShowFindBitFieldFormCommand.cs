/*
 * Defines the find-bit-field form command as a UI command with no fields, whose Execute override
 * has an empty body.
 */
using Miratia.WISCE.UI.Views;
using Miratia.WISCE.UI.Views.Registers;

namespace Miratia.WISCE.UI.WISCE.Commands
{
	/// <summary>
	/// ShowFindBitFieldFormCommand.
	/// </summary>
	public class ShowFindBitFieldFormCommand : UICommandBase
	{
		
		public ShowFindBitFieldFormCommand()
			: base()
		{
		}
		
		protected override void Execute()
		{
			WISCEView view = Owner as WISCEView;
			if (view == null) return;
			view.ShowDockedForm(new RegisterMapFindForm(Entities.AppEntity.Default));
		}
	}
}
