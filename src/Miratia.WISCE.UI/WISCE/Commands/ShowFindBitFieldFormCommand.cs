/*
 * Shows the find-bit-field form docked in the owning WISCEView: one form, made on the first run
 * and shown again on later runs.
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
		private RegisterMapFindForm _form;
		
		public ShowFindBitFieldFormCommand()
			: base()
		{
		}
		
		protected override void Execute()
		{
			WISCEView view = Owner as WISCEView;
			if (view == null) return;
			if (_form != null && !_form.IsDisposed)
			{
				view.ShowDockedForm(_form);
				return;
			}
			RegisterMapFindForm form = _form = new RegisterMapFindForm(Entities.AppEntity.Default);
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
