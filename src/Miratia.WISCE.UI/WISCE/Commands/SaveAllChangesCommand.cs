/*
 * Defines the save-all-changes command as a UI command with no fields, whose Execute override has
 * an empty body.
 */
using System.Windows.Forms;
using Miratia.WISCE.UI.Views;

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
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.Filter = "Register Files (*.txt)|*.txt|All Files|*.*";
				if (dialog.ShowDialog() == DialogResult.OK)
				    Miratia.WISCE.Core.TextFiles.RegisterFile.RegSaveAllChanges(dialog.FileName, Entities.AppEntity.Default.CurrentDevice.DataRegion as Miratia.WISCE.Core.DataRegion);
			}
		}
	}
}
