/*
 * A label that draws its text anti-aliased (used on the splash screen).
 */
using System.Drawing.Text;
using System.Windows.Forms;

namespace Miratia.WISCE.UI.Views.CustomControls
{
    public class SmoothLabel : Label
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            base.OnPaint(e);
        }
    }
}
