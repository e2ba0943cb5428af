/*
 * A go-to-address dialog with an address box and Go to and Cancel buttons, built around the
 * AppEntity passed to its constructor.
 */
using System.Windows.Forms;
using Miratia.WISCE.Common;
using Miratia.WISCE.Entities;

#pragma warning disable 0168


namespace Miratia.WISCE.UI.Views.Registers
{
    /// <summary>
    /// Summary description for GotoForm.
    /// </summary>
    public partial class RegisterMapGotoForm : Form
    {
        private AppEntity _viewModel;

        private System.ComponentModel.IContainer components = null;
        private Button btnCancel;
        private Button btnGoto;
        private TextBox tbAddress;
        private Label lblAddress;
        private ErrorProvider errorProvider;
        
        public RegisterMapGotoForm(AppEntity app)
        {
            InitializeComponent();

            // Kept for the lifetime of the form, in the same way the find form holds its
            // AppEntity.
            _viewModel = app;
            // Go to selects the register at the typed address in the current device's map; an
            // address without a register is refused with its error beside the address box
            btnGoto.Click += (sender, e) => { if (ValidateFormData(string.Format("No register at address \"{0}\"", tbAddress.Text))) _viewModel.CurrentDevice.Goto(tbAddress.Text); };
        }

        #region Validation methods

        /// <summary>
        /// The typed address must be a hexadecimal number at which the current device has a
        /// register; otherwise failedMessage becomes the error text.
        /// </summary>
        private bool ValidateFormData(string failedMessage)
        {
            uint address;
            bool valid = _viewModel.CurrentDevice != null && _viewModel.CurrentDevice.DataRegion != null
                && StringUtils.ParseHex32(tbAddress.Text, out address) && _viewModel.CurrentDevice.DataRegion.GetElement(address) != null;
            SetErrorText(valid ? string.Empty : failedMessage);
            return valid;
        }

        private void SetErrorText(string failedMessage)
        {
            errorProvider.SetError(tbAddress, failedMessage);
        }

        #endregion

        /// <summary>
        /// The designer container is disposed before the base form, so the components it owns are
        /// released together with the dialog.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
