/*
 * The diagram's drawing surface: a control holding the top-level elements and the root block
 * they show. It paints the elements, tracks which one the mouse is over, and reports its moves
 * as a LocationEventArgs. CanvasOrigin is the diagram point shown at the control's top-left
 * corner. MiniGraph draws a small overview of a canvas.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Miratia.WISCE.Entities;
using Miratia.WISCE.MVVM;

namespace Miratia.WISCE.UI.Views.Diagram
{
    public class Canvas : Control
    {
        private BlockEntity m_root;
        private Element m_hover;

        public Canvas()
        {
            Elements = new List<Element>();
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = Color.White;
        }

        public event EventHandler<LocationEventArgs> CanvasLocationChanged;

        public List<Element> Elements { get; private set; }

        /// <summary>
        /// The block the diagram shows: the diagram's background, and over it the block's panel with
        /// its blocks, ports, connections and widgets.
        /// </summary>
        public BlockEntity Root
        {
            get { return m_root; }
            set
            {
                m_root = value;
                foreach (Control control in Controls.Cast<Control>().ToList())
                    control.Dispose();
                Elements.Clear();
                DiagramView diagram = new DiagramView { Canvas = this, Entity = value, IsEmpty = value == null,
                    DrawGridLines = AppEntity.DefaultNoDetection.Preferences.ShowDiagramGrid };
                Elements.Add(diagram);
                if (value != null)
                {
                    PanelView panel = new PanelView();
                    diagram.Children.Add(panel);
                    panel.Entity = value;
                }
                Invalidate();
            }
        }

        public Point CanvasOrigin
        {
            get { return new Point(-Left, -Top); }
        }

        public IEnumerable<ICollidable> Collidables
        {
            // an element without area (the diagram's background) is no obstacle
            get { return Elements.OfType<ICollidable>().Where(collidable => collidable.Area.Width > 0); }
        }

        public void DeselectTree()
        {
            foreach (Element element in Elements)
                element.State = VisualState.Normal;
            Invalidate();
        }

        /// <summary>Turns a diagram point into a point of this control.</summary>
        public Point DiagramPointToClient(Point point)
        {
            return point;
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            if (CanvasLocationChanged != null)
                CanvasLocationChanged(this, new LocationEventArgs(Left, Top));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (Element element in Elements)
                element.Paint(e.Graphics, DrawingFlags.None);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Element hit = Elements.LastOrDefault(element => element.IsHit(e.X, e.Y, null));
            if (hit == m_hover)
                return;
            if (m_hover != null)
            {
                m_hover.State = VisualState.Normal;
                m_hover.OnMouseLeave();
            }
            m_hover = hit;
            if (hit != null)
            {
                hit.State = VisualState.Hover;
                hit.OnMouseHover();
            }
            Invalidate();
        }
    }

    public class MiniGraph : Control
    {
        private Canvas m_canvas;

        public MiniGraph()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public Canvas Canvas
        {
            get { return m_canvas; }
            set { m_canvas = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_canvas == null || m_canvas.Elements.Count == 0)
                return;
            Rectangle bounds = m_canvas.Elements.Select(element => element.Area).Aggregate(Rectangle.Union);
            float scale = Math.Min((float)Width / Math.Max(1, bounds.Right), (float)Height / Math.Max(1, bounds.Bottom));
            foreach (Element element in m_canvas.Elements)
                e.Graphics.DrawRectangle(Pens.Gray, element.Left * scale, element.Top * scale, element.m_width * scale, element.m_height * scale);
        }
    }
}
