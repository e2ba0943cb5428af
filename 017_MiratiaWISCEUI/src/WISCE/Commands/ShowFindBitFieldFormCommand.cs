/*
 * Defines the find-bit-field form command as a UI command with no fields, whose Execute override
 * has an empty body.
 */
using Miratia.WISCE.UI.Views;
using Miratia.WISCE.UI.Views.Registers;

namespace Miratia.WISCE.UI.WISCE.Commands
{
	/// <summary>
	/// ShowFindBitFieldFormCommand.
	/// </summary>
	public class ShowFindBitFieldFormCommand : UICommandBase
	{
		
		public ShowFindBitFieldFormCommand()
			: base()
		{
		}
		
		protected override void Execute()
		{
			WISCEView view = Owner as WISCEView;
			if (view == null) return;
			RegisterMapFindForm form = new RegisterMapFindForm(Entities.AppEntity.Default);
			// Each Find hands the text and direction to the current device, which searches its maps.
			form.SearchTextChanged += (sender, e) =>
			{
				Entities.DeviceEntity device = Entities.AppEntity.Default.CurrentDevice;
				if (device == null)
					return;
				device.SearchText = form.SearchText;
				device.SearchOrientation = form.SearchOrientation;
				device.Search();
			};
			view.ShowDockedForm(form);
		}
	}
}
