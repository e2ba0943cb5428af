/*
 * Defines the save-system command as a UI command with an empty Execute override and a static save
 * helper.
 */
using Miratia.WISCE.Common;
using Miratia.WISCE.UI.Views;
using Miratia.WISCE.Entities;

namespace Miratia.WISCE.UI.WISCE.Commands
{
	/// <summary>
	/// Create a new SaveSystemCommand.
	/// </summary>
	public class SaveSystemCommand : UICommandBase
	{
		
		public SaveSystemCommand()
			: base()
		{
		}
		
		protected override void Execute()
		{
			if (CurrentSystem == null)
				return;
			if (CurrentSystem.LastFileName == null)
				UICommands.Default.Get<SaveSystemAsCommand>().Invoke();
			else
				SaveSystem(CurrentSystem, CurrentSystem.LastFileName);
		}
		
		/// <summary>
		/// Static, so it can be called without a command instance; it takes a system entity and a
		/// file path, and its body is empty.
		/// </summary>
		public static void SaveSystem(SystemEntity deviceSystem, string file)
		{
			WM_RESULT result = AppEntity.Default.SaveSystem(deviceSystem, file);
			if (result != WM_RESULT.WMR_SUCCESS)
				System.Windows.Forms.MessageBox.Show("Failed to save the system to " + file + ": " + result, "Save System", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
		}
	}
}
