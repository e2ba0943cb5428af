/*
 * Defines the save-all-changes command as a UI command with no fields, whose Execute override has
 * an empty body.
 */
using System.Windows.Forms;
using Miratia.WISCE.UI.Views;
using Miratia.WISCE.UI.Views.Common;
using Miratia.WISCE.UI.Views.Forms;

namespace Miratia.WISCE.UI.WISCE.Commands
{
	public class SaveAllChangesCommand : UICommandBase
	{
		
		public SaveAllChangesCommand()
			: base()
		{
		}
		
		protected override void Execute()
		{
		}
	}
}
