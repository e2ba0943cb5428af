/*
 * Defines a modal crash report form with send and cancel buttons, a screenshot check box, and a
 * labelled comment box. Callers obtain it as an IReportForm, show it through the interface's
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

        [MethodImpl(MethodImplOptions.NoInlining)]
        void sendButton_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void CrashReport_Load(object sender, EventArgs e)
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
        /// This is an explicit implementation, so it is reached only through an IReportForm
        /// reference; calling ShowDialog on a variable typed CrashReport gets Form.ShowDialog
        /// instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        DialogResult IReportForm.ShowDialog()
        {
            return default(DialogResult);
        }

        #endregion
    }
}
