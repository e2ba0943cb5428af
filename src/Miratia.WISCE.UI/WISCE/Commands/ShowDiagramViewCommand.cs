/*
 * Defines the show-diagram-view command: it shows the diagram of the current device (its first
 * panel) in a pane of the owning window.
 */
using System.Linq;
using System.Windows.Forms;
using Miratia.WISCE.Entities;
using Miratia.WISCE.UI.Views;
using Miratia.WISCE.UI.Views.CustomControls;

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
			WISCEView view = Owner as WISCEView;
			if (view == null) return;
			DeviceEntity device = AppEntity.Default.CurrentDevice;
			Singleton.ActiveProject.Root = (device == null || device.Panels == null) ? null : device.Panels.FirstOrDefault();
			PaneView pane = new PaneView();
			pane.Text = "Diagram";
			pane.Controls.Add(new Views.Diagram.Diagram { Dock = DockStyle.Fill });
			view.ShowDockedForm(pane);
		}
	}
}
