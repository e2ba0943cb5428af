/*
 * A message dialog with an OK button and a suppress check box, whose size follows the length of
 * its message. Half a second after it is shown, a one-shot timer measures the text with an
 * auto-sized label and resizes and recentres the form. Ticking the box stores true in its Tag and
 * removes the control box, so the dialog can then only be closed with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Miratia.WISCE.UI.Views.PopUps
{
    /// <summary>
    /// Message box which has a "Check to suppress" box.
    /// </summary>
    public partial class MessageBoxCheck : Form
    {
        /// <summary>
        /// Once set, no later tick resizes the form.
        /// </summary>
        private bool _maxReached;
        private string _message;
        /// <summary>
        /// The constructor stores this list reference as given. Ticking the box adds the message to
        /// it, so the caller can tell the message is to be suppressed.
        /// </summary>
        private List<string> _suppressedContents;

        private System.ComponentModel.IContainer components = null;
        private Button btnOk;
        private CheckBox chkIgnore;
        private Label lblMessage;
        private Timer tmrResize;

        public MessageBoxCheck(string title, string message, List<string> suppressedContents)
        {
            InitializeComponent();
            lblMessage.Text = message;

            Text = title;
            _message = message;
            _suppressedContents = suppressedContents;
        }

        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        public List<string> SuppressedContents
        {
            get { return _suppressedContents; }
            set { _suppressedContents = value; }
        }

        //Starts the timer which sizes the form once it has been shown.
        protected override void OnShown(EventArgs e)
        {
            // Sizing is delayed until the form is on screen. The tick handler disables the timer,
            // so sizing runs once per show.
            tmrResize.Interval = 500;
            tmrResize.Enabled = true;
        }

        private void OnIgnoreCheckedChanged(object sender, EventArgs e)
        {
            if (chkIgnore.Checked)
            {
                // The Tag carries a bool that callers can read after the dialog closes to learn
                // whether the box was ticked.
                chkIgnore.Tag = true;
                if (_suppressedContents != null && !_suppressedContents.Contains(_message))
                    _suppressedContents.Add(_message);
                ControlBox = false;
            }
            else
            {
                chkIgnore.Tag = false;
                if (_suppressedContents != null)
                    _suppressedContents.Remove(_message);
                ControlBox = true;
            }
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            //Use Timer to only call once.
            tmrResize.Enabled = false;
            tmrResize.Stop();

            if (!_maxReached)
            {
                // An off-screen auto-sized label with the same font and text gives the natural
                // size of the message without changing lblMessage.
                Label tmpNew = new Label();
                tmpNew.SuspendLayout();
                tmpNew.AutoSize = true;
                tmpNew.Font = lblMessage.Font;
                tmpNew.Text = lblMessage.Text;
                tmpNew.ResumeLayout();
                // Labels 171 pixels or taller get the fixed 491 by 247 size, and in this branch
                // the form is not recentred.
                if (tmpNew.Height >= 171)
                {
                    Size = new Size(491, 247);
                    _maxReached = true;
                }
                else
                {
                    // Heights from 143 to 170 get the same fixed size, followed by recentring.
                    if (tmpNew.Height >= 143)
                    {
                        Height = 247;
                        Width = 491;
                        _maxReached = true;
                    }
                    else
                    {
                        // The form grows by the label's size beyond 150 by 15. For example, a 200
                        // by 30 label gives a width of 401 and a height of 158. A label narrower
                        // than 150 makes the form narrower than 351.
                        Height = 143 + (tmpNew.Height - 15);
                        Width = 351 + (tmpNew.Width - 150);
                    }

                    CenterToParent();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
