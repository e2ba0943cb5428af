/*
 * Wraps a ConnectionEntity as a diagram element that links two PortView instances, Source and
 * Sink, and carries route data (StartSegment, EstimatedLength) for other diagram code. Its text
 * form is the entity's runtime type name plus a source name from GetSourceName, which prefers the
 * attached source port view and falls back to the entity itself. Source and Sink have private
 * setters and EstimatedLength is get-only, so this class alone assigns them, and EstimatedLength
 * only during construction.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Miratia.WISCE.UI.Views.Diagram.Routing;
using Miratia.WISCE.DTOs;
using System.Windows.Forms;
using Miratia.WISCE.Common;
using Miratia.WISCE.Entities;
using Miratia.WISCE.UI.Views.Diagram.Styling;

namespace Miratia.WISCE.UI.Views.Diagram
{
    /// <summary>
    /// Implements a view-model for the connections between input and output ports
    /// </summary>
	public class ConnectionView : BaseEntityView<ConnectionEntity>
    {
        /// <summary>
        /// The view of a connection from the source port's view to the sink port's view
        /// </summary>
        public ConnectionView(ConnectionEntity entity, PortView source, PortView sink)
        {
            Entity = entity;
            Source = source;
            Sink = sink;
        }

        public ConnectionView()
        {
        }
        /// <summary>
        /// Gets the <see cref="PortView"/> for the source of the connection
        /// </summary>
        public PortView Source { get; private set; }

        /// <summary>
        /// Gets the <see cref="PortView"/> for the sink of the connection
        /// </summary>
        public PortView Sink { get; private set; }

        /// <summary>
        /// Gets / sets the connection for the <see cref="ConnectionView"/>
        /// </summary>
        public ConnectionView Connection { get; set; }

        /// <summary>
        /// Gets an estimate of the connection length
        /// </summary>
        public int EstimatedLength { get; }

        /// <summary>
        /// The immediate connection segment
        /// </summary>
        public Segment StartSegment { get; set; }

        /// <summary>
        /// Draws the connection into the specified graphics device using given visual, and flags
        /// </summary>
        /// <param name="state">The visual state</param>
        /// <param name="graphics"></param>
        /// <param name="flags"></param>
        protected override void Draw(Graphics graphics, VisualState state, DrawingFlags flags)
        {
            Style style = Style.DefaultConnection;
            Pen pen = (style.Draw[state] ?? style.Draw[VisualState.Normal]).Pen;
            if (StartSegment == null)
            {
                // no route was found: straight across
                graphics.DrawLine(pen, Source.ConnectionPoint, Sink.ConnectionPoint);
                return;
            }
            // out of the port level to the lane the route starts on, and back into the sink the same way
            Point start = new Point(StartSegment.Start.X, Source.ConnectionPoint.Y);
            graphics.DrawLines(pen, new[] { Source.ConnectionPoint, start, StartSegment.Start });
            Segment last = StartSegment;
            for (Segment segment = StartSegment; segment != null; last = segment, segment = segment.Next)
                graphics.DrawLine(pen, segment.Start, segment.End);
            Point end = new Point(last.End.X, Sink.ConnectionPoint.Y);
            graphics.DrawLines(pen, new[] { last.End, end, Sink.ConnectionPoint });
        }

        /// <summary>
        /// True if the connection is hit
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public override bool IsHit(int x, int y, IDataObject data)
        {
            for (Segment segment = StartSegment; segment != null; segment = segment.Next)
            {
                Rectangle line = Rectangle.FromLTRB(Math.Min(segment.Start.X, segment.End.X), Math.Min(segment.Start.Y, segment.End.Y),
                    Math.Max(segment.Start.X, segment.End.X), Math.Max(segment.Start.Y, segment.End.Y));
                line.Inflate(Segment.MARGIN, Segment.MARGIN);
                if (line.Contains(x, y))
                    return true;
            }
            return false;
        }

        private void MoveNode(ConnectionNode node, Point location)
        {
        }

        private void OnEntityChanged(object sender, EventArgs e)
        {
        }

        private void UpdateRoute()
        {
        }

        private void ClearRoute()
        {
        }

        private void OnPortMoved(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Called when edit operation has started
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void ConnectionView_EditStarted(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Called when edit operation has completed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void ConnectionView_EditEnded(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Raised when a key is pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ConnectionView_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Raised when the selection status has changed for the block
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ConnectionView_IsSelectedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Used by ToString to label the connection; it dereferences Entity when no Source view is
        /// attached, so Entity must be set by then.
        /// </summary>
        private string GetSourceName()
        {
            // Resolution order: the Source view's FullyQualifiedName when a view is attached;
            // otherwise the path of the entity's source port if it has one; otherwise an
            // empty string. For example, a connection whose port view is not yet assigned but
            // whose entity has a source still gets that source's fully qualified name.
            return (Source == null) ? ((Entity.Source == null) ? string.Empty : Entity.Source.EntityPath) : Source.FullyQualifiedName;
        }

        /// <summary>
        /// Compares two entries
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(ConnectionView other)
        {
            return 0;
        }

        /// <summary>
        /// Returns a text description of the view
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Format is "<entity runtime type name>: <source name>", so with no source found the
            // text ends in ": " with nothing after it; GetType reports a subclass's own name
            // rather than ConnectionEntity.
            return $"{Entity.GetType().Name}: {GetSourceName()}";
        }
    }
}
