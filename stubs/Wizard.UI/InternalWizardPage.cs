/*
 * Stand-in for the Wizard.UI library (Wizard.UI.InternalWizardPage), which NuGet does not serve.
 * Only what the measurement wizard pages use: a page control carrying its own Back, Next and
 * Finish buttons, the AllowNext/AllowCancel switches, and the WizardNext/WizardFinish events that
 * a handler may cancel. Finish carries its DialogResult to the form holding the page; on a
 * WizardSheet a Next or Finish that no handler cancels leaves the page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Wizard.UI
{
    public class InternalWizardPage : UserControl
    {
        protected Button buttonBack;
        protected Button buttonNext;
        protected Button finishButton;

        public event CancelEventHandler WizardNext;
        public event CancelEventHandler WizardFinish;

        public InternalWizardPage()
        {
            buttonBack = new Button { Text = "< &Back", Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            buttonNext = new Button { Text = "&Next >", Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            finishButton = new Button { Text = "&Finish", Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Size = new Size(500, 360);
            buttonBack.Location = new Point(Width - 255, Height - 31);
            buttonNext.Location = new Point(Width - 170, Height - 31);
            finishButton.Location = new Point(Width - 85, Height - 31);
            buttonNext.Click += (s, e) => Raise(WizardNext, s);
            finishButton.Click += (s, e) => Raise(WizardFinish, s);
            Controls.AddRange(new Control[] { buttonBack, buttonNext, finishButton });
        }

        public bool AllowNext
        {
            get { return buttonNext.Enabled; }
            set { buttonNext.Enabled = value; }
        }

        public bool AllowCancel { get; set; } = true;

        private void Raise(CancelEventHandler handler, object sender)
        {
            CancelEventArgs e = new CancelEventArgs();
            if (handler != null)
                handler(this, e);
            Form form = FindForm();
            if (e.Cancel && form != null)
                form.DialogResult = DialogResult.None;
            else if (form is WizardSheet && ((Button)sender).DialogResult == DialogResult.None)
                form.DialogResult = DialogResult.OK;
        }
    }
}
