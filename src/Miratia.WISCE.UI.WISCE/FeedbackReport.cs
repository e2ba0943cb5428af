/*
 * Defines a modal feedback form with send and cancel buttons, a screenshot check box and a comment
 * box under a feedback label. Callers use it as an IReportForm: they show it through the
 * interface's ShowDialog, then read Status, Comment and TakeScreenshot.
 */
using System;
using Miratia.WISCE.Common;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace Miratia.WISCE.UI.WISCE
{
    /// <summary>
    /// Status, Comment and TakeScreenshot report what the user left in the dialog, so callers read
    /// them after the interface's ShowDialog returns; Comment and TakeScreenshot read the controls
    /// directly rather than stored copies.
    /// </summary>
    public class FeedbackReport : Form, IReportForm
    {
        private System.ComponentModel.IContainer components;
        private Button sendButton;
        private Button cancelButton;
        private CheckBox screenshotCheckBox;
        private Label titleLabel;
        private Label feedbackLabel;
        private Panel panel;
        private TextBox commentTextBox;

        public FeedbackReport()
        {
            // The designer controls exist only after this call, so any code that touches
            // commentTextBox or the buttons has to come after it.
            InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void sendButton_Click(object sender, EventArgs e)
        {
            // Click fires before the button's DialogResult of OK closes the dialog, so Status
            // becomes Send when the user clicks Send or presses Enter, because sendButton is the
            // AcceptButton.
            mslastReportStatus = ReportStatus.Send;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void FeedbackReport_Load(object sender, EventArgs e)
        {
            // Load runs before the form first appears and sets Cancelled as the default, so
            // closing with Cancel, Escape or the window's close box leaves Status at Cancelled.
            mslastReportStatus = ReportStatus.Cancelled;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void screenshotCheckBox_CheckedChanged(object sender, EventArgs e)
        {
        }

        private string mscrashmessage;
        private string mscrashtype;

        private ReportStatus mslastReportStatus;
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            return base.ProcessCmdKey(ref msg, keyData);
        }

        public ReportStatus Status
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Before Load has run, this returns the enum's default value, because nothing has
                // assigned the field yet.
                return mslastReportStatus;
            }
        }

        public string Comment
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Reads the live text box, so an untouched box yields an empty string rather than
                // null.
                return commentTextBox.Text;
            }
        }

        public bool TakeScreenshot
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return screenshotCheckBox.Checked;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            // Base disposal runs whether or not disposing is true; only the managed components
            // container is released conditionally.
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            titleLabel = new Label { Dock = DockStyle.Top, Height = 30, Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold), Text = "WISCE" };
            feedbackLabel = new Label { Dock = DockStyle.Top, Height = 40, Text = "Tell us what you think of WISCE." };
            commentTextBox = new TextBox { Dock = DockStyle.Fill, Multiline = true };
            screenshotCheckBox = new CheckBox { Text = "Attach a screenshot", AutoSize = true, Location = new System.Drawing.Point(8, 10) };
            sendButton = new Button { Text = "Send", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(230, 6) };
            cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(312, 6) };
            panel = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            panel.Controls.AddRange(new Control[] { screenshotCheckBox, sendButton, cancelButton });
            Controls.AddRange(new Control[] { commentTextBox, panel, feedbackLabel, titleLabel });
            sendButton.Click += sendButton_Click;
            screenshotCheckBox.CheckedChanged += screenshotCheckBox_CheckedChanged;
            Load += FeedbackReport_Load;
            AcceptButton = sendButton;
            CancelButton = cancelButton;
            ClientSize = new System.Drawing.Size(400, 260);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "WISCE feedback";
        }

        #region IReportForm Members

        /// <summary>
        /// Because this is an explicit interface member, a FeedbackReport reference calls
        /// Form.ShowDialog, and only an IReportForm reference reaches this method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        DialogResult IReportForm.ShowDialog()
        {
            return ShowDialog();
        }

        #endregion
    }
}
