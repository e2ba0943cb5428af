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
			Miratia.WISCE.Core.DataRegion region = Entities.AppEntity.Default.CurrentDevice == null ? null : Entities.AppEntity.Default.CurrentDevice.DataRegion as Miratia.WISCE.Core.DataRegion;
			if (region == null)
				return;
			using (System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog())
			{
				dialog.Filter = "Use Case Files (*.txt)|*.txt|All Files|*.*";
				if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					Miratia.WISCE.Core.TextFiles.RegisterFile.RegDumpAllRegisters(dialog.FileName, region);
			}
		}
	}
}
