/*
 * The track bar a slider widget shows.
 */
using System.Windows.Forms;

namespace Miratia.WISCE.UI.Views.Diagram.Widgets
{
    public class CustomTrackBar : TrackBar
    {
    }
}
