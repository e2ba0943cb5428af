/*
 * Holds fixed recipient lists, a licence file name and a registry key path beside per-report
 * fields, and exposes crash-report, feedback, log-archive and operating-system information entry
 * points. SendCrashReport and SendFeedback show the report forms and log what the user sends;
 * GetOSInfoString describes the operating system. The other members return a constant or do
 * nothing, so a value set through a property is never returned by its getter.
 */
namespace Miratia.WISCE.UI.WISCE
{
    using System;
    using Miratia.WISCE.Core;
    using Miratia.WISCE.Common;
    using Miratia.WISCE.Entities;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using Miratia.WISCE.DTOs;

    public class WISCEReport
    {
        private const string SupportAddress = "support@vendor.example";
        /// <summary>
        /// Readonly fixes only the array reference; its elements could still be replaced in place.
        /// </summary>
        private readonly string[] CrashReportRecipients = new string[] { "automation@vendor.example" };
        /// <summary>
        /// These three addresses are never joined into the Recipients string by any shown member.
        /// </summary>
        private readonly string[] FeedbackRecipients = new string[] { "automation@vendor.example", "electronics.team@vendor.example", "emulation@vendor.example" };
        private const string LicenceFileName = "WISCE.license";
        /// <summary>
        /// Static but neither readonly nor const, so unlike its neighbours it could be reassigned
        /// at run time; no shown member reads it.
        /// </summary>
        private static string RegistryPath = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Miratia Microelectronics\\WISCE";
        private string logArchivePath;
        private Exception reportedException;
        private string summary;
        private string details;
        /// <summary>
        /// Keeps ReportType's default until assigned, and no shown member assigns it.
        /// </summary>
        private ReportType reportType;
        private string category;
        private string description;
        private string responseEmail;
        private string attachmentPath;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WISCEReport()
        {
        }

        private string ReportBody
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            // The setter discards value, so a later get still returns null.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        private Exception ReportedException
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

        protected string ScreenshotFile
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

        private string AttachmentFile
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

        /// <summary>
        /// Reports the enum default on every read, whatever was last set.
        /// </summary>
        private ReportType CurrentReportType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // default(ReportType) is the member whose underlying value is zero, or plain zero
                // if no such member is declared.
                return default(ReportType);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// Read-only, and returns null rather than the summary field.
        /// </summary>
        private string Summary
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        private string Description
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

        private string ResponseEmail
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

        private string Recipients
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

        private string MessageText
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

        /// <summary>
        /// Returns null, so no report text is assembled from the stored fields.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string BuildReport()
        {
            return null;
        }

        /// <summary>
        /// Shows the crash report form for the exception; true when the user chose to send it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SendCrashReport(Exception exception, bool closeApp)
        {
            reportedException = exception;
            reportType = ReportType.Crash;
            bool send = ShowReportForm(new CrashReport());
            if (closeApp)
                System.Windows.Forms.Application.Exit();
            return send;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SendFeedback()
        {
            reportType = ReportType.Feedback;
            ShowReportForm(new FeedbackReport());
        }

        /// <summary>
        /// Shows the form; when the user sends, the comment goes to the log.
        /// </summary>
        private bool ShowReportForm(IReportForm form)
        {
            using ((System.Windows.Forms.Form)form)
                form.ShowDialog();
            if (form.Status != ReportStatus.Send)
                return false;
            Logging.Log(reportType + " report comment: " + form.Comment + "\n");
            return true;
        }

        /// <summary>
        /// Does not forward to the three-argument overload; both ignore text and their flags.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SendReport(string text, bool showDialog)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SendReport(string text, bool showDialog, bool silent)
        {
        }

        /// <summary>
        /// Its signature fits AsyncCompletedEventHandler, so it can be attached to an asynchronous
        /// completion event, but it does not inspect e.Error or e.Cancelled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnReportSent(object sender, AsyncCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Writes nothing into directory and leaves logArchivePath unset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateLogArchive(string directory, bool attachScreenshot)
        {
        }

        /// <summary>
        /// Callers must test for null before iterating, since no list is ever created.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected List<string> GetReportFileList(string directory, bool attachScreenshot)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetSoftwareVersion()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetExceptionMessage(Exception e)
        {
            return null;
        }

        /// <summary>
        /// The only public static member, callable without an instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetOSInfoString()
        {
            return Environment.OSVersion.VersionString + (Environment.Is64BitOperatingSystem ? " (64-bit)" : " (32-bit)") + "\n";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetWindowsCaption()
        {
            return null;
        }
    }
}
