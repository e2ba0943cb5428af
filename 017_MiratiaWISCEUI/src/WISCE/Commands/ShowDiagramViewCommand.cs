/*
 * Defines the show-diagram-view command as a UI command whose Execute override has an empty body.
 */
using Miratia.WISCE.UI.Desktop.Views;
using Miratia.WISCE.UI.Views;
using Miratia.WISCE.UI.Views.Common;

namespace Miratia.WISCE.UI.WISCE.Commands
{
	public class ShowDiagramViewCommand : UICommandBase
	{
		
		public ShowDiagramViewCommand()
			: base()
		{
		}
		
		protected override void Execute()
		{
		}
	}
}
