/*
 * Defines the save-use-case command as a UI command with no fields, whose constructor chains to
 * the base and whose Execute override has an empty body.
 */
using System.Windows.Forms;
using Miratia.WISCE.UI.Views;

namespace Miratia.WISCE.UI.WISCE.Commands
{
	/// <summary>
	/// Create a new SaveUseCaseCommand.
	/// </summary>
	public class SaveUseCaseCommand : UICommandBase
	{
		
		public SaveUseCaseCommand()
			: base()
		{
		}
		
		protected override void Execute()
		{
		}
	}
}
