using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Miratia.WISCE.UI.WISCE;
using Xunit;
using ProductLicence = Miratia.WISCE.Licence.LicenseManager;

namespace Miratia.WISCE.Tests.Program
{
    public class ReportAndLicenceDialogTests
    {
        [Fact]
        public void ActivationThroughTheDialogIsRefusedAndNeedsACode()
        {
            string report = null;
            bool activateWithoutCode = true;
            using (ActivateFeatures dialog = new ActivateFeatures())
            {
                // the refusal is shown in a message box titled as a failure; once it is closed, so is the dialog
                const string failed = "License Activation Failed";
                WhenOpen(form => form.Text == failed, box => box.Close());
                WhenOpen(form => form == dialog && Field<TextBox>(dialog, "txtActivCodeReport").Text.Contains(failed)
                    && !Application.OpenForms.Cast<Form>().Any(open => open.Text == failed), form => form.Close());
                dialog.Shown += (s, e) =>
                {
                    activateWithoutCode = Field<Button>(dialog, "btnActivateCode").Enabled;
                    Field<TextBox>(dialog, "txtLicenseCodeToActivate").Text = "ABCD-1234, EFGH-5678";
                    Field<Button>(dialog, "btnActivateCode").PerformClick();
                };
                Application.Run(dialog);
                report = Field<TextBox>(dialog, "txtActivCodeReport").Text;
            }
            Assert.False(activateWithoutCode);
            Assert.Contains("No licence runtime is available.", report);
            Assert.False(ProductLicence.IsLicenceValid());
        }

        [Fact]
        public void AFeedbackReportIsMailedWithItsCommentAndLogArchive()
        {
            string comment = "Feedback " + Guid.NewGuid();
            WhenOpen(form => form is FeedbackReport, form =>
            {
                Field<TextBox>(form, "commentTextBox").Text = comment;
                Field<Button>(form, "sendButton").PerformClick();
            });
            new WISCEReport().SendFeedback();

            // WISCE.exe's config puts the mail into the pickup folder beside it
            string folder = Path.Combine(Path.GetDirectoryName(typeof(WISCEReport).Assembly.Location), "Mail");
            string mail = null;
            for (int i = 0; i < 100 && mail == null; i++)
            {
                Thread.Sleep(100);
                mail = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.eml").Select(File.ReadAllText).FirstOrDefault(text => text.Contains(comment)) : null;
            }
            Assert.NotNull(mail);
            Assert.Contains("To: automation@vendor.example, electronics.team@vendor.example, emulation@vendor.example", mail);
            string archive = Regex.Match(mail, @"filename=WISCELogs\.zip\s+([A-Za-z0-9+/=\s]+?)\s*--").Groups[1].Value;
            Assert.Contains(Path.GetFileName(Logging.LogFileName), Encoding.ASCII.GetString(Convert.FromBase64String(archive)));
        }

        [Fact]
        public void TheCrashReportNamesTheErrorAndCancelSendsNothing()
        {
            string shown = null;
            WhenOpen(form => form is CrashReport, form =>
            {
                shown = Field<Label>(form, "messageLabel").Text;
                Field<Button>(form, "cancelButton").PerformClick();
            });
            Assert.False(new WISCEReport().SendCrashReport(new InvalidOperationException("The chip stopped answering."), false));
            Assert.Contains("The chip stopped answering.", shown);
        }

        /// <summary>
        /// Acts on the first open form that matches, from the running message loop; after 15 s it
        /// closes every open form so that a test fails instead of waiting.
        /// </summary>
        static void WhenOpen(Func<Form, bool> match, Action<Form> act)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            int ticks = 0;
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(match);
                if (form == null && ++ticks < 150)
                    return;
                timer.Dispose();
                if (form != null)
                    act(form);
                else
                    foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                        open.Close();
            };
            timer.Start();
        }

        static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(owner);
        }
    }
}
