/*
 * Defines the save-history command as a UI command whose constructor only chains to the base and
 * whose Execute override is empty.
 */
using System.Windows.Forms;
using Miratia.WISCE.UI.Views;
using Miratia.WISCE.UI.Views.Common;

namespace Miratia.WISCE.UI.WISCE.Commands
{
	/// <summary>
	/// Create a new SaveHistoryCommand.
	/// </summary>
	public class SaveHistoryCommand : UICommandBase
	{
		
		public SaveHistoryCommand()
			: base()
		{
		}
		
		protected override void Execute()
		{
		}
	}
}
