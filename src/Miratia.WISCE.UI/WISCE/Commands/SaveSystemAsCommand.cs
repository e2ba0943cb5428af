/*
 * Defines the save-system-as command as a UI command with no fields, whose parameterless
 * constructor chains to the base and whose Execute override is empty.
 */
using System.Windows.Forms;
using Miratia.WISCE.UI.Views;

namespace Miratia.WISCE.UI.WISCE.Commands
{
	/// <summary>
	/// Create a new SaveSystemAsCommand.
	/// </summary>
	public class SaveSystemAsCommand : UICommandBase
	{
		
		public SaveSystemAsCommand()
			: base()
		{
		}
		
		protected override void Execute()
		{
			if (CurrentSystem == null)
				return;
			using (System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog())
			{
				dialog.Filter = "WISCE Systems (*.wise)|*.wise|All Files|*.*";
				if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					SaveSystemCommand.SaveSystem(CurrentSystem, dialog.FileName);
			}
		}
	}
}
