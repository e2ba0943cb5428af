/*
 * Hosts a ChartDirector WinChartViewer and forwards zoom and canvas selection settings to a
 * separate MultiFieldChartDisplay assigned through ChartCanvas. UpdateControls stores the given
 * properties and pushes them onto that canvas through ApplyProperties. It also switches the viewer
 * to scroll-on-drag with a crosshair cursor and a 1.1 wheel zoom ratio, then repaints.
 * SetAxisRange fixes the associated axis to an integer range with three labels and records it in
 * LowerLimit and UpperLimit, which RestoreAxisLimits later writes back. ChartCanvas and
 * AssociatedAxis are dereferenced without checks, so they must be assigned before these methods
 * run.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ChartDirector;

namespace Miratia.WISCE.UIComponents
{
    /// <summary>
    /// A .NET control that represents a zoomable chart.
    /// </summary>
    [LicenseProvider(typeof(WLicenseProvider))]
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(MultiFieldChartDisplay))]
    public class AxisZoomChartControl : UserControl
    {
        private Control zoomChart;
        private Color viewWindowColour;
        private ZoomProperties zoomProperties;
        private CanvasProperties canvasProperties;
        private MultiFieldChartDisplay chartCanvas;
        private XYChart chart;
        private Axis associatedAxis;
        private int[] colourPalette;
        private Color defaultChartBackgroundColour;
        private bool isWidthIgnored;
        private bool isHeightIgnored;
        private bool isLogarithmic;
        private double upperLimit;
        private double lowerLimit;

        public Axis AxisX;
        public Axis AxisX2;
        public Axis AxisY;
        public Axis AxisY2;

        /// <summary>
        /// Cached plot and viewport geometry; minimumAxisValue and maximumAxisValue are written
        /// only by SetAxisRange.
        /// </summary>
        private int plotLeft;
        private int minimumAxisValue;
        private int plotTop;
        private int plotWidth;
        private int plotHeight;
        private int viewportLeft;
        private int viewportTop;
        private int maximumAxisValue;

        private IContainer components;
        private WinChartViewer chartViewer;

        /// <summary>
        /// A .NET event that is raised when the parameters for the chart have been changed.
        /// </summary>
        public event ChainedEventHandler ZoomChanged;
        /// <summary>
        /// The colour that represents the current view on the chart.
        /// </summary>
        public Color ViewWindowColour { get { return viewWindowColour; } set { viewWindowColour = value; } }
        /// <summary>
        /// The colours used on the chart for charting.
        /// </summary>
        public int[] ColourPalette { get { return colourPalette; } set { colourPalette = value; } }
        /// <summary>
        /// The colour of the background of the chart view.
        /// </summary>
        public Color DefaultChartBackgroundColour { get { return defaultChartBackgroundColour; } set { defaultChartBackgroundColour = value; } }

        [Browsable(false)]
        public MultiFieldChartDisplay ChartCanvas { get { return chartCanvas; } set { chartCanvas = value; } }
        [Browsable(false)]
        public Axis AssociatedAxis { get { return associatedAxis; } set { associatedAxis = value; } }
        [Browsable(false)]
        public CanvasProperties CanvasProperties { get { return canvasProperties; } set { canvasProperties = value; } }
        [Browsable(false)]
        public ZoomProperties ZoomProperties { get { return zoomProperties; } set { zoomProperties = value; } }
        [Browsable(false)]
        public bool IsWidthIgnored { get { return isWidthIgnored; } set { isWidthIgnored = value; } }
        [Browsable(false)]
        public bool IsHeightIgnored { get { return isHeightIgnored; } set { isHeightIgnored = value; } }
        [Browsable(false)]
        public bool IsLogarithmic { get { return isLogarithmic; } set { isLogarithmic = value; } }
        [Browsable(false)]
        public double UpperLimit { get { return upperLimit; } set { upperLimit = value; } }
        [Browsable(false)]
        public double LowerLimit { get { return lowerLimit; } set { lowerLimit = value; } }

        /// <summary>
        /// Runs once per type before first use; LicenseManager.Validate throws a LicenseException
        /// if no valid licence is granted, so construction fails before any instance exists.
        /// </summary>
        static AxisZoomChartControl()
        {
            LicenseManager.Validate(typeof(AxisZoomChartControl));
        }

        /// <summary>
        /// Initialises a new instance of the AxisZoomChartControl class.
        /// </summary>
        public AxisZoomChartControl()
        {
            InitializeComponent();

            // Forces a repaint whenever the control is shown or hidden, so it never displays stale
            // content after becoming visible again.
            this.VisibleChanged += (s, e) => Invalidate();
        }

        /// <summary>
        /// Event handler for the zoom changed event.
        /// </summary>
        /// <param name="sender">The object on which it is raised.</param>
        /// <param name="e">Event arguments.</param>
        public void ZoomChangedEventHandler(object sender, EventArgs e)
        {

        }

        #region Specialised Event Handlers
        /// <summary>
        /// Keeps the canvas background pinned to DefaultChartBackgroundColour on every layout pass;
        /// the comparison skips the assignment, and the repaint it would cause, when the colour
        /// already matches.
        /// </summary>
        private void OnChartLayout(object sender, LayoutEventArgs e)
        {
            if (ChartCanvas.BackColor != DefaultChartBackgroundColour)
            {

                ChartCanvas.BackColor = DefaultChartBackgroundColour;

            }
        }

        /// <summary>
        /// Undoes the crosshair cursor that UpdateControls sets on the inner canvas.
        /// </summary>
        private void RestoreDefaultCursor(object sender, MouseEventArgs e)
        {
            if (ChartCanvas.ChartCanvas.Cursor != Cursors.Default)
            {
                ChartCanvas.ChartCanvas.Cursor = Cursors.Default;
            }
        }
        #endregion
        /// <summary>
        /// Updates the selection controls to show the new parameters.
        /// </summary>
        /// <param name="zoomProperties">The new zoom parameters.</param>
        /// <param name="canvasProperties">The new canvas selection parameters.</param>
        public void UpdateControls(ZoomProperties zoomProperties, CanvasProperties canvasProperties)
        {
            // Mouse mode and cursor are set before the properties are applied, and the wheel ratio
            // after; a ratio of 1.1 zooms by ten percent per wheel step.
            ChartCanvas.ChartViewer.MouseUsage = WinChartMouseUsage.ScrollOnDrag;

            ChartCanvas.ChartCanvas.Cursor = Cursors.Cross;

            ZoomProperties = zoomProperties;

            CanvasProperties = canvasProperties;

            // Writes the just-stored properties onto ChartCanvas, so the canvas and this control
            // hold the same objects.
            ApplyProperties(ZoomProperties, CanvasProperties);

            ChartCanvas.ChartViewer.MouseWheelZoomRatio = 1.1;

            this.Invalidate();
        }

        private void AttachHoverHandlers(Control zoomChart)
        {
            zoomChart.MouseLeave += DocumentUtil.HoverChangedHandler;
            zoomChart.MouseEnter += DocumentUtil.HoverChangedHandler;
        }

        /// <summary>
        /// Matches the given control to the current pixel size of the canvas's chart viewer.
        /// </summary>
        private void SizeZoomChart(Control zoomChart)
        {
            int width, height;
            width = ChartCanvas.ChartViewer.Width;
            height = ChartCanvas.ChartViewer.Height;
            zoomChart.Width = width;
            zoomChart.Height = height;
        }

        /// <summary>
        /// Pulls the canvas's current properties and passes them back through UpdateControls, which
        /// writes them onto the same canvas again and reapplies the mouse settings.
        /// </summary>
        private void OnChartCanvasChanged(object sender, EventArgs e)
        {
            ZoomProperties = ChartCanvas.ZoomProperties;
            CanvasProperties = ChartCanvas.CanvasProperties;

            UpdateControls(ZoomProperties, CanvasProperties);
        }

        private void OnRedrawRequired(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        private void OnChartMouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// The second argument is stored as the canvas's CanvasProperties.
        /// </summary>
        private void ApplyProperties(ZoomProperties zoomProperties, CanvasProperties selectionProperties)
        {
            ChartCanvas.ZoomProperties = zoomProperties;
            ChartCanvas.CanvasProperties = selectionProperties;
        }

        private void OnChartMouseUp(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Handler for the mouse wheel event.
        /// </summary>
        /// <param name="sender">The object on which it is raised.</param>
        /// <param name="e">Event Arguments.</param>
        public void MouseWheelEventHandler(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Restores the limits last recorded by SetAxisRange, or whatever was assigned to
        /// UpperLimit and LowerLimit since.
        /// </summary>
        private void RestoreAxisLimits(object sender, EventArgs e)
        {
            this.AssociatedAxis.MaxLimit = this.UpperLimit;
            this.AssociatedAxis.MinLimit = this.LowerLimit;
        }

        /// <summary>
        /// Fixes the axis to exactly minimumValue through maximumValue and labels it at both ends
        /// and the middle; for example, 0 and 100 give labels "0", "50" and "100".
        /// </summary>
        private void SetAxisRange(int maximumValue, int minimumValue, ZoomProperties zoomProperties)
        {
            this.maximumAxisValue = maximumValue;
            this.minimumAxisValue = minimumValue;

            AssociatedAxis.MinLimit = minimumValue;
            AssociatedAxis.MaxLimit = maximumValue;

            // Despite its name, range holds the midpoint; dividing by 2.0 keeps fractions, so 0
            // and 5 give 2.5 rather than 2.
            double range = ((maximumValue - minimumValue) / 2.0) + minimumValue;
            AssociatedAxis.GridDensity = 2;

            AssociatedAxis.setLabels(new string[] { minimumValue.ToString(), range.ToString(), maximumValue.ToString() });
            // Read back from the axis after assignment, so the stored limits are the values the
            // axis actually holds.
            this.LowerLimit = AssociatedAxis.MinLimit;
            this.UpperLimit = AssociatedAxis.MaxLimit;
        }

        /// <summary>
        /// Only the designer container is disposed here; the base call then disposes child controls
        /// such as chartViewer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while the viewer is added, and ResumeLayout(false) defers the layout
        /// pass rather than forcing it immediately.
        /// </summary>
        private void InitializeComponent()
        {
            this.chartViewer = new WinChartViewer();
            this.SuspendLayout();
            this.Controls.Add(this.chartViewer);
            this.ResumeLayout(false);
        }
    }
}
