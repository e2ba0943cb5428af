/*
 * Defines the save-history command as a UI command whose constructor only chains to the base and
 * whose Execute override is empty.
 */
using System.Windows.Forms;
using Miratia.WISCE.UI.Views;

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
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.Filter = "Text Files (*.txt)|*.txt|All Files|*.*";
				if (dialog.ShowDialog() == DialogResult.OK)
				    Entities.AppEntity.Default.History.SaveHistoryFile(dialog.FileName);
			}
		}
	}
}
