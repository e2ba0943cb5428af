/*
 * The report forms' common face (crash, plugin crash and feedback), what became of a report, and
 * the kinds of report WISCEReport sends.
 */
using System.Windows.Forms;

namespace Miratia.WISCE.UI.WISCE
{
    public interface IReportForm
    {
        DialogResult ShowDialog();
        ReportStatus Status { get; }
        string Comment { get; }
        bool TakeScreenshot { get; }
    }

    public enum ReportStatus
    {
        NotSent,
        Send,
        Cancelled
    }

    public enum ReportType
    {
        Crash,
        PluginCrash,
        Feedback
    }
}
