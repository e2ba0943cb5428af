/*
 * Holds fixed recipient lists, a licence file name and a registry key path beside per-report
 * fields, and exposes crash-report, feedback, log-archive and operating-system information entry
 * points. SendCrashReport and SendFeedback show the report form; when the user sends, the report
 * (type, comment, version, operating system and, for a crash, the exception) is mailed with the
 * log archive through System.Net.Mail, delivered as WISCE.exe's configuration
 * (system.net/mailSettings) says.
 */
namespace Miratia.WISCE.UI.WISCE
{
    using System;
    using System.Configuration;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.IO.Compression;
    using System.Net.Configuration;
    using System.Net.Mail;
    using System.Text;
    using System.Windows.Forms;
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
        private ReportType reportType;
        private string category;
        private string description;
        private string responseEmail;
        private string attachmentPath;
        private string screenshotPath;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WISCEReport()
        {
        }

        /// <summary>
        /// The text the caller hands on with the report (for a crash, the exception's details)
        /// </summary>
        private string ReportBody
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return details;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                details = value;
            }
        }

        private Exception ReportedException
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return reportedException;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                reportedException = value;
            }
        }

        protected string ScreenshotFile
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return screenshotPath;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                screenshotPath = value;
            }
        }

        private string AttachmentFile
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return attachmentPath;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                attachmentPath = value;
            }
        }

        private ReportType CurrentReportType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return reportType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                reportType = value;
            }
        }

        /// <summary>
        /// The mail's subject; set when the report is built.
        /// </summary>
        private string Summary
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return summary;
            }
        }

        /// <summary>
        /// The user's comment
        /// </summary>
        private string Description
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return description;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                description = value;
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

        /// <summary>
        /// The addresses of the current report type, comma separated
        /// </summary>
        private string Recipients
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return String.Join(",", CurrentReportType == ReportType.Feedback ? FeedbackRecipients : CrashReportRecipients);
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
        /// The report's text: type, version, operating system, the user's comment and the body
        /// handed on; also sets the subject.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string BuildReport()
        {
            summary = "WISCE " + CurrentReportType + " report";
            if (ReportedException != null)
                summary += ": " + ReportedException.Message;
            StringBuilder report = new StringBuilder();
            report.AppendLine("Report type: " + CurrentReportType);
            report.AppendLine("Version: " + GetSoftwareVersion());
            report.Append("Operating system: " + GetOSInfoString());
            report.AppendLine("Comment: " + Description);
            if (ReportBody != null)
                report.AppendLine().AppendLine(ReportBody);
            return report.ToString();
        }

        /// <summary>
        /// Shows the crash report form for the exception; true when the user chose to send it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SendCrashReport(Exception exception, bool closeApp)
        {
            ReportedException = exception;
            CurrentReportType = ReportType.Crash;
            SendReport(GetExceptionMessage(exception), true);
            if (closeApp)
                System.Windows.Forms.Application.Exit();
            return Summary != null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SendFeedback()
        {
            CurrentReportType = ReportType.Feedback;
            SendReport(null, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SendReport(string text, bool showDialog)
        {
            SendReport(text, showDialog, false);
        }

        /// <summary>
        /// With showDialog the user first sees the report form and may cancel; the report is then
        /// mailed in the background. A silent report tells the user nothing when sending fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SendReport(string text, bool showDialog, bool silent)
        {
            bool screenshot = false;
            if (showDialog)
            {
                IReportForm form = CurrentReportType == ReportType.Feedback ? (IReportForm)new FeedbackReport() : new CrashReport(ReportedException);
                using ((Form)form)
                    form.ShowDialog();
                if (form.Status != ReportStatus.Send)
                    return;
                Description = form.Comment;
                screenshot = form.TakeScreenshot;
            }
            ReportBody = text;
            Logging.Log("Sending " + CurrentReportType + " report to " + Recipients + "\n");
            CreateLogArchive(Path.Combine(Path.GetTempPath(), "WISCE Report"), screenshot);
            string body = BuildReport();
            MailMessage message = new MailMessage(SupportAddress, Recipients, Summary, body);
            message.Attachments.Add(new Attachment(new MemoryStream(File.ReadAllBytes(AttachmentFile)), Path.GetFileName(AttachmentFile)));
            SmtpClient client = CreateMailClient();
            client.SendCompleted += OnReportSent;
            client.SendAsync(message, silent);
        }

        /// <summary>
        /// A client set up from the mail settings of WISCE.exe's configuration; a relative pickup
        /// folder lies beside the configuration file.
        /// </summary>
        private static SmtpClient CreateMailClient()
        {
            System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(typeof(WISCEReport).Assembly.Location);
            SmtpSection smtp = ((MailSettingsSectionGroup)config.GetSectionGroup("system.net/mailSettings")).Smtp;
            SmtpClient client = new SmtpClient { DeliveryMethod = smtp.DeliveryMethod };
            if (smtp.DeliveryMethod == SmtpDeliveryMethod.SpecifiedPickupDirectory)
            {
                client.PickupDirectoryLocation = Path.Combine(Path.GetDirectoryName(config.FilePath), smtp.SpecifiedPickupDirectory.PickupDirectoryLocation);
                Directory.CreateDirectory(client.PickupDirectoryLocation);
            }
            else
            {
                client.Host = smtp.Network.Host;
                client.Port = smtp.Network.Port;
            }
            return client;
        }

        /// <summary>
        /// Completion of the mail: logs the outcome and, unless the report is silent, tells the
        /// user when it failed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnReportSent(object sender, AsyncCompletedEventArgs e)
        {
            ((SmtpClient)sender).Dispose();
            if (e.Error == null)
            {
                Logging.Log(CurrentReportType + " report sent\n");
                return;
            }
            Logging.Error(CurrentReportType + " report not sent: " + e.Error.Message + "\n");
            if (!(bool)e.UserState)
                MessageBox.Show("The report could not be sent: " + e.Error.Message, "WISCE", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Puts the log, the licence file and, when asked, a screenshot into one zip archive in
        /// directory; it becomes the report's attachment.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateLogArchive(string directory, bool attachScreenshot)
        {
            Directory.CreateDirectory(directory);
            if (attachScreenshot)
            {
                // the windows the report form covered repaint first
                Application.DoEvents();
                Rectangle bounds = Screen.PrimaryScreen.Bounds;
                using (Bitmap bitmap = new Bitmap(bounds.Width, bounds.Height))
                {
                    using (Graphics graphics = Graphics.FromImage(bitmap))
                        graphics.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
                    ScreenshotFile = Path.Combine(directory, "Screenshot.png");
                    bitmap.Save(ScreenshotFile, ImageFormat.Png);
                }
            }
            logArchivePath = Path.Combine(directory, "WISCELogs.zip");
            using (ZipArchive archive = new ZipArchive(File.Create(logArchivePath), ZipArchiveMode.Create))
            {
                foreach (string file in GetReportFileList(directory, attachScreenshot))
                {
                    // the log stays open for writing
                    using (Stream source = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    using (Stream entry = archive.CreateEntry(Path.GetFileName(file)).Open())
                        source.CopyTo(entry);
                }
            }
            AttachmentFile = logArchivePath;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected List<string> GetReportFileList(string directory, bool attachScreenshot)
        {
            List<string> files = new List<string>();
            Logging.FlushLog();
            if (File.Exists(Logging.LogFileName))
                files.Add(Logging.LogFileName);
            string licence = Path.Combine(Miratia.WISCE.Licence.LicenseManager.TrustedStoragePath, LicenceFileName);
            if (File.Exists(licence))
                files.Add(licence);
            if (attachScreenshot)
                files.Add(ScreenshotFile);
            return files;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetSoftwareVersion()
        {
            return System.Diagnostics.FileVersionInfo.GetVersionInfo(typeof(WISCEReport).Assembly.Location).FileVersion;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetExceptionMessage(Exception e)
        {
            return e == null ? "Unknown error" : e.ToString();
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
