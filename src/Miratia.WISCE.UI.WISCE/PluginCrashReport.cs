/*
 * Defines a modal report form for a failure inside one named plugin. It has send and close
 * buttons, a screenshot check box, a comment box, and three option radio buttons. Callers use it
 * as an IReportForm, show it through the interface's ShowDialog, and then read Status, Comment and
 * TakeScreenshot.
 */
using System;
using Miratia.WISCE.Common;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace Miratia.WISCE.UI.WISCE
{
    public class PluginCrashReport : Form, IReportForm
    {
        private System.ComponentModel.IContainer components;
        private Button sendButton;
        private Button closeButton;
        private CheckBox screenshotCheckBox;
        private Panel panel;
        private TextBox commentTextBox;
        /// <summary>
        /// Radio buttons that share a parent container are mutually exclusive by default, so at
        /// most one of these three options is checked at a time.
        /// </summary>
        private RadioButton firstOptionRadioButton;
        private RadioButton secondOptionRadioButton;
        private RadioButton thirdOptionRadioButton;
        private Label commentLabel;
        private Label titleLabel;
        private Label pluginLabel;
        private Label messageLabel;

        /// <summary>
        /// This is the class's only constructor, so every instance must be created with a plugin
        /// name; there is no parameterless form for the designer path used by the other report
        /// forms.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PluginCrashReport(string pluginName)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void sendButton_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void PluginCrashReport_Load(object sender, EventArgs e)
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
            return base.ProcessCmdKey(ref msg, keyData);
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
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
        }

        #region IReportForm Members

        /// <summary>
        /// This is an explicit interface member, so it runs only through an IReportForm reference;
        /// a PluginCrashReport reference gets Form.ShowDialog.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        DialogResult IReportForm.ShowDialog()
        {
            return default(DialogResult);
        }

        #endregion
    }
}
