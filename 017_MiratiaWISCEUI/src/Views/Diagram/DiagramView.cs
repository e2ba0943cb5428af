using System.Drawing;
using Miratia.WISCE.Common;
using Miratia.WISCE.DTOs;
using Miratia.WISCE.Entities;

namespace Miratia.WISCE.UI.Views.Diagram
{
    /// <summary>
    /// Implementation for the welcome diagram
    /// </summary>
	public class DiagramView : BaseBlockView
    {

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
        }
    }
}
