/*
 * Defines a modal crash report form with send and cancel buttons, a screenshot check box, and a
 * labelled comment box; made for an exception, it names the error. Callers obtain it as an IReportForm, show it through the interface's
 * ShowDialog, and afterwards read Status, Comment and TakeScreenshot.
 */
using System;
using Miratia.WISCE.Common;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace Miratia.WISCE.UI.WISCE
{
    public class CrashReport : Form, IReportForm
    {
        private System.ComponentModel.IContainer components;
        private Button sendButton;
        private Button cancelButton;
        private CheckBox screenshotCheckBox;
        private Label titleLabel;
        private Label messageLabel;
        private Panel panel;
        private TextBox commentTextBox;
        private Label commentLabel;

        /// <summary>
        /// InitializeComponent builds the designer controls, so it must run before any control
        /// field such as commentTextBox or screenshotCheckBox is used.
        /// </summary>
        public CrashReport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The form for the error that happened; it shows the error's type and message.
        /// </summary>
        public CrashReport(Exception exception)
            : this()
        {
            if (exception != null)
            {
                mscrashtype = exception.GetType().Name;
                mscrashmessage = exception.Message;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void sendButton_Click(object sender, EventArgs e)
        {
            mslastReportStatus = ReportStatus.Send;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void CrashReport_Load(object sender, EventArgs e)
        {
            mslastReportStatus = ReportStatus.Cancelled;
            if (mscrashmessage != null)
                messageLabel.Text = "An error occurred in WISCE: " + mscrashtype + ": " + mscrashmessage;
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
                return mslastReportStatus;
            }
        }

        public string Comment
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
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
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            titleLabel = new Label { Dock = DockStyle.Top, Height = 30, Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold), Text = "WISCE" };
            messageLabel = new Label { Dock = DockStyle.Top, Height = 40, Text = "An error occurred in WISCE. The details have been written to the log; add a comment and send the report." };
            commentTextBox = new TextBox { Dock = DockStyle.Fill, Multiline = true };
            screenshotCheckBox = new CheckBox { Text = "Attach a screenshot", AutoSize = true, Location = new System.Drawing.Point(8, 10) };
            sendButton = new Button { Text = "Send", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(230, 6) };
            cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(312, 6) };
            panel = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            panel.Controls.AddRange(new Control[] { screenshotCheckBox, sendButton, cancelButton });
            Controls.AddRange(new Control[] { commentTextBox, panel, messageLabel, titleLabel });
            commentLabel = new Label { Dock = DockStyle.Top, Height = 20, Text = "Comment:" };
            Controls.Add(commentLabel);
            commentLabel.BringToFront();
            commentTextBox.BringToFront();
            sendButton.Click += sendButton_Click;
            screenshotCheckBox.CheckedChanged += screenshotCheckBox_CheckedChanged;
            Load += CrashReport_Load;
            AcceptButton = sendButton;
            CancelButton = cancelButton;
            ClientSize = new System.Drawing.Size(400, 260);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "WISCE crash report";
        }

        #region IReportForm Members

        /// <summary>
        /// This is an explicit implementation, so it is reached only through an IReportForm
        /// reference; calling ShowDialog on a variable typed CrashReport gets Form.ShowDialog
        /// instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        DialogResult IReportForm.ShowDialog()
        {
            return ShowDialog();
        }

        #endregion
    }
}
