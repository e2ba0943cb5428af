/*
 * Collects the elements docked in one of twelve positions around an element (a side plus its top,
 * center or bottom, or left, center or right part) and derives the group's spacing from them. The
 * constructor picks, by side, two functions that measure each element's start and end padding from
 * its dock lists. Callers fill DockedElements, call UpdateSize to compute the extent, and then
 * call UpdatePadding, which depends on that extent. Neighbouring groups are linked through
 * AdjacentToStart and AdjacentToEnd.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miratia.WISCE.DTOs.Diagramming;

namespace Miratia.WISCE.UI.Views.Diagram
{
    public class LayoutGroup
    {
        private const int LARGE_PADDING = 5;
        /// <summary>
        /// Fallback padding used by UpdatePadding when the largest measured padding is zero.
        /// </summary>
        private const int SMALL_PADDING = 10;

        private List<Element> m_elements;
        private List<Element> m_attachments;
        private Side m_side;
        /// <summary>
        /// Per-element measures chosen once in the constructor from m_side; UpdatePadding takes the
        /// maximum of each over all docked elements.
        /// </summary>
        private Func<Element, int> m_startPadding;
        private Func<Element, int> m_endPadding;

        /// <summary>
        /// Extent of the group across its docking edge: the widest element's width after
        /// UpdateSize, or whatever Extent was last set to.
        /// </summary>
        private int m_size;
        private int m_length;
        /// <summary>
        /// Results of UpdatePadding, exposed read-only as StartPadding and EndPadding; they stay
        /// zero until UpdatePadding runs.
        /// </summary>
        private int m_shortStartPadding;
        private int m_shortEndPadding;
        private LayoutGroup m_adjacentStart;
        private LayoutGroup m_adjacentEnd;

        public LayoutGroup(Side side)
        {
            m_elements = new List<Element>();
            m_attachments = new List<Element>();
            m_size = 0;
            m_length = 0;

            m_side = side;

            //checking which side docked group is on and assigning proper padding functions
            switch (m_side)
            {
                // Corner groups return 0 when the dock list they test is empty, and otherwise
                // measure one of the two corner dock lists. Center groups always measure both
                // corner lists, the start from the top or left list and the end from the bottom or
                // right list.
                case Side.RightTop:
                    m_startPadding = item => item.RightTopDock.Count == 0 ? 0 : item.RightBottomDock.Top();
                    m_endPadding = item => item.RightBottomDock.Count == 0 ? 0 : item.RightTopDock.Bottom();
                    break;
                case Side.RightCenter:
                    m_startPadding = item => item.RightTopDock.BottomEx();
                    m_endPadding = item => item.RightBottomDock.Top();
                    break;
                case Side.RightBottom:
                    m_startPadding = item => item.RightBottomDock.Count == 0 ? 0 : item.RightTopDock.Top();
                    m_endPadding = item => item.RightTopDock.Count == 0 ? 0 : item.RightBottomDock.Bottom();
                    break;

                case Side.LeftTop:
                    m_startPadding = item => item.LeftTopDock.Count == 0 ? 0 : item.LeftBottomDock.Top();
                    m_endPadding = item => item.LeftBottomDock.Count == 0 ? 0 : item.LeftTopDock.Bottom();
                    break;
                case Side.LeftCenter:
                    m_startPadding = item => item.LeftTopDock.BottomEx();
                    m_endPadding = item => item.LeftBottomDock.Top();
                    break;
                case Side.LeftBottom:
                    m_startPadding = item => item.LeftBottomDock.Count == 0 ? 0 : item.LeftTopDock.Top();
                    m_endPadding = item => item.LeftTopDock.Count == 0 ? 0 : item.LeftBottomDock.Bottom();
                    break;

                case Side.TopRight:
                    m_startPadding = item => item.TopRightDock.Count == 0 ? 0 : item.TopLeftDock.Left();
                    m_endPadding = item => item.TopLeftDock.Count == 0 ? 0 : item.TopRightDock.Right();
                    break;
                case Side.TopCenter:
                    m_startPadding = item => item.TopLeftDock.RightEx();
                    m_endPadding = item => item.TopRightDock.Left();
                    break;
                case Side.TopLeft:
                    m_startPadding = item => item.TopLeftDock.Count == 0 ? 0 : item.TopRightDock.Left();
                    m_endPadding = item => item.TopRightDock.Count == 0 ? 0 : item.TopLeftDock.Right();
                    break;

                case Side.BottomRight:
                    m_startPadding = item => item.BottomRightDock.Count == 0 ? 0 : item.BottomLeftDock.Left();
                    m_endPadding = item => item.BottomLeftDock.Count == 0 ? 0 : item.BottomRightDock.Right();
                    break;
                case Side.BottomCenter:
                    m_startPadding = item => item.BottomLeftDock.RightEx();
                    m_endPadding = item => item.BottomRightDock.Left();
                    break;
                case Side.BottomLeft:
                    m_startPadding = item => item.BottomLeftDock.Count == 0 ? 0 : item.BottomRightDock.Left();
                    m_endPadding = item => item.BottomRightDock.Count == 0 ? 0 : item.BottomLeftDock.Right();
                    break;
            }
        }

        /// <summary>
        /// Replaceable as a whole list; size and padding are not recomputed until UpdateSize and
        /// UpdatePadding are called again.
        /// </summary>
        public List<Element> DockedElements
        {
            get { return m_elements; }
            set { m_elements = value; }
        }

        public List<Element> AttachedElements
        {
            get { return m_attachments; }
        }

        /// <summary>
        /// Left and right groups stack vertically, so their length is the first element's height;
        /// top and bottom groups use its width instead. Any other side counts as horizontal, and an
        /// empty group has length 0.
        /// </summary>
        public int Length
        {
            get 
            {
                bool IsVertical;
                //checking if group is vertical or horizontal
                switch(m_side)
                {
                    //length gets either horizontal length(Height) or vertical(Width) depending on group orientation
                    case Side.LeftTop:
                    case Side.LeftCenter:
                    case Side.LeftBottom:
                    case Side.RightTop:
                    case Side.RightCenter:
                    case Side.RightBottom:
                        //vertical (length is Height)
                        IsVertical = true;
                        break;

                    case Side.TopLeft:
                    case Side.TopCenter:
                    case Side.TopRight:
                    case Side.BottomLeft:
                    case Side.BottomCenter:
                    case Side.BottomRight:
                        //horizontal (length is width)
                        IsVertical = false;
                        break;
                    default:
                        IsVertical = false;
                        break;
                }

                //length of of the docked group
                return (m_elements.Count > 0)? (IsVertical? m_elements[0].m_height: m_elements[0].m_width) : 0;
            }
        }

        public int Extent
        {
            get { return m_size; }
            set { m_size = value; }
        }

        /// <summary>
        /// Links to the neighbouring groups at each end; this class only stores them and never
        /// reads them.
        /// </summary>
        public LayoutGroup AdjacentToStart
        {
            get { return m_adjacentStart; }
            set { m_adjacentStart = value; }
        }

        public LayoutGroup AdjacentToEnd
        {
            get { return m_adjacentEnd; }
            set { m_adjacentEnd = value; }
        }

        public int StartPadding
        {
            get { return m_shortStartPadding; }
        }

        public int EndPadding
        {
            get { return m_shortEndPadding; }
        }

        public Side Side
        {
            get { return m_side; }
        }

        public int Count
        {
            get { return m_elements.Count; }
        }

        /// <summary>
        /// Sets Extent to the widest element's width, or 0 for an empty group; for example, widths
        /// 20 and 35 give 35. It also sums the element heights into m_length.
        /// </summary>
        public void UpdateSize()
        {
            m_length = m_elements.Sum(element => element.m_height);
            m_size = m_elements.Count > 0 ? m_elements.Max(element => element.m_width) : 0;
        }

        /// <summary>
        /// Must follow UpdateSize, since it only measures when Extent is nonzero; a group with no
        /// elements but a nonzero Extent would make Max throw. Example: start paddings of 0 and 7
        /// give 7, while all zeros give 10. A zero Extent resets both paddings to 0.
        /// </summary>
        public void UpdatePadding()
        {
            //updating padding only for non-zero size groups
            if (m_size != 0)
            {
                m_shortStartPadding = m_elements.Max(m_startPadding);
                m_shortEndPadding = m_elements.Max(m_endPadding);

                if (m_shortStartPadding == 0)
                {
                    m_shortStartPadding = SMALL_PADDING;
                }
                if (m_shortEndPadding == 0)
                {
                    m_shortEndPadding = SMALL_PADDING;
                }
            }
            else
            {
                m_shortStartPadding = 0;
                m_shortEndPadding = 0;
            }
        }

        /// <summary>
        /// Writes the side, then for each element its GUID followed by a comma and a line break, so
        /// the first GUID follows "(Side: LeftTop)" directly on the same line.
        /// </summary>
        public override string ToString()
        {
            string str = String.Format("(Side: {0})", m_side);
            foreach (Element e in m_elements)
            {
                str = str + String.Join(",",e.Identity.GUID.ToString(), System.Environment.NewLine);
            }
            return str;
        }
    }
}
