using Miratia.WISCE.Common.ICore;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Miratia.WISCE.Core;
using Miratia.WISCE.Common;
using System.Threading;
using Miratia.WISCE.UI.Views.CustomControls;
using System.Runtime.CompilerServices;

namespace Miratia.WISCE.UI.WISCE
{
    public class SplashScreen : Form, ISubscriber
    {
        string _Name;
        private MessageHandler _OnMessage;
        private string _Copyright;
        private int _CopyrightDate;
        string date = "";

        private IContainer components;
        private ProgressBar progressBar;
        /// <summary>
        /// DoWork runs on a thread-pool thread and must not touch controls; RunWorkerCompleted is
        /// raised back on the UI thread when the worker was started from that thread.
        /// </summary>
        private BackgroundWorker GUI;
        private SmoothLabel titleLabel;
        private SmoothLabel versionLabel;
        private SmoothLabel copyrightLabel;
        private SmoothLabel statusLabel;
        private SmoothLabel dateLabel;
        /// <summary>
        /// A Windows Forms Timer ticks through the message loop on the UI thread, so its handler
        /// may update labels and the progress bar directly.
        /// </summary>
        private System.Windows.Forms.Timer timer;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SplashScreen()
            : base()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Bitmap GetSplashImage()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SplashScreen_Load(object sender, EventArgs e)
        {
        }

        #region ISubscriber Members

        /// <summary>
        /// The ISubscriber members are implemented explicitly, so they are reachable only through
        /// an ISubscriber reference, not through a SplashScreen variable.
        /// </summary>
        object ISubscriber.Owner
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        string ISubscriber.Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        MessageHandler ISubscriber.OnMessage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        void GUI_DoWork(object sender, DoWorkEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void GUI_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// If this is raised on the worker thread, any label or progress-bar update made from it
        /// must be marshalled to the UI thread with Invoke or BeginInvoke.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void WISCECore_OnPluginDisplayMessage(object sender, ITopicMessage message)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void timer_Tick(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
        }
    }
}
