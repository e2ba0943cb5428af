/*
 * Holds the routing conflicts of one diagram connection against the other connections and the
 * block rectangles: overlapping segments keyed by segment, crossing segments, and colliding
 * rectangles. Node, in the same file, is a grid point with integer coordinates, an array of
 * neighbour nodes and a settable ClipIndex. PartialPath steps through these nodes during the route
 * search.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace Miratia.WISCE.UI.Views.Diagram.Routing
{
    public class ConnectionInfo
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConnectionInfo(ConnectionView connection, List<ConnectionView> allConnections, List<Rectangle> blocks)
        {
        }

        public ConnectionView Connection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        /// <summary>
        /// Each key Segment maps to a list of Segments, so several overlapping segments can be
        /// recorded under one key. Dictionary keys must be unique, so a second overlap for a key
        /// that already exists has to be added to that key's list.
        /// </summary>
        public Dictionary<Segment, List<Segment>> Overlaps
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public List<Segment> Crossovers
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Uses the same Rectangle type as the blocks list passed to the constructor and to
        /// CalculateInfo, so its entries can be compared directly with those blocks.
        /// </summary>
        public List<Rectangle> Collisions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CalculateInfo(List<ConnectionView> connections, List<Rectangle> blocks)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddOverlap(Segment e, Segment o)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return null;
        }
    }

    public class Node
    {
        /// <summary>
        /// The value 4 matches the four orthogonal directions a route can step in on the grid;
        /// Neighbours is indexed by Direction (Left, Right, Top, Bottom), null where no step is free.
        /// </summary>
        private const int NeighbourCount = 4;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Node(int x, int y)
        {
            X = x;
            Y = y;
            Point = new Point(x, y);
            Neighbours = new Node[NeighbourCount];
        }

        public int X
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        public int Y
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        public Point Point
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        public Node[] Neighbours
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        /// <summary>
        /// The node's place in the router's node grid.
        /// </summary>
        public int Row { get; set; }

        public int Column { get; set; }

        public int ClipIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int DistanceTo(Node other)
        {
            return Math.Abs(other.X - X) + Math.Abs(other.Y - Y);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<Direction> GetDirectionsTo(Node other)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return null;
        }
    }
}
