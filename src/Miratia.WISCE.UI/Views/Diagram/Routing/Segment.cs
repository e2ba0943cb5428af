/*
 * Models one straight piece of a right-angled route: start and end points, orientation, travel
 * direction, and links to its neighbours through Next and Previous. NormalStart and NormalEnd
 * shift vertical segments by MARGIN, and Area turns the shifted ends into a rectangle with
 * non-negative size that extends MARGIN past the start in the travel direction. Each segment also
 * carries lists of drawable lines, arcs and overlapping segments. SegmentLine is a value type that
 * holds two integer endpoints; it can test whether a point lies inside them and split itself at an
 * endpoint. SegmentArc holds a bounding rectangle with start and sweep angles.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Miratia.WISCE.UI.Views.Diagram.Routing
{
    public class Segment
    {
        #region Constants
        /// <summary>
        /// Pixel offset used by NormalStart, NormalEnd and Area.
        /// </summary>
        public const int MARGIN = 2;
        #endregion

        #region Members
        private Point m_start;
        private Point m_end;
        private Orientation m_orientation;
        /// <summary>
        /// Holds the travel direction and is exposed through the Direction property.
        /// </summary>
        private Direction m_type;
        /// <summary>
        /// Next and Previous form a doubly linked chain; the setters do not update the other
        /// segment, so both links must be set.
        /// </summary>
        private Segment m_next;
        private Segment m_previous;
        private Node m_sourceNode;
        private bool m_swept;
        private bool m_canSweepForward;
        private bool m_canSweepBackward;
        private List<SegmentLine> m_lines;
        private List<SegmentArc> m_arcs;
        private List<Segment> m_overlaps;
        #endregion
        /// <summary>
        /// Creating the three lists here means Lines, Arcs and Overlaps are not null unless a
        /// setter later assigns null.
        /// </summary>
        public Segment()
        {
            m_lines = new List<SegmentLine>();
            m_arcs = new List<SegmentArc>();
            m_overlaps = new List<Segment>();
        }

        #region Properties
        public Point Start
        {
            get { return m_start; }
            set { m_start = value; }
        }

        public Point End
        {
            get { return m_end; }
            set { m_end = value; }
        }

        /// <summary>
        /// For a vertical Up segment, X moves right by MARGIN; for a vertical Down segment, Y moves
        /// up by MARGIN; in every other case Start is returned unchanged. Example: Start (10, 50),
        /// vertical and Down, gives (10, 48).
        /// </summary>
        public Point NormalStart
        {
            get
            {
                return new Point(
                    m_orientation == global::Miratia.WISCE.UI.Views.Orientation.Vertical && m_type == global::Miratia.WISCE.UI.Views.Direction.Up ? m_start.X + MARGIN : m_start.X,
                    m_orientation == global::Miratia.WISCE.UI.Views.Orientation.Vertical && m_type == global::Miratia.WISCE.UI.Views.Direction.Down ? m_start.Y - MARGIN : m_start.Y
                    );
            }
        }

        /// <summary>
        /// Applies the same offsets to End, so both ends of a vertical segment move together.
        /// </summary>
        public Point NormalEnd
        {
            get
            {
                return new Point(
                    m_orientation == global::Miratia.WISCE.UI.Views.Orientation.Vertical && m_type == global::Miratia.WISCE.UI.Views.Direction.Up ? m_end.X + MARGIN : m_end.X,
                    m_orientation == global::Miratia.WISCE.UI.Views.Orientation.Vertical && m_type == global::Miratia.WISCE.UI.Views.Direction.Down ? m_end.Y - MARGIN : m_end.Y
                    );
            }
        }

        /// <summary>
        /// Width and height are End minus Start without reordering, so they are negative when End
        /// lies left of or above Start.
        /// </summary>
        public Rectangle Bounds
        {
            get { return new Rectangle(m_start, new Size(m_end.X - m_start.X, m_end.Y - m_start.Y)); }
        }

        /// <summary>
        /// For the four named directions, the start is NormalStart pushed MARGIN further in the
        /// travel direction; otherwise the raw Start is used. Min and Max against NormalEnd then
        /// give a rectangle with non-negative size. Example: vertical Up from (10, 50) to (10, 20)
        /// gives NormalStart (12, 50), then start (12, 48), NormalEnd (12, 20), and a rectangle at
        /// (12, 20) with width 0 and height 28.
        /// </summary>
        public Rectangle Area
        {
            get
            {
                Point start = m_start;
                switch (m_type)
                {
                    case global::Miratia.WISCE.UI.Views.Direction.Up: start = new Point(NormalStart.X, NormalStart.Y - MARGIN); break;
                    case global::Miratia.WISCE.UI.Views.Direction.Left: start = new Point(NormalStart.X - MARGIN, NormalStart.Y); break;
                    case global::Miratia.WISCE.UI.Views.Direction.Right: start = new Point(NormalStart.X + MARGIN, NormalStart.Y); break;
                    case global::Miratia.WISCE.UI.Views.Direction.Down: start = new Point(NormalStart.X, NormalStart.Y + MARGIN); break;
                }

                return new Rectangle(
                    Math.Min(start.X, NormalEnd.X), Math.Min(start.Y, NormalEnd.Y),
                    Math.Max(start.X, NormalEnd.X) - Math.Min(start.X, NormalEnd.X), Math.Max(start.Y, NormalEnd.Y) - Math.Min(start.Y, NormalEnd.Y)
                    );
            }
        }

        public Orientation Orientation
        {
            get { return m_orientation; }
            set { m_orientation = value; }
        }

        public Direction Direction
        {
            get { return m_type; }
            set { m_type = value; }
        }

        public Segment Next
        {
            get { return m_next; }
            set { m_next = value; }
        }

        public Segment Previous
        {
            get { return m_previous; }
            set { m_previous = value; }
        }

        public Node SourceNode
        {
            get { return m_sourceNode; }
            set { m_sourceNode = value; }
        }

        public bool CanSweepForward
        {
            get { return m_canSweepForward; }
            set { m_canSweepForward = value; }
        }

        public bool CanSweepBackward
        {
            get { return m_canSweepBackward; }
            set { m_canSweepBackward = value; }
        }

        /// <summary>
        /// Backed by m_swept.
        /// </summary>
        public bool HasJumps
        {
            get { return m_swept; }
            set { m_swept = value; }
        }

        public List<SegmentLine> Lines
        {
            get { return m_lines; }
            set { m_lines = value; }
        }

        public List<SegmentArc> Arcs
        {
            get { return m_arcs; }
            set { m_arcs = value; }
        }

        public List<Segment> Overlaps
        {
            get { return m_overlaps; }
            set { m_overlaps = value; }
        }
        #endregion

        #region Instance Methods
        public void SweepTo(int position)
        {
        }

        public void AddJump(Point point)
        {
        }

        /// <summary>
        /// Formats as "[x,y] [x,y]", start point first.
        /// </summary>
        public override string ToString()
        {
            return "[" + m_start.X + "," + m_start.Y + "] [" + m_end.X + "," + m_end.Y + "]";
        }
        #endregion
    }

    /// <summary>
    /// Arc piece of a segment's drawing: a bounding rectangle plus start and sweep angles, readable
    /// only through the properties.
    /// </summary>
    public struct SegmentArc
    {
        #region Members
        private Rectangle m_bounds;
        private float m_startAngle;
        private float m_sweepAngle;
        #endregion

        public SegmentArc(Point point, Orientation orientation)
        {
            m_startAngle = 0;
            m_sweepAngle = 0;
            m_bounds = new Rectangle();
        }

        #region Properties
        public Rectangle Bounds
        {
            get { return m_bounds; }
        }

        public float StartAngle
        {
            get { return m_startAngle; }
        }

        public float SweepAngle
        {
            get { return m_sweepAngle; }
        }
        #endregion
    }

    /// <summary>
    /// Straight drawable line given by two integer endpoints; as a struct, it is copied whenever it
    /// is assigned or passed.
    /// </summary>
    public struct SegmentLine
    {
        #region Members
        private int m_x1;
        private int m_y1;
        private int m_x2;
        private int m_y2;
        #endregion

        public SegmentLine(int x1, int y1, int x2, int y2)
        {
            m_x1 = x1;
            m_y1 = y1;
            m_x2 = x2;
            m_y2 = y2;
        }

        public SegmentLine(Point start, Point end)
        {
            m_x1 = start.X;
            m_y1 = start.Y;
            m_x2 = end.X;
            m_y2 = end.Y;
        }

        public SegmentLine(Segment segment)
        {
            m_x1 = segment.Start.X;
            m_y1 = segment.Start.Y;
            m_x2 = segment.End.X;
            m_y2 = segment.End.Y;
        }

        #region Properties
        public int X1
        {
            get { return m_x1; }
            set { m_x1 = value; }
        }

        public int X2
        {
            get { return m_x2; }
            set { m_x2 = value; }
        }

        public int Y1
        {
            get { return m_y1; }
            set { m_y1 = value; }
        }

        public int Y2
        {
            get { return m_y2; }
            set { m_y2 = value; }
        }

        #endregion

        #region Instance Methods
        /// <summary>
        /// Treats the first endpoint as the top-left corner and the second as the opposite corner.
        /// Rectangle.Contains includes the left and top edges and excludes the right and bottom
        /// ones.
        /// </summary>
        public bool Contains(Point point)
        {
            return new Rectangle(m_x1, m_y1, m_x2 - m_x1, m_y2 - m_y1).Contains(point);
        }

        /// <summary>
        /// A line is vertical when its X values match; any other line is treated as horizontal.
        /// line1 keeps the first endpoint and stops one pixel short of the second endpoint when
        /// point is the first endpoint, and one pixel past it otherwise. line2 is an arcSize stub
        /// ending at the second endpoint, laid along the other axis. Example: vertical (5, 0) to
        /// (5, 40), point (5, 0) and arcSize 3 give line1 (5, 0) to (5, 39) and line2 (2, 40) to
        /// (5, 40).
        /// </summary>
        public void Split(Point point, int arcSize, out SegmentLine line1, out SegmentLine line2)
        {
            // determine orientation
            Orientation orientation = m_x1 == m_x2 ?
                Miratia.WISCE.UI.Views.Orientation.Vertical :
                Miratia.WISCE.UI.Views.Orientation.Horizontal;

            // switch orientation
            switch (orientation)
            {
                case global::Miratia.WISCE.UI.Views.Orientation.Vertical:
                {
                    if (point == new Point(m_x1, m_y1))
                    {
                        line1 = new SegmentLine(m_x1, m_y1, m_x1, m_y2 - 1);
                        line2 = new SegmentLine(m_x2 - arcSize, m_y2, m_x2, m_y2);
                    }
                    else
                    {
                        line1 = new SegmentLine(m_x1, m_y1, m_x1, m_y2 + 1);
                        line2 = new SegmentLine(m_x2 - arcSize, m_y2, m_x2, m_y2);
                    }
                } break;
                case global::Miratia.WISCE.UI.Views.Orientation.Horizontal:
                {
                    if (point == new Point(m_x1, m_y1))
                    {
                        line1 = new SegmentLine(m_x1, m_y1, m_x2 - 1, m_y1);
                        line2 = new SegmentLine(m_x2, m_y2 - arcSize, m_x2, m_y2);
                    }
                    else
                    {
                        line1 = new SegmentLine(m_x1, m_y1, m_x2 + 1, m_y1);
                        line2 = new SegmentLine(m_x2, m_y2 - arcSize, m_x2, m_y2);
                    }
                } break;
                default:
                    // Both out values must be assigned on every path through the method, so the
                    // remaining branch throws instead of returning.
                    throw new ApplicationException("NoOrientationFlag");
            }
        }
        #endregion
    }
}
