using System.Drawing;
using Miratia.WISCE.Common;
using Miratia.WISCE.DTOs;
using Miratia.WISCE.Entities;
using Miratia.WISCE.UI.Views.Diagram.Styling;

namespace Miratia.WISCE.UI.Views.Diagram
{
    /// <summary>
    /// Implementation for the welcome diagram
    /// </summary>
	public class DiagramView : BaseBlockView
    {
        /// <summary>
        /// Spacing of the grid lines
        /// </summary>
        const int GRID_SIZE = 20;

        /// <summary>
        /// True if the diagram does not contain any entries
        /// </summary>
        public bool IsEmpty { get; set; }

        /// <summary>
        /// True if the gridlines to be drawn
        /// </summary>
        public bool DrawGridLines { get; set; }

        /// <summary>
        /// Draws the view
        /// </summary>
        /// <param name="state"></param>
        /// <param name="graphics"></param>
        /// <param name="flags"></param>
        protected override void Draw(Graphics graphics, VisualState state, DrawingFlags flags)
        {
            if (Canvas == null)
                return;
            Rectangle bounds = Canvas.ClientRectangle;
            Style style = Style.DefaultDiagram;
            graphics.FillRectangle(style.Fill[VisualState.Normal].GetBrush(bounds), bounds);
            if (DrawGridLines)
            {
                Pen pen = style.Draw[VisualState.None].Pen;
                for (int x = GRID_SIZE; x < bounds.Right; x += GRID_SIZE)
                    graphics.DrawLine(pen, x, bounds.Top, x, bounds.Bottom);
                for (int y = GRID_SIZE; y < bounds.Bottom; y += GRID_SIZE)
                    graphics.DrawLine(pen, bounds.Left, y, bounds.Right, y);
            }
            string message = Miratia.WISCE.UI.Views.Properties.Resources.EmptyDiagramMessage;
            if (IsEmpty && message != null)
            {
                TextStyle text = style.Text[VisualState.Normal];
                graphics.DrawString(message, text.Font, text.Brush, bounds, text.Format);
            }
        }
    }
}
