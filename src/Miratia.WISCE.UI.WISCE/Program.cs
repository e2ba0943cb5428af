/*
 * Runs the application's start-up and shutdown in a fixed order inside Main. Exception handlers,
 * visual-style settings and the licence check come first. Then the log is opened and headed with
 * the entry assembly's name, file version and OS details, with LoadLibraries run inside that
 * banner. The core's prompt, query, print and message-box callbacks are pointed at static methods
 * of the main view before the splash screen is shown modally. Only after the splash screen closes
 * is the main window run, and once that window closes, CleanUp and the entitlement save run and
 * the log is closed last.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Miratia.WISCE.Core;
using Miratia.WISCE.Common;
using Miratia.WISCE.Licence;
using Miratia.WISCE.Entities;

namespace Miratia.WISCE.UI.WISCE
{
    /// <summary>
    /// System.ComponentModel.LicenseManager.Validate reads this attribute to find the licence
    /// provider for Program; if that provider grants no licence, Validate throws LicenseException
    /// and start-up stops.
    /// </summary>
    [System.ComponentModel.LicenseProvider(typeof(LicenseManager.Provider))]
    public static class Program
    {
        [STAThread]
        static void Main()
        {
            {
                {
                    {
						// Add the event handler for handling UI thread exceptions to the event.
                        Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);

                        // Set the unhandled exception mode to force all Windows Forms errors to go through
                        // our handler.
                        Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);

                        // Add the event handler for handling non-UI thread exceptions to the event.
                        AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                        // Both calls must come before the first form or control is created,
                        // because SetCompatibleTextRenderingDefault throws
                        // InvalidOperationException once a window exists; they therefore stay
                        // ahead of the splash screen.
                        Application.EnableVisualStyles();
                        Application.SetCompatibleTextRenderingDefault(false);
						// No message loop runs yet, so a licence failure here reaches the
						// AppDomain handler rather than Application.ThreadException.
						System.ComponentModel.LicenseManager.Validate(typeof(Program));

                        // AssemblyResolve fires only after normal probing fails to find an
                        // assembly; hooking it here puts every later load, including those made
                        // during LoadLibraries and the splash screen, through the handler.
                        AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
                        // On .NET 4.0, a faulted task whose exception was never observed ends the
                        // process when it is finalized, unless this event marks the exception
                        // observed.
                        System.Threading.Tasks.TaskScheduler.UnobservedTaskException += new EventHandler<System.Threading.Tasks.UnobservedTaskExceptionEventArgs>(TaskScheduler_UnobservedTaskException);

                        Logging.InitLog("--------------------WISCE™ Log--------------------", false);

                        Assembly assembly = Assembly.GetEntryAssembly();
                        FileVersionInfo fileVersion = FileVersionInfo.GetVersionInfo(assembly.Location);
                        Logging.Log("======================================================================\n");
                        Logging.Log(String.Format("                      {0:s} version {1:s}\n", assembly.GetName().Name, fileVersion.FileVersion));
                        Logging.Log(@"       " + WISCEReport.GetOSInfoString());
                        LoadLibraries();
                        if (WISCECore.IsMiratiaMachine())
                        {
                            Logging.Log("                  *** Miratia Internal Machine ***\n");
                        }
                        Logging.Log("======================================================================\n\n");

                        // These callbacks are set before the splash screen, so code the core runs
                        // while the splash screen is shown can already reach the UI; the += would
                        // add a second handler if this block ever ran twice.
                        WISCECore.Data.PromptDelegate = new PromptHandler(WISCEAppView.Prompt);
                        WISCECore.Data.QueryDelegate = new QueryHandler(WISCEAppView.Query);
                        WISCECore.Data.PrintDelegate = new PrintHandler(WISCEAppView.Print);
                        WISCECore.Data.QueryPrintDelegate = new QueryPrintHandler(WISCEAppView.QueryPrint);
                        WISCECore.Data.MessageBoxCheckDelegate = new MessageBoxCheckHandler(WISCEAppView.DisplayMessageBoxCheck);
                        WISCECore.Data.OnPluginInstantiated += new WISCECore.PluginInstantiated(Data_OnPluginInstantiated);

                        SplashScreen sp = new SplashScreen();
                        // ShowDialog runs its own modal message loop and blocks until the splash
                        // screen closes itself, so the main window is created only afterwards.
                        sp.ShowDialog();

                        // Application.Run blocks until the main view closes; with CatchException
                        // mode, UI-thread exceptions go to the ThreadException handler and the
                        // loop keeps running.
                        Application.Run(new WISCEAppView(AppEntity.Default));

                        // These shutdown steps run only once Run returns, so an exception that
                        // escapes Run skips CleanUp, the entitlement save and the log close.
                        CleanUp();

                        LicenseManager.StoreEntitlementSettings();

                        if (Logging.IsOpen)
                        {
                            Logging.CloseLog("--------------------Closing WISCE™--------------------");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// LoadLibrary returns IntPtr.Zero on failure, and each successful call adds a reference
        /// that one FreeLibrary call releases.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern IntPtr LoadLibrary(string dllToLoad);

        [DllImport("kernel32.dll")]
        private static extern bool FreeLibrary(IntPtr hModule);

        [MethodImpl(MethodImplOptions.NoInlining)]
        static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void Data_OnPluginInstantiated(object plugin)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            ShowCrashReport(e.Exception);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            ShowCrashReport(e.ExceptionObject as Exception);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void TaskScheduler_UnobservedTaskException(object sender, System.Threading.Tasks.UnobservedTaskExceptionEventArgs e)
        {
            Logging.Error(e.Exception.ToString());
            e.SetObserved();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ShowCrashReport(Exception ex)
        {
            Logging.Error(ex == null ? "Unknown error" : ex.ToString());
            // Without a valid licence the program says so and ends.
            if (ex is System.ComponentModel.LicenseException)
            {
                MessageBox.Show(ex.Message, "WISCE licence", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(1);
            }
            new WISCEReport().SendCrashReport(ex, false);
        }

        private static string _RegKeyPath = @"HKEY_LOCAL_MACHINE\SOFTWARE\Miratia Microelectronics\WISCE";

        /// <summary>
        /// IntPtr.Zero marks a library as not loaded, which is the same value LoadLibrary returns
        /// on failure, so only non-zero handles should be passed to FreeLibrary.
        /// </summary>
        private static IntPtr _LibraryMMReceive = IntPtr.Zero;
        private static IntPtr _LibraryMMLookup = IntPtr.Zero;
        private static IntPtr _LibrarySMFramework = IntPtr.Zero;
        private static IntPtr _LibraryLogging = IntPtr.Zero;
        private static IntPtr _LibraryImporting = IntPtr.Zero;
        private static IntPtr _LibraryRPisoM = IntPtr.Zero;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LoadLibraries()
        {
            // The libraries are Windows DLLs: elsewhere none is loaded.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                Logging.Log("       Native libraries not loaded: not running on Windows\n");
                return;
            }
            _LibraryMMReceive = LoadLibrary("MMReceive.dll");
            _LibraryMMLookup = LoadLibrary("MMLookup.dll");
            _LibrarySMFramework = LoadLibrary("SMFramework.dll");
            _LibraryLogging = LoadLibrary("Logging.dll");
            _LibraryImporting = LoadLibrary("Importing.dll");
            _LibraryRPisoM = LoadLibrary("RPisoM.dll");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CleanUp()
        {
            foreach (IntPtr library in new[] { _LibraryMMReceive, _LibraryMMLookup, _LibrarySMFramework, _LibraryLogging, _LibraryImporting, _LibraryRPisoM })
            {
                if (library != IntPtr.Zero)
                    FreeLibrary(library);
            }
            AppEntity.Cleanup();
        }
    }
}
