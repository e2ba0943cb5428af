/*
 * Represents one step of a route search: the grid Node reached, the SourceNode, the Direction and
 * Orientation of travel, and a link to the PartialPath it extends. It counts length and bends so
 * far, remaining length and bends, and a straight penalty, and exposes EstimatedCost for ranking.
 * Implementing IComparable<PartialPath> lets PriorityQueue<PartialPath> order the candidate paths.
 * Following Previous from any step walks back along the route.
 */
using System;
using System.Runtime.CompilerServices;

namespace Miratia.WISCE.UI.Views.Diagram.Routing
{
    public class PartialPath : System.IComparable<PartialPath>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PartialPath()
        {
        }

        /// <summary>
        /// These fields back the Length, Bends, RemainingLength, RemainingBends and StraightPenalty
        /// properties, one field each.
        /// </summary>
        private int m_length;
        private int m_bends;
        private int m_remainingLength;
        private int m_remainingBends;
        private int m_straightPenalty;
        /// <summary>
        /// A bend weighs ten times a single step. If cost is summed from these weights, a route of
        /// 20 steps with 1 bend scores 20*1 + 1*10 = 30. That beats a route of 15 steps with 2
        /// bends, which scores 15 + 20 = 35, so the search prefers fewer turns over a shorter
        /// route.
        /// </summary>
        private const int BendCost = 10;
        private const int StepCost = 1;

        /// <summary>
        /// Each path keeps a reference to the path it extends, so the chain from the last step back
        /// to the first gives the whole route.
        /// </summary>
        public PartialPath Previous
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public Node Node
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public Node SourceNode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public Direction Direction
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public Orientation Orientation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public int Length
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_length;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_length = value;
            }
        }

        public int Bends
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_bends;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_bends = value;
            }
        }

        public int RemainingLength
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_remainingLength;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_remainingLength = value;
            }
        }

        public int RemainingBends
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_remainingBends;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_remainingBends = value;
            }
        }

        public int StraightPenalty
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_straightPenalty;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_straightPenalty = value;
            }
        }

        /// <summary>
        /// EstimatedCost has no setter and no backing field of its own, so it is derived from the
        /// other counters each time it is read rather than stored.
        /// </summary>
        public int EstimatedCost
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (m_length + m_remainingLength) * StepCost + (m_bends + m_remainingBends) * BendCost + m_straightPenalty;
            }
        }

        /// <summary>
        /// CompareTo satisfies PriorityQueue's IComparable&lt;T&gt; constraint. By the IComparable
        /// contract, a negative result means this path sorts before other, zero means the two are
        /// equal, and a positive result means it sorts after.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CompareTo(PartialPath other)
        {
            return EstimatedCost.CompareTo(other.EstimatedCost);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return null;
        }
    }
}
