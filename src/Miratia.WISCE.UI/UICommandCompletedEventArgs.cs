/*
 * Arguments of UICommandBase.RunCompleted: whether the finished run was cancelled.
 */
using System;

namespace Miratia.WISCE.UI
{
    public delegate void UICommandCompletedEventHandler(object sender, UICommandCompletedEventArgs e);

    public class UICommandCompletedEventArgs : EventArgs
    {
        public UICommandCompletedEventArgs(bool cancelled)
        {
            Cancelled = cancelled;
        }

        public bool Cancelled { get; private set; }
    }
}
