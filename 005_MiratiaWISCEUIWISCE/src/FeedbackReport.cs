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
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void FeedbackReport_Load(object sender, EventArgs e)
        {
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
            return true;
        }

        public ReportStatus Status
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(ReportStatus);
            }
        }

        public string Comment
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        public bool TakeScreenshot
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
        }

        #region IReportForm Members

        /// <summary>
        /// Because this is an explicit interface member, a FeedbackReport reference calls
        /// Form.ShowDialog, and only an IReportForm reference reaches this method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        DialogResult IReportForm.ShowDialog()
        {
            return default(DialogResult);
        }

        #endregion
    }
}
