/*
 * Stand-in for Wizard.UI's WizardSheet, the form that holds the wizard pages. Each page is made when
 * it is reached and shown in turn; a page is left through Next or Finish unless a handler cancels,
 * or through the DialogResult it gives its Finish button, and leaving the last page closes the
 * sheet with that result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Wizard.UI
{
    public class WizardSheet : Form
    {
        private readonly Func<InternalWizardPage>[] pages;
        private int index = -1;

        public WizardSheet(params Func<InternalWizardPage>[] pages)
        {
            this.pages = pages;
            ClientSize = new Size(500, 360);
            FormBorderStyle = FormBorderStyle.FixedDialog;
        }

        public InternalWizardPage CurrentPage { get; private set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            NextPage();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if ((DialogResult == DialogResult.OK || DialogResult == DialogResult.Yes) && index < pages.Length - 1)
            {
                // the next page comes once the page being left has finished its handlers
                e.Cancel = true;
                DialogResult = DialogResult.None;
                BeginInvoke(new MethodInvoker(NextPage));
            }
            base.OnFormClosing(e);
        }

        private void NextPage()
        {
            if (CurrentPage != null)
            {
                Controls.Remove(CurrentPage);
                CurrentPage.Dispose();
            }
            CurrentPage = pages[++index]();
            Controls.Add(CurrentPage);
        }
    }
}
