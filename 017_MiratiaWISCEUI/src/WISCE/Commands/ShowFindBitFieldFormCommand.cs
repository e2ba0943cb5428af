/*
 * Defines the find-bit-field form command as a UI command with no fields, whose Execute override
 * has an empty body.
 */
using Miratia.WISCE.UI.Views;
using Miratia.WISCE.UI.Views.Common;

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
		}
	}
}
