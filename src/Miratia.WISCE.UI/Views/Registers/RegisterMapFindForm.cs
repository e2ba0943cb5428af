/*
 * A find dialog that collects search text and a search direction, then hands the search to one
 * listener and hides itself; a text the search did not select keeps it up with an error. The
 * owner subscribes to SearchTextChanged, shows the form, and reads SearchText and
 * SearchOrientation inside its handler. Find copies the text box and radio state
 * into those properties before it raises the event. Find and Escape both hide the form instead of
 * closing it, so the same instance and its entered text can be shown again.
 */
using System;
using System.Windows.Forms;

using Miratia.WISCE.UI.Views.CustomControls;
using Miratia.WISCE.UIComponents;
using Miratia.WISCE.Entities;

namespace Miratia.WISCE.UI.Views.Registers
{
    public partial class RegisterMapFindForm : FormViewBase
    {
        /// <summary>
        /// Empty until the first Find, which overwrites it with the text box contents every time.
        /// </summary>
        private string _searchText = "";
        /// <summary>
        /// Stays FromStart until the first Find, which always replaces it with one of the two
        /// cell-relative directions.
        /// </summary>
        private SearchDirection _searchOrientation = SearchDirection.FromStart;
        /// <summary>
        /// Holds at most one subscriber, as set by the SearchTextChanged accessors.
        /// </summary>
        private EventHandler _searchTextChanged;
        private AppEntity _viewModel;

        private System.ComponentModel.IContainer components = null;
        private TextBox tbSearchText;
        private Button btnFind;
        private Button btnClear;
        private GroupBox grpDirection;
        private RadioButton rbSearchUp;
        private RadioButton rbSearchDown;
        private ErrorProvider errorProvider;

        /// <summary>
        /// Initialises a new instance of <see cref="RegisterMapFindForm"/>.
        /// </summary>
        public RegisterMapFindForm(AppEntity app)
            : base()
        {
            InitializeComponent();

            _viewModel = app;
            InitView();
        }


        public AppEntity ViewModel
        {
            get { return _viewModel; }
            set
            {
                _viewModel = value;
            }
        }
        /// <summary>
        /// "Get" property for text entered within the form. 
        /// </summary>
        public string SearchText
        {
            get { return _searchText; }
            set { _searchText = value; }
        }

        /// <summary>
        /// "Get" property for current search orientation
        /// </summary>
        public SearchDirection SearchOrientation
        {
            get { return _searchOrientation; }
            set { _searchOrientation = value; }
        }

        #region Form Event Handlers

        private void OnFindButtonClicked(object sender, EventArgs e)
        {
            SearchText = tbSearchText.Text;

            // Any state other than Down checked searches upward, including neither button checked
            // after Clear.
            if (rbSearchDown.Checked)
                SearchOrientation = SearchDirection.FromSelectedCellDown;
            else
                SearchOrientation = SearchDirection.FromSelectedCellUp;

            // Empty text still hides the form but raises no event, so subscribers never receive an
            // empty search.
            if (_searchText != null && _searchText.Length > 0)
                OnSearchTextChanged(new EventArgs());

            // A text the search did not find keeps the form up with its error text.
            if (!ValidateFormData(string.Format("No register or bit field named \"{0}\" found", _searchText)))
                return;

            // Hide the form so we can use it again. 
            this.Hide();
        }

        private void OnClearButtonClicked(object sender, EventArgs e)
        {
            // Only Down is unchecked, so the next Find searches upward whether or not Up was
            // checked before.
            tbSearchText.Text = ""; rbSearchDown.Checked = false;
        }

        public void OnSearchTextChanged(EventArgs e)
        {
            if (_searchTextChanged != null)
                _searchTextChanged(this, e);
        }
        #endregion

        #region Validation methods

        /// <summary>
        /// Empty text passes; any other text must be held by the name of the element the search
        /// selected in the current device's map, otherwise failedMessage becomes the error text.
        /// </summary>
        private bool ValidateFormData(string failedMessage)
        {
            DeviceEntity device = _viewModel == null ? null : _viewModel.CurrentDevice;
            Miratia.WISCE.Common.ICore.IDataElement selected = device == null || device.ActiveMap == null ? null : device.ActiveMap.SelectedElement;
            bool valid = string.IsNullOrEmpty(_searchText) || (selected != null && selected.Name.IndexOf(_searchText, StringComparison.OrdinalIgnoreCase) >= 0);
            SetErrorText(valid ? string.Empty : failedMessage);
            return valid;
        }

        private void SetErrorText(string failedMessage)
        {
            errorProvider.SetError(tbSearchText, failedMessage);
        }

        #endregion

        ///Deal with escape key
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            const int WM_KEYDOWN = 0x100;
            const int WM_SYSKEYDOWN = 0x104;

            // Escape hides the form rather than closing it, and the key is still passed on to the
            // base handler afterwards.
            if ((msg.Msg == WM_KEYDOWN) || (msg.Msg == WM_SYSKEYDOWN))
            {
                switch (keyData)
                {
                    case Keys.Escape:
                        Hide();
                        break;
                    default:
                        break;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }


        public event EventHandler SearchTextChanged
        {
            // Adding replaces any earlier handler, and removing clears the field whichever handler
            // is passed, so only the last subscriber is notified.
            add { _searchTextChanged = value; }
            remove { _searchTextChanged = null; }
        }


        /// <summary>
        /// Error texts show beside the search text.
        /// </summary>
        private void InitView()
        {
            components = new System.ComponentModel.Container();
            errorProvider = new ErrorProvider(components) { ContainerControl = this };
        }
    }
}
