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
			WISCEView view = Owner as WISCEView;
			WeifenLuo.WinFormsUI.Docking.DockPanel panel = view == null ? null : System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<WeifenLuo.WinFormsUI.Docking.DockPanel>(view.Controls));
			if (panel != null)
				panel.SaveAsXml(System.IO.Path.Combine(System.Windows.Forms.Application.LocalUserAppDataPath, "PanelSettings.xml"));
		}
	}
}
