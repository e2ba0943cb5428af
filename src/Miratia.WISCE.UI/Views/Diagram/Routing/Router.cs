/*
 * Plans connection routes around one block on a diagram surface. Construction gathers every
 * connection attached to the block and passes the list to RouteConnections. MapCollisions scans
 * the surface's other collidables, the block's own edges and its ports to build two sorted,
 * duplicate-free lists of candidate x and y lanes. A node grid, m_nodes, is indexed by row and
 * column, and GetNativeNode finds the grid cell that holds a point. GetRemainingBends counts grid
 * steps between a partial path's source node and a destination, and AddOverlap and SortOverlaps
 * keep overlapping segments in pairs without repeats.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Miratia.WISCE.Extensions;
using Miratia.WISCE.Common;
using Miratia.WISCE.UI.Views;
using Miratia.WISCE.UI.Views.Diagram;

namespace Miratia.WISCE.UI.Views.Diagram.Routing
{
    public partial class Router
    {
        #region Constants
        private const int MAX_BENDS_PER_ROUTE = 20;
        private const int MAX_COLLISION_DETECTION_DEPTH = 5;
        private const int MAX_ROUTE_LENGTH = 1000;
        #endregion

        #region Members
        /// <summary>
        /// Sorted, distinct y coordinates of horizontal lanes a route may use; each MapCollisions
        /// call rebuilds this list from scratch.
        /// </summary>
        private List<int> m_verticalPositions;
        /// <summary>
        /// Sorted, distinct x coordinates of vertical lanes, built the same way as
        /// m_verticalPositions.
        /// </summary>
        private List<int> m_horizontalPositions;
        private List<Rectangle> m_collisions;
        /// <summary>
        /// Grid of nodes indexed [row, column]; GetNativeNode reads row Y values down column 0 and
        /// column X values along row 0, so both must rise with the index.
        /// </summary>
        private Node[,] m_nodes;
        private BaseBlockView m_block;
        private List<ConnectionView> m_connections;
        #endregion

        public Router(BaseBlockView block)
        {
            List<ConnectionView> connections = block.GetAllConnections();
            m_block = block;
            m_connections = connections;

            // route connections
            RouteConnections(connections);
        }

        /// <summary>
        /// Lays the node grid over the block's lanes, then gives each connection the path from its
        /// source port to its sink port (StartSegment), or null where no path is free.
        /// </summary>
        public void Route()
        {
            MapCollisions(m_block);
            m_collisions = m_block.Node.Surface.Collidables.Select(c => c.Area).ToList();

            // rows are the horizontal lanes (y), columns the vertical lanes (x)
            m_nodes = new Node[m_verticalPositions.Count, m_horizontalPositions.Count];
            for (int i = 0; i < m_verticalPositions.Count; i++)
            {
                for (int j = 0; j < m_horizontalPositions.Count; j++)
                {
                    Node node = new Node(m_horizontalPositions[j], m_verticalPositions[i]) { Row = i, Column = j };
                    m_nodes[i, j] = node;
                    if (j > 0 && IsFree(m_nodes[i, j - 1].Point, node.Point))
                    {
                        node.Neighbours[(int)Direction.Left] = m_nodes[i, j - 1];
                        m_nodes[i, j - 1].Neighbours[(int)Direction.Right] = node;
                    }
                    if (i > 0 && IsFree(m_nodes[i - 1, j].Point, node.Point))
                    {
                        node.Neighbours[(int)Direction.Top] = m_nodes[i - 1, j];
                        m_nodes[i - 1, j].Neighbours[(int)Direction.Bottom] = node;
                    }
                }
            }

            foreach (ConnectionView connection in m_connections)
            {
                if (connection.Source == null || connection.Sink == null)
                    continue;
                Direction sourceDirection = GetPortDirection(connection.Source);
                Direction sinkDirection = GetPortDirection(connection.Sink);
                connection.Source.RouterNode = GetPortNode(connection.Source, sourceDirection);
                connection.Sink.RouterNode = GetPortNode(connection.Sink, sinkDirection);
                connection.StartSegment = connection.Source.RouterNode == null || connection.Sink.RouterNode == null ? null :
                    CreateSegmentPath(connection.Source.RouterNode, sourceDirection, connection.Sink.RouterNode, sinkDirection);
            }
        }

        #region Helper Methods
        /// <summary>
        /// Builds both lane lists for the block in three steps. For each other collidable it picks
        /// at most one side to place a lane on. It then adds lanes just outside the block's own
        /// edges and beside each interconnection port, and finally sorts each list in ascending
        /// order. Each position is stored only once.
        /// </summary>
        private void MapCollisions(BaseBlockView block)
        {
            Rectangle blockArea = block.Area;

            // horizontal positions
            m_horizontalPositions = new List<int>();
            foreach (ICollidable collidable in block.Node.Surface.Collidables)
            {
                // The surface's collidable list includes the block itself, so the block is skipped
                // here and gets no lanes from its own area in this loop.
                if (collidable is ICollidable && collidable != block)
                {
                    ICollidable col = collidable as ICollidable;

                    // do either sides have a margin?
                    bool first = false;
                    // first is set when the vertical extents overlap and the collidable starts more
                    // than the routing margin right of the block, with each extent widened by its
                    // detection margin; it leads to a lane left of the collidable.
                    if (collidable.Area.Top - col.DetectionMargin.Top <= blockArea.Bottom + block.DetectionMargin.Bottom
                        && collidable.Area.Bottom + col.DetectionMargin.Bottom >= blockArea.Top - block.DetectionMargin.Top
                        && collidable.Area.Left - col.DetectionMargin.Left - (blockArea.Right + block.DetectionMargin.Right) > RouterOptions.CONNECTION_ROUTING_MARGIN)
                        first = true;

                    // second mirrors first with the block and the collidable swapped, and it leads
                    // to a lane right of the collidable.
                    bool second = false;
                    if (blockArea.Top - block.DetectionMargin.Top <= collidable.Area.Bottom + col.DetectionMargin.Bottom
                        && blockArea.Bottom + block.DetectionMargin.Bottom >= collidable.Area.Top - col.DetectionMargin.Top
                        && blockArea.Left - block.DetectionMargin.Left - (collidable.Area.Right + col.DetectionMargin.Right) > RouterOptions.CONNECTION_ROUTING_MARGIN)
                        second = true;

                    // conflict management
                    if (first && second)
                    {
                        // When both sides qualify, only one is kept. The lane left of the
                        // collidable survives if either test here holds, measured with the parent
                        // node's X added; otherwise the lane right of it survives.
                        if (collidable.Parent.Node.X + col.DetectionMargin.Left > blockArea.Right + block.DetectionMargin.Right
                            || collidable.Parent.Node.X + collidable.Area.Right + col.DetectionMargin.Right < blockArea.Left - block.DetectionMargin.Left)
                            second = false;
                        else
                            first = false;
                    }

                    // store variable
                    if (first)
                    {
                        Rectangle area = collidable.Area;
                        // The lane sits the routing margin plus 5 px left of the collidable's
                        // widened left edge, shifted by the parent node's X. Example with routing
                        // margin M: parent X 100, Area.Left 20 and DetectionMargin.Left 4 give 100
                        // + 20 - 4 - M - 5 = 111 - M.
                        int collisionPosition = collidable.Parent.Node.X + area.Left - col.DetectionMargin.Left - RouterOptions.CONNECTION_ROUTING_MARGIN - 5;
                        if (!m_horizontalPositions.Contains(collisionPosition))
                            m_horizontalPositions.Add(collisionPosition);
                    }
                    else if (second)
                    {
                        Rectangle area = collidable.Area;
                        // Mirror of the left case: the lane sits the routing margin plus 5 px
                        // beyond the widened right edge, also offset by the parent node's X.
                        int collisionPosition = collidable.Parent.Node.X + area.Right + col.DetectionMargin.Right + RouterOptions.CONNECTION_ROUTING_MARGIN + 5;
                        if (!m_horizontalPositions.Contains(collisionPosition))
                            m_horizontalPositions.Add(collisionPosition);
                    }
                }
            }

            // Lanes one routing margin outside the node's area and outside the block's Area are
            // added separately, because the two rectangles can differ. When the two match, the
            // Contains checks keep a single entry.
            if (!m_horizontalPositions.Contains(block.Node.Area.Left - RouterOptions.CONNECTION_ROUTING_MARGIN))
				m_horizontalPositions.Add(block.Node.Area.Left - RouterOptions.CONNECTION_ROUTING_MARGIN);

			if (!m_horizontalPositions.Contains(block.Node.Area.Right + RouterOptions.CONNECTION_ROUTING_MARGIN))
				m_horizontalPositions.Add(block.Node.Area.Right + RouterOptions.CONNECTION_ROUTING_MARGIN);

			if (!m_horizontalPositions.Contains(blockArea.Left - RouterOptions.CONNECTION_ROUTING_MARGIN))
				m_horizontalPositions.Add(blockArea.Left - RouterOptions.CONNECTION_ROUTING_MARGIN);

			if (!m_horizontalPositions.Contains(blockArea.Right + RouterOptions.CONNECTION_ROUTING_MARGIN))
				m_horizontalPositions.Add(blockArea.Right + RouterOptions.CONNECTION_ROUTING_MARGIN);

            // always add interconnection ports
            foreach (PortView connection in block.InterconnectionPorts)
            {
                // Each interconnection port gets a lane 5 px to either side of its node, so a lane
                // exists beside every port even when no collidable produced one there.
                if (!m_horizontalPositions.Contains(connection.Node.X - 5))
                    m_horizontalPositions.Add(connection.Node.X - 5);

                if (!m_horizontalPositions.Contains(connection.Node.X + connection.Node.Width + 5))
                    m_horizontalPositions.Add(connection.Node.X + connection.Node.Width + 5);
            }

            // Sorting puts the lanes in left-to-right order, so neighbouring indexes are
            // neighbouring lanes.
            m_horizontalPositions.Sort();


            // vertical positions
            m_verticalPositions = new List<int>();
            // Uses the same selection as the horizontal pass with the two axes swapped; first
            // yields a lane above the collidable and second a lane below it.
            foreach (ICollidable collidable in block.Node.Surface.Collidables)
            {
                if (collidable is ICollidable && collidable != block)
                {
                    ICollidable col = collidable as ICollidable;

                    // do either sides have a margin?
                    bool first = false;
                    if (collidable.Area.Left - col.DetectionMargin.Left <= blockArea.Right + block.DetectionMargin.Right
                        && collidable.Area.Right + col.DetectionMargin.Right >= blockArea.Left - block.DetectionMargin.Left
                        && collidable.Area.Top - col.DetectionMargin.Top - (blockArea.Bottom + block.DetectionMargin.Bottom) > RouterOptions.CONNECTION_ROUTING_MARGIN)
                        first = true;

                    bool second = false;
                    if (blockArea.Left - block.DetectionMargin.Left <= collidable.Area.Right + col.DetectionMargin.Right
                        && blockArea.Right + block.DetectionMargin.Right >= collidable.Area.Left - col.DetectionMargin.Left
                        && blockArea.Top - block.DetectionMargin.Top - (collidable.Area.Bottom + col.DetectionMargin.Bottom) > RouterOptions.CONNECTION_ROUTING_MARGIN)
                        second = true;

                    // conflict management
                    if (first && second)
                    {
                        if (collidable.Parent.Node.Y + col.DetectionMargin.Top > blockArea.Bottom + block.DetectionMargin.Bottom
                            || collidable.Parent.Node.Y + collidable.Area.Bottom + col.DetectionMargin.Bottom < blockArea.Top - block.DetectionMargin.Top)
                            second = false;
                        else
                            first = false;
                    }

                    // store variable
                    if (first)
                    {
                        Rectangle area = collidable.Area;
                        int collisionPosition = collidable.Parent.Node.Y + area.Top - col.DetectionMargin.Top - RouterOptions.CONNECTION_ROUTING_MARGIN - 5;
                        if (!m_verticalPositions.Contains(collisionPosition))
                            m_verticalPositions.Add(collisionPosition);
                    }
                    else if (second)
                    {
                        Rectangle area = collidable.Area;
                        int collisionPosition = collidable.Parent.Node.Y + area.Bottom + col.DetectionMargin.Bottom + RouterOptions.CONNECTION_ROUTING_MARGIN + 5;
                        if (!m_verticalPositions.Contains(collisionPosition))
                            m_verticalPositions.Add(collisionPosition);
                    }
                }
            }

            // Vertical counterpart of the block edge lanes: one routing margin above and below
            // both the node's area and the block's Area.
            if (!m_verticalPositions.Contains(block.Node.Area.Top - RouterOptions.CONNECTION_ROUTING_MARGIN))
				m_verticalPositions.Add(block.Node.Area.Top - RouterOptions.CONNECTION_ROUTING_MARGIN);

			if (!m_verticalPositions.Contains(block.Node.Area.Bottom + RouterOptions.CONNECTION_ROUTING_MARGIN))
				m_verticalPositions.Add(block.Node.Area.Bottom + RouterOptions.CONNECTION_ROUTING_MARGIN);

			if (!m_verticalPositions.Contains(blockArea.Top - RouterOptions.CONNECTION_ROUTING_MARGIN))
				m_verticalPositions.Add(blockArea.Top - RouterOptions.CONNECTION_ROUTING_MARGIN);

			if (!m_verticalPositions.Contains(blockArea.Bottom + RouterOptions.CONNECTION_ROUTING_MARGIN))
				m_verticalPositions.Add(blockArea.Bottom + RouterOptions.CONNECTION_ROUTING_MARGIN);

            // always add interconnection ports
            foreach (PortView connection in block.InterconnectionPorts)
            {
                if (!m_verticalPositions.Contains(connection.Node.Y - 5))
                    m_verticalPositions.Add(connection.Node.Y - 5);

                if (!m_verticalPositions.Contains(connection.Node.Y + connection.Node.Height + 5))
                    m_verticalPositions.Add(connection.Node.Y + connection.Node.Height + 5);
            }

            m_verticalPositions.Sort();
        }

        /// <summary>
        /// Finds the cell whose row and column lines strictly enclose the point and returns the
        /// node at its upper-left corner. The loops stop one short of GetUpperBound, so i + 1 and j
        /// + 1 stay inside the array. Example: row Y values 0, 10 and 20 with point Y 15 give i =
        /// 1. A point on a grid line or beyond the outer lines matches no cell and yields null.
        /// </summary>
        private Node GetNativeNode(Point point)
        {
            for (int i = 0; i < m_nodes.GetUpperBound(0); i++)
            {
                if (m_nodes[i, 0].Y < point.Y && m_nodes[i + 1, 0].Y > point.Y)
                {
                    for (int j = 0; j < m_nodes.GetUpperBound(1); j++)
                    {
                        if (m_nodes[0, j].X < point.X && m_nodes[0, j + 1].X > point.X)
                            return m_nodes[i, j];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Sums the absolute row and column differences between the path's source node and the
        /// destination node. Example: a source at row 2, column 1 and a destination at row 5,
        /// column 4 give 3 + 3 = 6.
        /// </summary>
        public static int GetRemainingBends(PartialPath path, Node destNode, Direction destDirection)
        {
            int bends = Math.Abs(destNode.Column - path.SourceNode.Column) + 
                Math.Abs(destNode.Row - path.SourceNode.Row);

            return bends;
        }

        /// <summary>
        /// True when the straight line from a to b runs through no collision's inside.
        /// </summary>
        private bool IsFree(Point a, Point b)
        {
            foreach (Rectangle r in m_collisions)
            {
                if (Math.Max(a.X, b.X) > r.Left && Math.Min(a.X, b.X) < r.Right
                    && Math.Max(a.Y, b.Y) > r.Top && Math.Min(a.Y, b.Y) < r.Bottom)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The side of its block the port sits on: the block edge nearest the port's centre.
        /// </summary>
        private Direction GetPortDirection(PortView port)
        {
            Rectangle block = (port.Parent ?? m_block).Area;
            Point centre = new Point(port.Area.X + port.Area.Width / 2, port.Area.Y + port.Area.Height / 2);
            int[] gaps = { Math.Abs(centre.X - block.Left), Math.Abs(centre.X - block.Right), Math.Abs(centre.Y - block.Top), Math.Abs(centre.Y - block.Bottom) };
            return (Direction)Array.IndexOf(gaps, gaps.Min());
        }

        /// <summary>
        /// The free node nearest the port on the side it faces, where its route starts or ends.
        /// </summary>
        private Node GetPortNode(PortView port, Direction direction)
        {
            Node centre = new Node(port.Area.X + port.Area.Width / 2, port.Area.Y + port.Area.Height / 2);
            Node best = null;
            foreach (Node node in m_nodes)
            {
                bool ahead = direction == Direction.Left ? node.X < centre.X : direction == Direction.Right ? node.X > centre.X
                    : direction == Direction.Top ? node.Y < centre.Y : node.Y > centre.Y;
                if (ahead && IsFree(node.Point, node.Point) && (best == null || node.DistanceTo(centre) < best.DistanceTo(centre)))
                    best = node;
            }
            return best;
        }

        /// <summary>
        /// Searches the node grid (A*, lowest EstimatedCost first) for the path that leaves source
        /// going sourceDirection and enters destination against destinationDirection, and returns
        /// its first segment, linked through Next to the others; null when no path is free.
        /// </summary>
        private Segment CreateSegmentPath(Node source, Direction sourceDirection, Node destination, Direction destinationDirection)
        {
            PriorityQueue<PartialPath> open = new PriorityQueue<PartialPath>();
            HashSet<Tuple<Node, Direction>> closed = new HashSet<Tuple<Node, Direction>>();
            PartialPath start = new PartialPath { Node = source, SourceNode = source, Direction = sourceDirection, Orientation = sourceDirection.GetOrientation() };
            start.RemainingLength = source.DistanceTo(destination);
            start.RemainingBends = GetRemainingBends(start, destination, destinationDirection);
            open.Enqueue(start);

            PartialPath path = null;
            while (!open.IsEmpty)
            {
                PartialPath current = open.Dequeue();
                if (current.Node == destination)
                {
                    path = current;
                    break;
                }
                if (!closed.Add(Tuple.Create(current.Node, current.Direction)) || current.Bends > MAX_BENDS_PER_ROUTE)
                    continue;

                foreach (Direction direction in new[] { Direction.Left, Direction.Right, Direction.Top, Direction.Bottom })
                {
                    Node next = current.Node.Neighbours[(int)direction];
                    if (next == null || direction == current.Direction.Reverse())
                        continue;
                    PartialPath step = new PartialPath { Previous = current, Node = next, Direction = direction, Orientation = direction.GetOrientation() };
                    step.SourceNode = direction == current.Direction ? current.SourceNode : current.Node;
                    step.Length = current.Length + current.Node.DistanceTo(next);
                    // a turn, and a last step that does not enter the port's side, each cost a bend
                    step.Bends = current.Bends + (direction != current.Direction ? 1 : 0) + (next == destination && direction != destinationDirection.Reverse() ? 1 : 0);
                    step.RemainingLength = next.DistanceTo(destination);
                    step.RemainingBends = next == destination ? 0 : GetRemainingBends(step, destination, destinationDirection);
                    open.Enqueue(step);
                }
            }
            if (path == null)
                return null;

            List<PartialPath> steps = new List<PartialPath>();
            for (PartialPath step = path; step != null; step = step.Previous)
                steps.Insert(0, step);

            // create beginning segment, and a new one at each turn
            Segment first = null, segment = null;
            for (int k = 1; k < steps.Count; k++)
            {
                if (segment == null || steps[k].Direction != segment.Direction)
                {
                    Segment turn = new Segment { Start = steps[k - 1].Node.Point, SourceNode = steps[k - 1].Node, Direction = steps[k].Direction, Orientation = steps[k].Orientation, Previous = segment };
                    if (segment == null)
                        first = turn;
                    else
                        segment.Next = turn;
                    segment = turn;
                }
                segment.End = steps[k].Node.Point;
            }
            return first ?? new Segment { Start = source.Point, End = source.Point, SourceNode = source, Direction = sourceDirection, Orientation = start.Orientation };
        }

        /// <summary>
        /// Stores segmentA and segmentB as an overlapping pair unless a stored list already holds
        /// both, in either order. A HashSet of lists compares the lists by reference, so this scan
        /// is what stops duplicates. Example: after (A, B) is stored, a call with (B, A) returns
        /// without adding anything.
        /// </summary>
        public void AddOverlap(Segment segmentA, Segment segmentB, HashSet<List<Segment>> overlapBuffer)
        {
            List<Segment> newOverlap = new List<Segment> { segmentA, segmentB };

            // filter duplicates
            // if no sets contain our new overlap, store it
            foreach (List<Segment> existingOverlap in overlapBuffer)
            {
                if (existingOverlap.Contains(segmentA) && existingOverlap.Contains(segmentB))
                    return;
            }

            overlapBuffer.Add(newOverlap);
        }

        /// <summary>
        /// Removes the first segment that runs horizontally with non-zero length, meaning its ends
        /// have equal Y and different X. If no segment matches, Find yields null and Remove leaves
        /// the list unchanged.
        /// </summary>
        private void SortOverlaps(List<Segment> overlap)
        {
            // choose first line
            Segment line = overlap.Find(delegate(Segment segment){
                return segment.Start.Y == segment.End.Y && segment.Start.X != segment.End.X;
            });

            overlap.Remove(line);
        }

        /// <summary>
        /// Gives each segment of each routed connection the line it is drawn with.
        /// </summary>
        private void IterateDrawingCoordinates(List<ConnectionView> m_connections)
        {
            foreach (ConnectionView connection in m_connections)
            {
                for (Segment segment = connection.StartSegment; segment != null; segment = segment.Next)
                    segment.Lines = new List<SegmentLine> { new SegmentLine(segment) };
            }
        }

        private Rectangle CreateForwardSlash(Segment segment)
        {
            return new Rectangle();
        }

        public void Draw(Graphics graphics)
        {
            foreach (ConnectionView connection in m_connections)
            {
                for (Segment segment = connection.StartSegment; segment != null; segment = segment.Next)
                {
                    foreach (SegmentLine line in segment.Lines)
                        graphics.DrawLine(Pens.Black, line.X1, line.Y1, line.X2, line.Y2);
                }
            }
        }
        #endregion
    }
}
