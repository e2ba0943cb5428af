/*
 * A go-to-address dialog with an address box and Go to and Cancel buttons, built around the
 * AppEntity passed to its constructor.
 */
using System.Windows.Forms;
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
        
        public RegisterMapGotoForm(AppEntity app)
        {
            InitializeComponent();

            // Kept for the lifetime of the form, in the same way the find form holds its
            // AppEntity.
            _viewModel = app;
            // Go to selects the register at the typed address in the current device's map
            btnGoto.Click += (sender, e) => { if (_viewModel.CurrentDevice != null) _viewModel.CurrentDevice.Goto(tbAddress.Text); };
        }

        #region Validation methods

        private bool ValidateFormData(string failedMessage)
        {
            return true;
        }

        private void SetErrorText(string failedMessage)
        {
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
