/*
 * Defines the save-panel-settings command as a UI command that holds no state of its own and whose
 * Execute override has an empty body.
 */
using System.Windows.Forms;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Miratia.WISCE.Common;
using Miratia.WISCE.Core;
using Miratia.WISCE.UI.Views;

namespace Miratia.WISCE.UI.WISCE.Commands
{
	public class SavePanelSettingsCommand : UICommandBase
	{
		
		public SavePanelSettingsCommand()
			: base()
		{
		}
		
		protected override void Execute()
		{
		}
	}
}
