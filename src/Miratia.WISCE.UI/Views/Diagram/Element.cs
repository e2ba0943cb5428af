/*
 * The diagram's element model: an Element is a rectangle on a Canvas with a parent, children,
 * elements docked around its sides, a visual state and mouse hover events. Views of entities
 * (BaseEntityView) and blocks (BaseBlockView) derive from it, and a block is an obstacle
 * (ICollidable) that connection routing keeps clear of.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Miratia.WISCE.Entities;
using Miratia.WISCE.UI.Views.Diagram.Styling;

namespace Miratia.WISCE.UI.Views.Diagram
{
    public enum VisualState
    {
        None,
        Normal,
        Hover,
        Selected,
        Dragging,
        Disabled,
        Decorate,
        Highlighted,
        Connected
    }

    [Flags]
    public enum DrawingFlags
    {
        None = 0
    }

    /// <summary>The way signal flows through a port.</summary>
    public enum FlowType
    {
        Input,
        Output
    }

    public static class RouterOptions
    {
        public const int CONNECTION_ROUTING_MARGIN = 10;
    }

    public interface ICollidable
    {
        Rectangle Area { get; }
        Padding DetectionMargin { get; }
        Element Parent { get; }
    }

    public class ElementIdentity
    {
        public Guid GUID { get; } = Guid.NewGuid();
    }

    /// <summary>An element's place on its canvas (the surface).</summary>
    public class ElementNode
    {
        private readonly Element m_element;

        public ElementNode(Element element)
        {
            m_element = element;
        }

        public Canvas Surface { get { return m_element.Canvas; } }
        public int X { get { return m_element.Left; } }
        public int Y { get { return m_element.Top; } }
        public int Width { get { return m_element.m_width; } }
        public int Height { get { return m_element.m_height; } }
        public Rectangle Area { get { return m_element.Area; } }
    }

    /// <summary>A bend point of a connection's route.</summary>
    public class ConnectionNode
    {
        public Point Location { get; set; }
    }

    public class CanvasDragEventArgs : EventArgs
    {
        public CanvasDragEventArgs(IDataObject data, Point location)
        {
            Data = data;
            Location = location;
        }

        public IDataObject Data { get; private set; }
        public Point Location { get; private set; }
        public DragDropEffects Effect { get; set; }
    }

    public abstract class Element
    {
        public int m_width;
        public int m_height;
        private Canvas m_canvas;

        protected Element()
        {
            Node = new ElementNode(this);
            Children = new ElementCollection(this);
            State = VisualState.Normal;
        }

        public Element Parent { get; set; }
        public object Key { get; set; }
        public string Text { get; set; }
        public int Left { get; set; }
        public int Top { get; set; }
        public int Right { get { return Left + m_width; } }
        public int Bottom { get { return Top + m_height; } }
        public Rectangle Area { get { return new Rectangle(Left, Top, m_width, m_height); } }
        public ElementIdentity Identity { get; } = new ElementIdentity();
        public ElementNode Node { get; private set; }
        public ElementCollection Children { get; private set; }
        public VisualState State { get; set; }

        public List<Element> LeftTopDock { get; } = new List<Element>();
        public List<Element> LeftBottomDock { get; } = new List<Element>();
        public List<Element> RightTopDock { get; } = new List<Element>();
        public List<Element> RightBottomDock { get; } = new List<Element>();
        public List<Element> TopLeftDock { get; } = new List<Element>();
        public List<Element> TopRightDock { get; } = new List<Element>();
        public List<Element> BottomLeftDock { get; } = new List<Element>();
        public List<Element> BottomRightDock { get; } = new List<Element>();

        public event EventHandler MouseHover;
        public event EventHandler MouseLeave;

        /// <summary>The canvas the element is on: its own, else its parent's.</summary>
        public virtual Canvas Canvas
        {
            get { return m_canvas ?? (Parent != null ? Parent.Canvas : null); }
            set { m_canvas = value; }
        }

        public Canvas DiagramControl { get { return Canvas; } }

        public virtual string FullyQualifiedName
        {
            get { return Parent != null && Parent.FullyQualifiedName != null ? Parent.FullyQualifiedName + "." + Text : Text; }
        }

        protected virtual void Draw(Graphics graphics, VisualState state, DrawingFlags flags)
        {
            using (GraphicsPath path = CreateBackgroundPath())
            using (Pen pen = new Pen(state == VisualState.Hover || state == VisualState.Selected ? Color.DarkBlue : Color.Gray))
                graphics.DrawPath(pen, path);
        }

        protected virtual GraphicsPath CreateBackgroundPath()
        {
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(Area);
            return path;
        }

        public virtual bool IsHit(int x, int y, IDataObject data)
        {
            return Area.Contains(x, y);
        }

        /// <summary>Draws the element, then its children.</summary>
        public void Paint(Graphics graphics, DrawingFlags flags)
        {
            Draw(graphics, State, flags);
            foreach (Element child in Children)
                child.Paint(graphics, flags);
        }

        internal void OnMouseHover()
        {
            if (MouseHover != null) MouseHover(this, EventArgs.Empty);
        }

        internal void OnMouseLeave()
        {
            if (MouseLeave != null) MouseLeave(this, EventArgs.Empty);
        }
    }

    /// <summary>Extent of the elements docked in one list; 0 for an empty list.</summary>
    public static class DockExtensions
    {
        public static int Top(this List<Element> dock) { return dock.Count == 0 ? 0 : dock.Min(e => e.Top); }
        public static int Bottom(this List<Element> dock) { return dock.Count == 0 ? 0 : dock.Max(e => e.Bottom); }
        public static int Left(this List<Element> dock) { return dock.Count == 0 ? 0 : dock.Min(e => e.Left); }
        public static int Right(this List<Element> dock) { return dock.Count == 0 ? 0 : dock.Max(e => e.Right); }
        /// <summary>Height taken by the list, from its top element's top to its bottom element's bottom.</summary>
        public static int BottomEx(this List<Element> dock) { return dock.Bottom() - dock.Top(); }
        /// <summary>Width taken by the list, from its left element's left to its right element's right.</summary>
        public static int RightEx(this List<Element> dock) { return dock.Right() - dock.Left(); }
    }

    public class BaseEntityView<T> : Element where T : Entity
    {
        private T m_entity;

        /// <summary>Raised when the view is given another entity.</summary>
        public event EventHandler EntityChanged;

        public T Entity
        {
            get { return m_entity; }
            set
            {
                m_entity = value;
                if (EntityChanged != null) EntityChanged(this, EventArgs.Empty);
            }
        }

        public override string FullyQualifiedName
        {
            get { return Entity != null ? Entity.EntityPath : base.FullyQualifiedName; }
        }
    }

    public class BaseBlockView : BaseEntityView<BlockEntity>, ICollidable
    {
        public Padding DetectionMargin { get; set; } = new Padding(RouterOptions.CONNECTION_ROUTING_MARGIN);

        /// <summary>Fills and outlines the block in the default block style and writes its text in it.</summary>
        protected override void Draw(Graphics graphics, VisualState state, DrawingFlags flags)
        {
            Style style = Style.DefaultBlock;
            graphics.FillRectangle((style.Fill[state] ?? style.Fill[VisualState.Normal]).GetBrush(Area), Area);
            graphics.DrawRectangle((style.Draw[state] ?? style.Draw[VisualState.Normal]).Pen, Area);
            TextStyle text = style.Text[VisualState.Normal];
            graphics.DrawString(Text, text.Font, text.Brush, Area, text.Format);
        }

        public List<PortView> InterconnectionPorts
        {
            get { return Children.OfType<PortView>().ToList(); }
        }

        /// <summary>The connections on the canvas that start or end at one of this block's ports.</summary>
        public List<ConnectionView> GetAllConnections()
        {
            List<PortView> ports = InterconnectionPorts;
            if (Canvas == null)
                return new List<ConnectionView>();
            return Canvas.Elements.OfType<ConnectionView>().Where(c => ports.Contains(c.Source) || ports.Contains(c.Sink)).ToList();
        }
    }
}
