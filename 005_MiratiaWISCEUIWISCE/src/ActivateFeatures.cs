/*
 * A Windows Forms dialog for activating licensed features. It keeps a little state: the desktop
 * folder path, resolved once for the class; a busy flag; a response code string; and one
 * WelrotecOperation shared by every instance of the dialog. Its two public properties return fixed
 * values whatever is assigned to them. The
 * event handlers are grouped by dialog section; apart from the close button, none of their bodies reads its arguments or
 * changes state.
 */
namespace Miratia.WISCE.UI.WISCE
{
    using System;
    using System.Windows.Forms;
    using Miratia.WISCE.UI.Views.Commands;
    using Miratia.WISCE.UI.Views.Commands.Implementation;
    using Miratia.WISCE.Licence;
    using Miratia.WISCE.Licence.Welrotec;

    public partial class ActivateFeatures : Form
    {
        /// <summary>
        /// Read once by the static initializer, so if the user's desktop folder moves while the
        /// program runs, this value still holds the old location.
        /// </summary>
        private static readonly string DESKTOP_PATH =
           Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);

        private bool _isWorking;

        /// <summary>
        /// Static, so every ActivateFeatures dialog uses this one WelrotecOperation, created when
        /// the type is initialized rather than each time the form opens.
        /// </summary>
        private static readonly WelrotecOperation _welrotecOperation = new WelrotecOperation();

        private String _onlineActivationResponseCode;

        #region Constructors & OnLoad Functions

        /// <summary>
        /// The getter always returns true and the setter ignores its value, so reading the property
        /// after setting it to false still gives true.
        /// </summary>
        public bool AutoSetResponseFile
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        /// <summary>
        /// gets/sets the response file path
        /// </summary>
        public String ResponsePath
        {
            get
            {
                // Always null, so any caller that uses this path must handle null rather than
                // expect a file location.
                return null;
            }

            // Discards the assigned value, so setting a path never changes what the getter
            // returns.
            set
            {
            }
        }

        public ActivateFeatures()
        {
            InitializeComponent();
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
        }

        private void rdbUseDefaultSuiteFile_Checked(object sender, EventArgs e)
        {
        }

        private void btnActivateExe_Click(object sender, EventArgs e)
        {
        }

        private void btnGenerateResponseFile_Click(object sender, EventArgs e)
        {
        }

        private void UICommand_Complete(object sender, UICommandCompletedEventArgs e)
        {
        }
        #endregion
        #region DESIGNER #4a: Cloud Certificate
        private void btnSelectResponsePath_Click(object sender, EventArgs e)
        {
        }

        private void btnActivateCode_Click(object sender, EventArgs e)
        {
        }

        
        private void btnCancelActivateCode_Click(object sender, EventArgs e)
        {
        }

        private void btnSelectLicenseCodeToActivate_Click(object sender, EventArgs e)
        {
        }

        private void btnCertificate_Click(object sender, EventArgs e)
        {
        }

        private void txtLicenseCodeToActivate_TextChanged(object sender, EventArgs e)
        {
        }

        private void txtLicenseCodeToActivate_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void CancelOperation()
        {
        }
        #endregion
        #region DESIGNER #4b: Cloud
        private void UpdateCloudActivationState()
        {
        }
        #endregion
        #region DESIGNER #5: Common Define When the Activation is Done and the User Want or Not Want to exit From the Activation Module


        /// <summary>
        /// Static, so a result can be reported without an open dialog, but the body uses none of
        /// the operation type, success flag or message.
        /// </summary>
        public static void DisplayOperationResult(WelrotecOperationType operationType, bool isSuccessful,
            string additionalMessage)
        {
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
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnClose = new Button { Text = "Close", Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new System.Drawing.Point(397, 226) };
            this.btnClose.Click += new EventHandler(this.btnCloseActivFeature_Click);
            this.Controls.Add(this.btnClose);
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(484, 261);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Activate Features";
        }
        #endregion
    }
}
