/*
 * Defines the reset-device command on the asynchronous UI command base; it holds no fields, and
 * its Execute and Refresh overrides both have empty bodies.
 */
using Miratia.WISCE.Common;
using Miratia.WISCE.UI.Views.Commands;

namespace Miratia.WISCE.UI.WISCE.Commands
{
	/// <summary>
	/// ResetDeviceCommand.
	/// </summary>
	public class ResetDeviceCommand : UIAsyncCommand
	{
        #region Constructors
		
		/// <summary>
		/// ResetDeviceCommand.
		/// </summary>
		public ResetDeviceCommand()
			: base()
		{
		}
		
        #endregion

        #region Public methods
		
        protected override void Execute()
		{
			Entities.AppEntity.Default.CurrentDevice.Reset();
		}
		
		public override void Refresh()
		{
			CanExecute = Entities.AppEntity.Default != null && Entities.AppEntity.Default.CurrentDevice != null;
		}

        #endregion
	}
}
