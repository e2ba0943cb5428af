/*
 * Represents one port of a block as a diagram element built on a PortEntity. It records the
 * direction signal flows through the port, the router Node used when connections are routed to it,
 * and the ConnectionPoint where a connection line attaches. It also handles double-click,
 * drag-enter and drop events from the canvas. Its fully qualified name is what ConnectionView uses
 * as a connection's source label when a source port view is attached.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Miratia.WISCE.UI.Views.Diagram.Routing;
using Miratia.WISCE.Common;
using Miratia.WISCE.DTOs;
using Miratia.WISCE.DTOs.Diagramming;
using Miratia.WISCE.Entities;
using Miratia.WISCE.UI.Views.Diagram.Styling;

namespace Miratia.WISCE.UI.Views.Diagram
{
    /// <summary>
    /// Implements a view-model for an input or output port on a block
    /// </summary>
	public class PortView : BaseEntityView<PortEntity>
    {
        /// <summary>
        /// Gets the direction the port communicates
        /// </summary>
        public FlowType Flow { get; set; }

        /// <summary>
        /// Gets the router node for the view
        /// </summary>
        public Node RouterNode { get; set; }

        /// <summary>
        /// Gets or sets the connection point
        /// </summary>
        public Point ConnectionPoint { get; set; }

        /// <summary>
        /// Draws the port using given graphics device, visual state
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="state"></param>
        /// <param name="flags"></param>
        protected override void Draw(Graphics graphics, VisualState state, DrawingFlags flags)
        {
            if (state == VisualState.Normal && Entity != null && Entity.IsConnected)
                state = VisualState.Connected;
            Style style = Style.DefaultPort;
            using (GraphicsPath path = CreateBackgroundPath())
            {
                graphics.FillPath((style.Fill[state] ?? style.Fill[VisualState.Normal]).GetBrush(Area), path);
                graphics.DrawPath((style.Draw[state] ?? style.Draw[VisualState.Normal]).Pen, path);
            }
            // the name stands inside the block, beside the port
            TextStyle text = Style.DefaultBlock.Text[VisualState.Normal];
            SizeF size = graphics.MeasureString(Text, text.Font);
            float x = Flow == FlowType.Input ? Right + 2 : Left - 2 - size.Width;
            graphics.DrawString(Text, text.Font, text.Brush, x, Top + (m_height - size.Height) / 2);
        }

        /// <summary>
        /// Creates a display element for the background
        /// </summary>
        /// <returns></returns>
        protected override GraphicsPath CreateBackgroundPath()
        {
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(Area);
            return path;
        }

        /// <summary>
        /// Raised when the mouse is used to double click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void PortView_DoubleClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Raised when an object is being dragged onto the object
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void PortView_DragEnter(object sender, CanvasDragEventArgs e)
        {
        }

        /// <summary>
        /// Raised when an object is dropped onto the object
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void PortView_Drop(object sender, CanvasDragEventArgs e)
        {
        }

        /// <summary>
        /// Returns a text description of the view
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Type name and port name are separated by a single space, unlike ConnectionView's
            // colon; because GetType returns the runtime type, a subclass of PortEntity shows its
            // own name. Entity must be non-null when this runs.
            return $"{Entity.GetType().Name} {FullyQualifiedName}";
        }
    }
}
