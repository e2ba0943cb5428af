/*
 * Shows a borderless splash window with a randomly picked background image, product labels and a
 * cycling progress bar while start-up work runs on a background thread. Load fills the labels,
 * starts the UI timer and launches the BackgroundWorker, whose DoWork reads WISCECore.Data. When
 * that work ends, RunWorkerCompleted stops the timer, logs any error and closes the form. As an
 * ISubscriber, the form hands out a handler that posts incoming message text to the status label
 * through BeginInvoke.
 */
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
        /// <summary>
        /// Holds the short date string, formatted with the current culture, that Load copies into
        /// dateLabel.
        /// </summary>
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
            _Name = "SplashScreen";
            // The subscriber handler starts as the form's own method, and the
            // ISubscriber.OnMessage setter can replace it.
            _OnMessage = new MessageHandler(WISCECore_OnPluginDisplayMessage);
            _Copyright = "Miratia Microelectronics";
            // The year and date are taken once at construction, so they reflect when the form was
            // created, not when it is shown.
            _CopyrightDate = DateTime.Now.Year;
            date = DateTime.Now.ToShortDateString();
            InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Bitmap GetSplashImage()
        {
            Bitmap[] images = { Properties.Resources.Splash1, Properties.Resources.Splash2, Properties.Resources.Splash3, Properties.Resources.Splash4, Properties.Resources.Splash5 };
            // A new Random seeded from the clock is made on each call, and Next(5) returns 0 to 4,
            // so the index always falls inside the five-image array.
            return images[new Random().Next(images.Length)];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SplashScreen_Load(object sender, EventArgs e)
        {
            BackgroundImage = GetSplashImage();
            titleLabel.Text = Properties.Resources.WISCETitle;
            versionLabel.Text = Properties.Resources.VersionLabel + " " + Application.ProductVersion;
            copyrightLabel.Text = "Copyright © " + _CopyrightDate + " " + _Copyright;
            statusLabel.Text = Properties.Resources.StartingWISCE;
            dateLabel.Text = date;
            // The timer starts before the worker so the bar already moves while start-up work
            // runs.
            timer.Start();
            GUI.RunWorkerAsync();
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
                return this;
            }
        }

        string ISubscriber.Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _Name;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _Name = value;
            }
        }

        MessageHandler ISubscriber.OnMessage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _OnMessage;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _OnMessage = value;
            }
        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        void GUI_DoWork(object sender, DoWorkEventArgs e)
        {
            // The core starts on first use; its start-up runs here while the splash screen shows.
            e.Result = WISCECore.Data;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void GUI_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            timer.Stop();
            // e.Error holds an exception thrown in DoWork; it is logged and not rethrown, so the
            // splash closes whether start-up succeeded or failed, and e.Result, which would throw
            // here, is never read.
            if (e.Error != null)
                Logging.Error(e.Error.ToString());
            Close();
        }

        /// <summary>
        /// If this is raised on the worker thread, any label or progress-bar update made from it
        /// must be marshalled to the UI thread with Invoke or BeginInvoke.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void WISCECore_OnPluginDisplayMessage(object sender, ITopicMessage message)
        {
            // BeginInvoke needs a window handle, so messages that arrive before the handle exists
            // or after it is destroyed are dropped; Convert.ToString turns a null message into an
            // empty string.
            if (IsHandleCreated)
                BeginInvoke(new MethodInvoker(() => statusLabel.Text = Convert.ToString(message.Message)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void timer_Tick(object sender, EventArgs e)
        {
            // With the default range of 0 to 100, values run 0, 5 … 100, then (100 + 5) % 101
            // gives 4, so the bar wraps near zero and stays within range. At the 100 ms interval a
            // sweep takes about two seconds.
            progressBar.Value = (progressBar.Value + 5) % (progressBar.Maximum + 1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The timer is created with the components container, so the Dispose override releases it
        /// along with the form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            components = new Container();
            progressBar = new ProgressBar { Dock = DockStyle.Bottom, Height = 8 };
            GUI = new BackgroundWorker();
            titleLabel = new SmoothLabel { Location = new Point(20, 20), AutoSize = true, Font = new Font(Font.FontFamily, 20f, FontStyle.Bold), BackColor = Color.Transparent };
            versionLabel = new SmoothLabel { Location = new Point(24, 70), AutoSize = true, BackColor = Color.Transparent };
            copyrightLabel = new SmoothLabel { Location = new Point(24, 230), AutoSize = true, BackColor = Color.Transparent };
            statusLabel = new SmoothLabel { Location = new Point(24, 250), AutoSize = true, BackColor = Color.Transparent };
            dateLabel = new SmoothLabel { Location = new Point(380, 250), AutoSize = true, BackColor = Color.Transparent };
            timer = new System.Windows.Forms.Timer(components) { Interval = 100 };
            GUI.DoWork += GUI_DoWork;
            GUI.RunWorkerCompleted += GUI_RunWorkerCompleted;
            timer.Tick += timer_Tick;
            Controls.AddRange(new Control[] { titleLabel, versionLabel, copyrightLabel, statusLabel, dateLabel, progressBar });
            ClientSize = new Size(480, 280);
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            BackgroundImageLayout = ImageLayout.Stretch;
            Load += SplashScreen_Load;
        }
    }
}
