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
		}
		
		/// <summary>
		/// Static, so it can be called without a command instance; it takes a system entity and a
		/// file path, and its body is empty.
		/// </summary>
		public static void SaveSystem(SystemEntity deviceSystem, string file)
		{
		}
	}
}
