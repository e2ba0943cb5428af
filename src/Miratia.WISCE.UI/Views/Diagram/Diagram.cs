/*
 * Shows a diagram canvas inside a control with its own vertical and horizontal scrollbars, and
 * keeps the bars and the canvas position in step. Arrow keys, the mouse wheel and the side mouse
 * buttons all go through Scroll. Scroll clamps the change to the bar's range and then moves the
 * canvas to the negated bar values. Every such change is wrapped in BeginUpdate and EndUpdate.
 * These two methods bind the bars to the canvas origin and then unbind them, and EndUpdate copies
 * the origin back into the bars. OnResize lays the bars out again and sizes the canvas to the area
 * left between them.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Linq;

using KeyEventArgs = System.Windows.Forms.KeyEventArgs;
using MouseEventArgs = System.Windows.Forms.MouseEventArgs;

using Miratia.WISCE.Common;
using Miratia.WISCE.Entities;
using Miratia.WISCE.MVVM;
using Miratia.WISCE.Plugins;
using Miratia.WISCE.UI.CustomControls;

namespace Miratia.WISCE.UI.Views.Diagram
{
    /// <summary>
	/// Class to allow the graphical display an instance of a relationship between pluggable blocks.
	/// </summary>
	[LicenseProvider(typeof(Copyright2007LicenseManager))]
	public partial class Diagram : ControlView
	{
        const int MINIMUM_DIAGRAM_ZOOM_FACTOR = 100;
        const int MAXIMUM_DIAGRAM_ZOOM_FACTOR = 500;
        const int SCROLLBAR_SCROLLING_INCREMENT = 10;
        /// <summary>
        /// Step used by the Up and Down keys.
        /// </summary>
        const int SCROLLWHEEL_SCROLLING_INCREMENT = 10;
        /// <summary>
        /// Step used by the side mouse buttons.
        /// </summary>
        const int PAGEHOP_INCREMENT = 10;
        const int ZOOM_LEVEL_INCREMENT = 250;   
        /// <summary>
        /// Added to each bar's Maximum in OnResize as extra scroll room.
        /// </summary>
        const int SCROLLBAR_MARGIN = 20;

        #region Private Variables

        /// <summary>
        /// Defines the visible area of the Diagram graphical control space on the form.
        /// </summary>
        Canvas viewArea;
        /// <summary>
        /// Compared in OnResize so the canvas is only refreshed when its size actually changed.
        /// </summary>
        Size canvasSizeOnPreviousResize = Size.Empty;
        Point previousViewAreaScrollPosition = new Point(int.MinValue, int.MinValue);

	    #endregion Locals
        #region Properties
	    #region ZoomAmount Branding Control Property Overrides

        /// <summary>
        /// Redeclared with new only to change editor visibility; both accessors forward to the base
        /// property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        public new int MinimumZoomAmount
        {
            get { return base.MinimumZoomAmount; }
            set { base.MinimumZoomAmount = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Always)]
        public new int MaximumZoomAmount
        {
            get { return base.MaximumZoomAmount; }
            set { base.MaximumZoomAmount = value; }
        }

        #endregion ZoomAmount Branding Control Property Overrides
        #region Diagram Canvas Property

        public Canvas Canvas { get { return viewArea; } }

        #endregion Diagram Canvas Property
        #region BlockEntity Root Property

        /// <summary>
        /// Hidden from the designer and not serialised; reads and writes go straight through to the
        /// canvas.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BlockEntity Root
        {
            get { return Canvas.Root;  }
            set { Canvas.Root = value; }
        }

        #endregion BlockEntity Root Property

        #endregion Properties
        #region Event Handlers

        #region Canvas and Viewable Area Event Handlers
        #region Control Event Handler

        /// <summary>
        /// Marks the event handled up front and clears it again in the default branch, so only
        /// Escape, Up and Down are consumed. Other keys pass on to the rest of the form.
        /// </summary>
        void DiagramControl_OnKeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;
            switch (e.KeyCode)
            {
                case Keys.Escape: DeselectAllBlocks(); break;
                case Keys.Up:     Scroll(Orientation.VERTICAL,   -SCROLLWHEEL_SCROLLING_INCREMENT); break; ;
                case Keys.Down:   Scroll(Orientation.VERTICAL,    SCROLLWHEEL_SCROLLING_INCREMENT); break; ;
                default:          e.Handled = false; break;
            }
        }

        #endregion Control Event Handler
        #region Canvas Event Handler

        /// <summary>
        /// Hands the same canvas to MiniGraph again on every move of the canvas.
        /// </summary>
        void DiagramCanvas_OnLocationChanged(object sender, LocationEventArgs e)
        {
            MiniGraph.Canvas = viewArea;
        }

        #endregion Canvas Event Handler
        #region ViewableArea Event Handlers

        /// <summary>
        /// The delta is negated, so a wheel turned away from the user (Delta 120) gives -10 and
        /// scrolls up, or -30 with Shift. Two notches toward the user (Delta -240) give 20. Integer
        /// division truncates, so Delta 60 gives -5.
        /// </summary>
        void ViewableArea_OnMouseWheel(object sender, MouseEventArgs e)
        {
            //We are using 120 here, to represent a single "mouse scroll click" because that is the normal for windows.
            //Holding Shift whilst spinning the mouse wheel triples the amount of scrolling, from 10 to 30.
            Scroll(Orientation.VERTICAL, ((((ModifierKeys & Keys.Shift) == Keys.Shift) ? 30 : 10) * (-e.Delta)) / 120);
        }

        /// <summary>
        /// XButton1 moves the view up by PAGEHOP_INCREMENT and XButton2 moves it down; every other
        /// button is ignored.
        /// </summary>
        void ViewableArea_OnMouseDown(object o, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.XButton1:
                    Scroll(Orientation.VERTICAL, -PAGEHOP_INCREMENT); break;
                case MouseButtons.XButton2:
                    Scroll(Orientation.VERTICAL, PAGEHOP_INCREMENT); break;
                default:
                    break;
            }
        }

        #endregion ViewableArea Event Handlers
        #endregion Canvas and Viewable Area Event Handlers

        /// <summary>
        /// Clamps to Minimum..Maximum-LargeChange. With Value 5 and change -10 the result is 0.
        /// With Maximum 300, LargeChange 100 and Value 195, a change of +10 stops at 200.
        /// </summary>
        void Scroll(Orientation scrollbarOrientation, int change)
        {
            ScrollBar bar = scrollbarOrientation == Orientation.VERTICAL ? (ScrollBar)vScrollBar : hScrollBar;
            
            int newValue = bar.Value + change;
            
            if (newValue < bar.Minimum)
                Scroll(bar, bar.Minimum);
            else if (newValue > bar.Maximum - bar.LargeChange)
                Scroll(bar, Math.Max(bar.Minimum, bar.Maximum - bar.LargeChange));
            else
                Scroll(bar, newValue);
        }

        /// <summary>
        /// The canvas is placed at the negative of both bar values, so a vertical value of 50 puts
        /// the canvas top at -50. EndUpdate then reloads both bars from CanvasOrigin, so the bars
        /// end at whatever the canvas reports.
        /// </summary>
        void Scroll(ScrollBar bar, int newValue)
        {
            BeginUpdate();
            bar.Value = newValue;
            Canvas.Location = new Point(-hScrollBar.Value, -vScrollBar.Value);
            EndUpdate();
        }

        #endregion Event Handlers
        #region Methods

        /// <summary>
        /// The control is first grown to at least the canvas size, and setting Size here raises
        /// another resize.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (Size.Width < Canvas.Size.Width) Size = new Size(Canvas.Size.Width, Size.Height);
            if (Size.Height < Canvas.Size.Height) Size = new Size(Size.Width, Canvas.Size.Height);

            BeginUpdate();
            vScrollBar.Top = 0;
            vScrollBar.Left = Width - vScrollBar.Width;
            vScrollBar.Height = Height - hScrollBar.Height;
            vScrollBar.Minimum = 0;
            // After that growth, Height is at least the canvas height, so this comes out between 0
            // and SCROLLBAR_MARGIN. A 380-high canvas in a 400-high control gives max(0,
            // 380-400+20) = 0.
            vScrollBar.Maximum = Math.Max(0, Canvas.Size.Height - Height + SCROLLBAR_MARGIN);
            vScrollBar.LargeChange = Size.Height;

            hScrollBar.Left = 0;
            hScrollBar.Top = Height - hScrollBar.Height;
            hScrollBar.Width = Width - vScrollBar.Width;
            hScrollBar.Minimum = 0;
            hScrollBar.Maximum = Math.Max(0, Canvas.Size.Width - Width + SCROLLBAR_MARGIN);
            hScrollBar.LargeChange = Size.Width;

            // The overview stays in the top right corner, beside the vertical bar.
            MiniGraph.Location = new Point(vScrollBar.Left - MiniGraph.Width - 4, 4);

            // The canvas is shrunk to the area not covered by the two bars.
            Canvas.Size = new Size(Width - vScrollBar.Width, Height - hScrollBar.Height);

            if (Canvas != null && canvasSizeOnPreviousResize != Canvas.Size)
            {
                canvasSizeOnPreviousResize = Canvas.Size;
                Canvas.Refresh();
            }

            EndUpdate();
            previousViewAreaScrollPosition = Point.Empty;
        }
        /// <summary>
        /// Turn legal size checking and automatic scrollbar positioning off, so that scrolling can be modified properly.
        /// </summary>
        public void BeginUpdate()
        {
            // DataSourceUpdateMode.Never makes the binding one-way, pulling CanvasOrigin into the
            // bar and never writing back. The null value maps to 0. Each call must be followed by
            // EndUpdate before the next, because EndUpdate is what removes these bindings.
            vScrollBar.DataBindings.Add("Value", Canvas, "CanvasOrigin.Y", true, DataSourceUpdateMode.Never, 0);
            hScrollBar.DataBindings.Add("Value", Canvas, "CanvasOrigin.X", true, DataSourceUpdateMode.Never, 0);
        }
        /// <summary>
        /// Restart legal size checking and automatic scrollbar positioning.
        /// </summary>
        public void EndUpdate()
        {
            // Clears every binding on both bars and then copies the origin across once by hand.
            vScrollBar.DataBindings.Clear();
            hScrollBar.DataBindings.Clear();
            vScrollBar.Value = Canvas.CanvasOrigin.Y;
            hScrollBar.Value = Canvas.CanvasOrigin.X;
        }

        void Diagram_LicenseChecked(object sender, EventArgs e)
        {
            // Reloads the root from the active project and resets the size, which runs OnResize
            // again.
            Root = Singleton.ActiveProject.Root;
            Size = new Size(600, 400);
        }

        /// <summary>
        /// This centres the diagram on a given point, for useful recentring and point based zooming.
        /// </summary>
        /// <param name="centerPoint">The point to center the diagram on.</param>
        public void CenterDiagramAt(Point centerPoint)
        {
            // Centres by subtracting half a page: with Y 500 and LargeChange 400 the value is 300,
            // then clamped to 0..Maximum. Only the bar values are set here; unlike Scroll, this
            // does not assign Canvas.Location.
            vScrollBar.Value = Math.Min(vScrollBar.Maximum, Math.Max(0, centerPoint.Y - vScrollBar.LargeChange / 2));
            hScrollBar.Value = Math.Min(hScrollBar.Maximum, Math.Max(0, centerPoint.X - hScrollBar.LargeChange / 2));
        }
        void DeselectAllBlocks()
        {
            // Selection is held by the canvas's elements, so clearing it there deselects every block.
            Canvas.DeselectTree();
        }
        #endregion Methods

        #region Constructor
        static Diagram()
        {
            // Runs once before the first instance is made; LicenseManager.Validate throws a
            // LicenseException if no valid licence is granted.
            LicenseManager.Validate(typeof(Diagram));
        }

        /// <summary>
        /// Declare the event handlers for the graphical output area.
        /// </summary>
        public Diagram()
        {
            InitializeComponent();

            Root = Singleton.ActiveProject.Root;

            // The starting ranges use MINIMUM_DIAGRAM_ZOOM_FACTOR as the margin and subtract 1. A
            // 1000-high canvas in a 400-high control gives 1000-400+100-1 = 699.
            BeginUpdate();
            Canvas.DeselectTree();
            Canvas.Location = Point.Empty;
            vScrollBar.Minimum = 0;
            vScrollBar.Maximum = Math.Max(0, Canvas.Size.Height - Height + MINIMUM_DIAGRAM_ZOOM_FACTOR)-1;
            vScrollBar.LargeChange = Height;
            hScrollBar.Minimum = 0;
            hScrollBar.Maximum = Math.Max(0, Canvas.Size.Width  - Width  + MINIMUM_DIAGRAM_ZOOM_FACTOR)-1;
            hScrollBar.LargeChange = Width;
            EndUpdate();

            (Canvas.Parent as Panel).AutoScroll = false;
            // The parent panel's own scrolling is switched off first, so only these bars move the
            // canvas. Setting the size then triggers OnResize, and the canvas size it leaves is
            // recorded as the baseline.
            Size = new System.Drawing.Size(600, 400);
            canvasSizeOnPreviousResize = Canvas.Size;
        }
        #endregion Constructor
        #region Destructor

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components only when called from Dispose rather than from a
            // finaliser.
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }

        #endregion Destructor
    }
}
