/*
 * A Windows Forms dialog for activating licensed features. It keeps a little state: the desktop
 * folder path, resolved once for the class; a busy flag; a response code string; and one
 * WelrotecOperation shared by every instance of the dialog. Activation codes go online through a
 * WelrotecOperationCommand; request and response files go through the licence manager. The
 * event handlers are grouped by dialog section; the trial and purchase links do nothing.
 */
namespace Miratia.WISCE.UI.WISCE
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using Miratia.WISCE.UI.Views.Commands;
    using Miratia.WISCE.UI.Views.Commands.Implementation;
    using Miratia.WISCE.Licence;
    using Miratia.WISCE.Licence.Welrotec;
    using Miratia.WISCE.UI.WISCE.Properties;

    public partial class ActivateFeatures : Form
    {
        /// <summary>
        /// Read once by the static initializer, so if the user's desktop folder moves while the
        /// program runs, this value still holds the old location.
        /// </summary>
        private static readonly string DESKTOP_PATH =
           Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);

        /// <summary>
        /// True from the moment an online activation starts until its command completes or the
        /// state is reset. UpdateCloudActivationState reads it to allow Activate and Request file
        /// only while idle and Cancel only while busy. CancelOperation uses it to decide whether
        /// there is a command to cancel.
        /// </summary>
        private bool _isWorking;

        /// <summary>
        /// Static, so every ActivateFeatures dialog uses this one WelrotecOperation, created when
        /// the type is initialized rather than each time the form opens.
        /// </summary>
        private static readonly WelrotecOperation _welrotecOperation = new WelrotecOperation();

        /// <summary>
        /// Holds the shared operation's ErrorMessage after each online run. ResetActivationState
        /// clears it to null, and UICommand_Complete appends it to the failure report.
        /// </summary>
        private String _onlineActivationResponseCode;

        /// <summary>
        /// The command of the latest online activation. Each Activate click replaces it with a new
        /// command wrapping the shared operation, and CancelOperation cancels whichever one is
        /// stored.
        /// </summary>
        private WelrotecOperationCommand _command;

        #region Constructors & OnLoad Functions

        /// <summary>
        /// true when the response file is the default one on the desktop
        /// </summary>
        public bool AutoSetResponseFile
        {
            get
            {
                // The default-file radio button is the only store of this setting; no separate
                // field keeps it.
                return rdbUseDefaultSuiteFile.Checked;
            }
            set
            {
                // Both buttons are set explicitly, so assigning false also checks the other-file
                // option. When Checked changes, CheckedChanged runs the handlers that fill the
                // desktop path and set the path box's read-only state.
                rdbUseDefaultSuiteFile.Checked = value;
                rdbUseFlexEnableConfigurationFile.Checked = !value;
            }
        }

        /// <summary>
        /// gets/sets the response file path
        /// </summary>
        public String ResponsePath
        {
            get
            {
                // The path is simply the text box content, whether it was filled automatically,
                // typed, or chosen by browsing.
                return txtFlexLicenseResponsePath.Text;
            }
            set
            {
                txtFlexLicenseResponsePath.Text = value;
            }
        }

        /// <summary>
        /// The activation codes typed in, split at commas, semicolons and white space
        /// </summary>
        private String[] ActivationCodes
        {
            get
            {
                // Example: "AB-1, CD-2;\r\nEF-3" gives three codes: AB-1, CD-2 and EF-3. Empty
                // pieces between adjacent separators are dropped, so a blank or whitespace-only
                // box yields an empty array, which disables online activation and request
                // generation.
                return txtLicenseCodeToActivate.Text.Split(new[] { ',', ';', ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }

        public ActivateFeatures()
        {
            // This must run first, because the property setter and ResetActivationState below
            // touch controls it creates.
            InitializeComponent();
            // Checking the desktop option raises its CheckedChanged handler, which fills in the
            // default response path before the form is shown.
            AutoSetResponseFile = true;
            ResetActivationState();
        }

        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
        {
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region EVENT HANDELERS

        #region DESIGNER #1: Top
        private void lnkTrailLicRequest_Clicked(object sender, EventArgs e)
        {
        }

        private void lnkPurchaseWBLActivationCode_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }
        #endregion
        #region Activation State
        private void lnkBuyFlexLicense_Clicked(object sender, EventArgs e)
        {
        }

        private void lnkBuyFlexLicense_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }
        #endregion
        #region DESIGNER #3: Ongoing

        private void rdbUseFlexEnableConfigurationFile_Checked(object sender, EventArgs e)
        {
            // Both radio buttons end up here. With the desktop file chosen, the path box is
            // read-only and browsing is off; with another file chosen, the user may type or
            // browse.
            txtFlexLicenseResponsePath.ReadOnly = AutoSetResponseFile;
            btnSelectResponsePath.Enabled = !AutoSetResponseFile;
        }

        private void rdbUseDefaultSuiteFile_Checked(object sender, EventArgs e)
        {
            // The path is overwritten only when the desktop option becomes checked. Switching to
            // another file keeps the path that was shown, ready for editing. Example: the desktop
            // folder joined with the default response file name from resources.
            if (AutoSetResponseFile)
                ResponsePath = Path.Combine(DESKTOP_PATH, Resources.LicenseFileDefaultResponseFileName);
            // Delegating keeps the path box and browse button in step, whichever radio button
            // raised the event.
            rdbUseFlexEnableConfigurationFile_Checked(sender, e);
        }

        /// <summary>
        /// Loads the response file: activates what it grants
        /// </summary>
        private void btnActivateExe_Click(object sender, EventArgs e)
        {
            string errorMessage = String.Empty;
            // errorMessage starts empty and is filled by the licence manager through ref.
            // ShowFileResult shows it only on failure.
            bool done = LicenseManager.ProcessCapabilityResponse(ResponsePath, ref errorMessage);
            ShowFileResult(done, done ? Resources.ResponseLoadingCompletedMessage : Resources.ResponseLoadingFailedMessage,
                done ? Resources.LicenseActivationCompletedTitle : Resources.LicenseActivationFailedTitle, errorMessage);
        }

        /// <summary>
        /// Generates the response file from a request file the user selects
        /// </summary>
        private void btnGenerateResponseFile_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Title = Resources.LoadRequest, Filter = Resources.LicenseRequestFileFilter, InitialDirectory = DESKTOP_PATH })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                string errorMessage = String.Empty;
                // The chosen request is answered into ResponsePath, the same path Load response
                // reads. Generating and then loading therefore works on one file.
                bool done = LicenseManager.GenerateCapabilityResponse(dialog.FileName, ResponsePath, ref errorMessage);
                ShowFileResult(done, done ? Resources.ResponseGenerationCompletedMessage : Resources.ResponseGenerationFailedMessage,
                    done ? Resources.ResponseGenerationCompletedTitle : Resources.ResponseGenerationFailedTitle, errorMessage);
            }
        }

        private void ShowFileResult(bool isSuccessful, string message, string title, string errorMessage)
        {
            // On success only the message is shown. On failure the error text follows on a new
            // line. The same text goes to the report box and to a modal message box whose icon
            // matches the outcome.
            txtActivCodeReport.Text = isSuccessful ? message : message + Environment.NewLine + errorMessage;
            MessageBox.Show(this, txtActivCodeReport.Text, title, MessageBoxButtons.OK, isSuccessful ? MessageBoxIcon.Information : MessageBoxIcon.Error);
        }

        private void UICommand_Complete(object sender, UICommandCompletedEventArgs e)
        {
            // The flag is cleared and the buttons are refreshed before any early return, so the
            // controls come back even after a cancelled run.
            _isWorking = false;
            // The operation is static and shared, so this reads whatever its most recent run left
            // behind.
            _onlineActivationResponseCode = _welrotecOperation.ErrorMessage;
            UpdateCloudActivationState();
            // A cancelled run only writes the failure text to the report; no message box is shown.
            if (e.Cancelled)
            {
                txtActivCodeReport.Text = Resources.LicenseActivationFailedMessage;
                return;
            }
            txtActivCodeReport.Text = _welrotecOperation.Successful ? Resources.LicenseActivationCompletedMessage
                : Resources.LicenseActivationFailedMessage + Environment.NewLine + _onlineActivationResponseCode;
            DisplayOperationResult(_welrotecOperation.Operation, _welrotecOperation.Successful, _onlineActivationResponseCode);
        }
        #endregion
        #region DESIGNER #4a: Cloud Certificate
        private void btnSelectResponsePath_Click(object sender, EventArgs e)
        {
            // CheckFileExists is false so the user can name a file that does not exist yet, such
            // as the target for Generate response. The dialog opens on the current path.
            using (OpenFileDialog dialog = new OpenFileDialog { Title = Resources.LoadResponse, Filter = Resources.LicenseResponseFileFilter, CheckFileExists = false, FileName = ResponsePath })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    ResponsePath = dialog.FileName;
            }
        }

        /// <summary>
        /// Activates the codes online: the operation runs in the background and reports to UICommand_Complete
        /// </summary>
        private void btnActivateCode_Click(object sender, EventArgs e)
        {
            // The shared operation is configured before the command wraps it, so the command sees
            // these codes.
            _welrotecOperation.Operation = WelrotecOperationType.Activate;
            _welrotecOperation.Identifiers = ActivationCodes;
            // The flag is set before UpdateCloudActivationState, so Activate and Request file are
            // disabled and Cancel is enabled before the run starts.
            _isWorking = true;
            _command = new WelrotecOperationCommand(_welrotecOperation);
            // Progress updates with a string state replace the report text. Updates without a
            // state leave it as it is.
            _command.ExecutionUpdated += (s, args) => { if (args.UserState != null) txtActivCodeReport.Text = (string)args.UserState; };
            // Both handlers are attached before Invoke so that no progress or completion is
            // missed.
            _command.RunCompleted += UICommand_Complete;
            UpdateCloudActivationState();
            _command.Invoke();
        }

        private void btnCancelActivateCode_Click(object sender, EventArgs e)
        {
            CancelOperation();
        }

        /// <summary>
        /// Reads the activation codes from a file
        /// </summary>
        private void btnSelectLicenseCodeToActivate_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Text Files|*.txt|All Files|*.*", InitialDirectory = DESKTOP_PATH })
            {
                // The whole file replaces the text. TextChanged then re-splits it and updates the
                // buttons, so codes listed one per line in the file are accepted.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    txtLicenseCodeToActivate.Text = File.ReadAllText(dialog.FileName);
            }
        }

        /// <summary>
        /// Writes a request file for the activation codes, to be answered offline
        /// </summary>
        private void btnCertificate_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog { Title = Resources.GenerateRequest, Filter = Resources.LicenseRequestFileFilter, InitialDirectory = DESKTOP_PATH, FileName = Resources.LicenseFileDefaultRequestFileName })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                string errorMessage = String.Empty;
                // The codes go in as ActivationCodes splits them at the moment of the click.
                bool done = LicenseManager.GenerateCapabilityRequest(ActivationCodes, dialog.FileName, ref errorMessage);
                ShowFileResult(done, done ? Resources.RequestGenerationCompletedMessage : Resources.RequestGenerationFailedMessage,
                    done ? Resources.RequestGenerationCompletedTitle : Resources.RequestGenerationFailedTitle, errorMessage);
            }
        }

        private void txtLicenseCodeToActivate_TextChanged(object sender, EventArgs e)
        {
            // Every edit re-evaluates the codes, so the buttons and the explanatory label follow
            // the text as it is typed.
            UpdateCloudActivationState();
        }

        private void txtLicenseCodeToActivate_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Enter in the codes box acts like clicking Activate.
            if (e.KeyCode == Keys.Enter)
                btnActivateCode.PerformClick();
        }

        private void CancelOperation()
        {
            // The guard stops Cancel from touching the command when no activation is running.
            if (_isWorking)
                _command.CancelAsync();
        }
        #endregion
        #region DESIGNER #4b: Cloud
        /// <summary>
        /// Online activation needs at least one code and no operation running
        /// </summary>
        private void UpdateCloudActivationState()
        {
            // Example: no codes and idle leaves Activate, Request file and Cancel disabled and
            // shows the reason label. Codes and idle enable the first two and clear the label.
            // While a run is busy, only Cancel is enabled.
            bool haveCodes = ActivationCodes.Length > 0;
            btnActivateCode.Enabled = haveCodes && !_isWorking;
            btnCertificate.Enabled = haveCodes && !_isWorking;
            btnCancelActivateCode.Enabled = _isWorking;
            lblReasonOfCloudActivNotAvailable.Text = haveCodes || _isWorking ? String.Empty : Resources.ProductActivationWithoutIDs;
        }
        #endregion
        #region DESIGNER #5: Common Define When the Activation is Done and the User Want or Not Want to exit From the Activation Module


        /// <summary>
        /// Static, so a result can be reported without an open dialog.
        /// </summary>
        public static void DisplayOperationResult(WelrotecOperationType operationType, bool isSuccessful,
            string additionalMessage)
        {
            // Any operation type other than Activate gets the deactivation texts.
            bool activation = operationType == WelrotecOperationType.Activate;
            string title, message;
            if (isSuccessful)
            {
                title = activation ? Resources.LicenseActivationCompletedTitle : Resources.LicenseDeactivationCompletedTitle;
                message = activation ? Resources.LicenseActivationCompletedMessage : Resources.LicenseDeactivationCompletedMessage;
            }
            else
            {
                title = activation ? Resources.LicenseActivationFailedTitle : Resources.LicenseDeactivationFailedTitle;
                message = activation ? Resources.LicenseActivationFailedMessage : Resources.LicenseDeactivationFailedMessage;
            }
            // The extra text is added after a blank line, and only when it is not null or empty.
            if (!String.IsNullOrEmpty(additionalMessage))
                message += Environment.NewLine + Environment.NewLine + additionalMessage;
            // The message box has no owner window, because a static method has no form instance to
            // pass.
            MessageBox.Show(message, title, MessageBoxButtons.OK, isSuccessful ? MessageBoxIcon.Information : MessageBoxIcon.Error);
        }

        private void btnCloseActivFeature_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void txtUsername_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void ResetActivationState()
        {
            // Returns the dialog to idle with an empty report. The constructor calls it after the
            // response path has been set up.
            _isWorking = false;
            _onlineActivationResponseCode = null;
            txtActivCodeReport.Text = String.Empty;
            UpdateCloudActivationState();
        }

        private void exit_Complete(object sender, EventArgs args)
        {
        }

        private void txtActivCodeReport_KeyDown(object sender, KeyEventArgs e)
        {
        }
        #endregion
        #endregion

        #region Design Mode
        protected override void Dispose( bool disposing )
        {
            // Releases the component container only on explicit disposal; base.Dispose then
            // handles the form and its controls.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and wires every control in code. The two radio buttons share this form as their
        /// container, so checking one unchecks the other. CancelButton makes Escape act like Close.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblP2 = new Label { Text = "Activation code(s):", AutoSize = true, Location = new System.Drawing.Point(12, 12) };
            this.txtLicenseCodeToActivate = new TextBox { Location = new System.Drawing.Point(12, 30), Width = 372 };
            this.btnSelectLicenseCodeToActivate = new Button { Text = "Select...", Location = new System.Drawing.Point(397, 28) };
            this.btnActivateCode = new Button { Text = "Activate", Location = new System.Drawing.Point(12, 60) };
            this.btnCancelActivateCode = new Button { Text = "Cancel", Location = new System.Drawing.Point(93, 60) };
            this.btnCertificate = new Button { Text = "Request file...", Width = 100, Location = new System.Drawing.Point(174, 60) };
            this.lblReasonOfCloudActivNotAvailable = new Label { AutoSize = true, Location = new System.Drawing.Point(12, 90) };
            this.txtActivCodeReport = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Location = new System.Drawing.Point(12, 110), Size = new System.Drawing.Size(460, 80) };
            this.label1 = new Label { Text = "Response file:", AutoSize = true, Location = new System.Drawing.Point(12, 202) };
            this.rdbUseDefaultSuiteFile = new RadioButton { Text = "On the desktop", AutoSize = true, Location = new System.Drawing.Point(110, 200) };
            this.rdbUseFlexEnableConfigurationFile = new RadioButton { Text = "Other file", AutoSize = true, Location = new System.Drawing.Point(240, 200) };
            this.txtFlexLicenseResponsePath = new TextBox { Location = new System.Drawing.Point(12, 226), Width = 372 };
            this.btnSelectResponsePath = new Button { Text = "Select...", Location = new System.Drawing.Point(397, 224) };
            this.btnGenerateResponseFile = new Button { Text = "Generate response...", Width = 130, Location = new System.Drawing.Point(12, 256) };
            this.btnActivateExe = new Button { Text = "Load response", Width = 100, Location = new System.Drawing.Point(150, 256) };
            this.btnClose = new Button { Text = "Close", Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new System.Drawing.Point(397, 296) };
            this.txtLicenseCodeToActivate.TextChanged += new EventHandler(this.txtLicenseCodeToActivate_TextChanged);
            this.txtLicenseCodeToActivate.KeyDown += new KeyEventHandler(this.txtLicenseCodeToActivate_KeyDown);
            this.btnSelectLicenseCodeToActivate.Click += new EventHandler(this.btnSelectLicenseCodeToActivate_Click);
            this.btnActivateCode.Click += new EventHandler(this.btnActivateCode_Click);
            this.btnCancelActivateCode.Click += new EventHandler(this.btnCancelActivateCode_Click);
            this.btnCertificate.Click += new EventHandler(this.btnCertificate_Click);
            this.rdbUseDefaultSuiteFile.CheckedChanged += new EventHandler(this.rdbUseDefaultSuiteFile_Checked);
            this.rdbUseFlexEnableConfigurationFile.CheckedChanged += new EventHandler(this.rdbUseFlexEnableConfigurationFile_Checked);
            this.btnSelectResponsePath.Click += new EventHandler(this.btnSelectResponsePath_Click);
            this.btnGenerateResponseFile.Click += new EventHandler(this.btnGenerateResponseFile_Click);
            this.btnActivateExe.Click += new EventHandler(this.btnActivateExe_Click);
            this.btnClose.Click += new EventHandler(this.btnCloseActivFeature_Click);
            this.Controls.AddRange(new Control[] { this.lblP2, this.txtLicenseCodeToActivate, this.btnSelectLicenseCodeToActivate, this.btnActivateCode,
                this.btnCancelActivateCode, this.btnCertificate, this.lblReasonOfCloudActivNotAvailable, this.txtActivCodeReport, this.label1,
                this.rdbUseDefaultSuiteFile, this.rdbUseFlexEnableConfigurationFile, this.txtFlexLicenseResponsePath, this.btnSelectResponsePath,
                this.btnGenerateResponseFile, this.btnActivateExe, this.btnClose });
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(484, 331);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Activate Features";
        }
        #endregion
    }
}
