/*
 * Draws a ChartDirector line chart inside a WinForms user control, with one series per configured
 * data source, plus zoom buttons, axis-range up-downs and a control panel that can be hidden. Any
 * change to DataSources, or setting PluginControl, runs ConfigureData. It rebuilds the list of
 * live IMultiFieldDataSource<double> objects, applies the chart's polling settings to them and
 * subscribes to their value and error events. Every redraw goes through RefreshViewer, which does
 * nothing until ConfigureData has run once; after that it creates a fresh XYChart the size of the
 * viewer and lets DisplayChart add the axes and one line layer per source. Source value changes,
 * resizes, axis-range edits, zooming and the Update button all end in that same redraw, and value
 * changes raised off the UI thread are posted back to it first.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ChartDirector;
using Miratia.WISCE.Common;
using Miratia.WISCE.Plugins;

#endregion

namespace Miratia.WISCE.UIComponents
{
    /// <summary>
    /// ToolboxBitmap(typeof(MultiFieldChart)) looks for an embedded bitmap resource named after
    /// this type. If none is found, the toolbox falls back to a default icon.
    /// </summary>
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(MultiFieldChart))]
    public class MultiFieldChart : UserControl, IPluginControl, IPoller
    {
        #region Public Static Fields
        /// <summary>
        /// These public static fields are mutable and shared by every chart instance in the
        /// process, so assigning one changes the look of all charts drawn afterwards.
        /// </summary>
        public static int LineWidthZero = 0;
        /// <summary>
        /// Used by DisplayChart as the pixel width of every series line, so assigning it changes
        /// the line width of all charts on their next redraw.
        /// </summary>
        public static int LineWidthTwo = 2;
        public static int InvisibleTicks = -1;
        public static Color LegendBoxBackgroundColorDarkGray = Color.FromKnownColor(KnownColor.DarkGray);
        public static bool HorizontalLegendBox = false;
        public static string LegendFontArialBold = "Arial Bold";
        public static int DefaultLegendFontSize = 8;
        /// <summary>
        /// Passed through to ChartDirector as its alignment code. Keep it in step with the other
        /// legend settings rather than changing it on its own.
        /// </summary>
        public static int LegendBoxAlignmentTopLeft = 7;
        /// <summary>
        /// The minor tick frequency is half the major one, so every second minor tick lands on a
        /// major tick (25 * 2 = 50).
        /// </summary>
        public static int DefaultMajorTickFrequency = 50;
        public static int DefaultMinorTickFrequency = 25;
        #endregion

        #region Private Fields
        /// <summary>
        /// Static, so all instances share the same zoom step.
        /// </summary>
        private static double defaultZoomRatio = 0.9;
        private static string chartLicenseCode = "<CHARTDIRECTOR-LICENSE-CODE>";

        private GridType gridType;
        private WISCEPluginControl _PluginControl;

        /// <summary>
        /// Read only inside ConfigureData, so a new value reaches the data sources only when they
        /// are rebuilt. Zero hands the polling interval, the polling flag and the notify-unchanged
        /// flag over to each ChartDataSourceInfo.
        /// </summary>
        private int pollingInterval;
        private int pollingTimeElapsed;
        private bool polling;
        private int pollingTimeElapsed2ndTimer;
        private int pollingInterval2ndTimer;
        private Control parent;
        private bool receivedFirstLicenseCheckResult;
        private bool firstDataLoad;
        private string chartTitle;
        private String xAxisTitle;
        private string yAxisTitle;
        private Color backgroundColor;
        private Color plotAreaColor;
        private Color gridColor;
        private Color dashLineColor;
        /// <summary>
        /// Whole-number copies of the X range up-downs. numericUpDown_ValueChanged refreshes them
        /// whenever either up-down changes, and DisplayChart reads them through XAxisLowerLimit and
        /// XAxisUpperLimit.
        /// </summary>
        private int xAxisLowerLimit;
        private int xAxisUpperLimit;
        private String[] colorset;
        private double xAxisLabelAngle;
        private double xSettlingtimeTotal;
        private double xSettlingtime;
        private double ySettlingtimeTotal;
        private double ySettlingtime;
        private Padding plotMargins;
        /// <summary>
        /// Replaced by a new XYChart on every RefreshViewer call, so no drawing state carries over
        /// from one redraw to the next.
        /// </summary>
        private ChartDirector.XYChart m_fieldChart;
        private ChartDirector.XYChart m_cloneChart;
        private ObservableCollection<ChartDataSourceInfo> datasources;
        private bool chartConfigured;
        /// <summary>
        /// Gates RefreshViewer. It stays false until ConfigureData finishes, so the chart is not
        /// drawn before the source list has been built at least once.
        /// </summary>
        private bool dataConfigured;
        private bool mouseDown;
        private bool xZoomed;
        private bool yZoomed;
        private bool redrawPending;
        private int selectedXIndex;
        private bool hasSelectedX;
        private int selectedYIndex;
        private bool hasSelectedY;
        private bool errorSet;
        /// <summary>
        /// Collects every non-null message passed to SetError, one line each, until a null message
        /// clears it.
        /// </summary>
        private StringBuilder errorMessages;
        private bool pollNotifyUnchanged;
        private bool xAxisLogarithmic;
        private bool yAxisLogarithmic;
        /// <summary>
        /// The data source of each entry of DataSources, in the same order.
        /// </summary>
        private List<IMultiFieldDataSource<double>> chartSources = new List<IMultiFieldDataSource<double>>();
        #endregion

        #region Controls
        private IContainer components;
        private FlowLayoutPanel m_buttonFlowPanel;
        private RadioButton m_xyRadioButton;
        private RadioButton m_xRadioButton;
        private RadioButton m_yRadioButton;
        private Button m_ZoomInBtn;
        private Button m_ZoomOutBtn;
        private Button m_updateBtn;
        /// <summary>
        /// The only viewer that RefreshViewer is called with, and the target of every redraw.
        /// </summary>
        private ChartDirector.WinChartViewer m_chartViewer;
        private ChartDirector.WinChartViewer m_cloneViewer;
        private Panel m_xRangePanel;
        /// <summary>
        /// The up-downs hold the current axis ranges. The Y limits have no field of their own and
        /// are read straight from m_yMinUpDown and m_yMaxUpDown.
        /// </summary>
        private NumericUpDown m_xMinUpDown;
        private NumericUpDown m_xMaxUpDown;
        private Panel m_yRangePanel;
        private NumericUpDown m_yMinUpDown;
        private NumericUpDown m_yMaxUpDown;
        /// <summary>
        /// The thumbnail's type name is used exactly as it appears in the referenced assembly.
        /// </summary>
        private EHIAALNGFHFGCKPCKHLAPJEIOCAHPCACHJLP.FACOFCNNNINCLCELMCLJNBAKCJICFJPGJHHP m_thumbnail;
        private Label m_zoomLabel;
        private TrackBar m_zoomTrackBar;
        private Button m_modPanelButton;
        private Button m_resetBtn;
        private Label m_xRangeLabel;
        private Label m_xToLabel;
        private Label m_yRangeLabel;
        private Label m_yToLabel;
        private Label m_errorLabel;
        private TableLayoutPanel m_controlPanelLayout;
        private TableLayoutPanel m_mainLayout;
        #endregion

        /// <summary>
        /// InitializeComponent creates the child controls, so it has to run before any property
        /// setter or handler touches them.
        /// </summary>
        public MultiFieldChart()
            : base()
        {
            datasources = new ObservableCollection<ChartDataSourceInfo>();
            // The handler is attached before InitializeComponent, but the collection is still
            // empty at this point, so it cannot fire against controls that don't exist yet.
            datasources.CollectionChanged += OnDataSourcesCollectionChanged;
            errorMessages = new StringBuilder();
            InitializeComponent();
        }

        #region Private Event Handlers
        /// <summary>
        /// Any add, remove, replace or clear rebuilds every source, not just the one that changed.
        /// RefreshViewer does nothing until ConfigureData sets dataConfigured back to true at its
        /// end.
        /// </summary>
        private void OnDataSourcesCollectionChanged(object sender,
            NotifyCollectionChangedEventArgs e)
        {
            dataConfigured = false;
            ConfigureData();
        }

        /// <summary>
        /// Detaches this control's ValueChange handler from each current source so they stop
        /// calling back into a disposed control, then disposes the component container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (IMultiFieldDataSource<double> source in chartSources)
                    source.ValueChange -= DataSource_ValueChange;
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order of the RowStyles matters: ControlPanelHeight addresses the third one, the
        /// 60-pixel absolute row that holds the control panel. The Reset button shares the Update
        /// handler, and all four up-downs share numericUpDown_ValueChanged. The clone viewer sits
        /// inside the thumbnail control.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            m_mainLayout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 3 };
            m_chartViewer = new WinChartViewer { Dock = DockStyle.Fill, Name = "m_chartViewer" };
            m_errorLabel = new Label { AutoSize = true, ForeColor = Color.Red, Visible = false };
            m_controlPanelLayout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 5, RowCount = 1, Height = 60 };
            m_buttonFlowPanel = new FlowLayoutPanel { Dock = DockStyle.Fill };
            m_xyRadioButton = new RadioButton { Text = "XY", AutoSize = true, Checked = true };
            m_xRadioButton = new RadioButton { Text = "X", AutoSize = true };
            m_yRadioButton = new RadioButton { Text = "Y", AutoSize = true };
            m_ZoomInBtn = new Button { Text = "+", Width = 30 };
            m_ZoomOutBtn = new Button { Text = "-", Width = 30 };
            m_updateBtn = new Button { Text = "Update" };
            m_resetBtn = new Button { Text = "Reset" };
            m_modPanelButton = new Button { Text = "Panel" };
            m_buttonFlowPanel.Controls.AddRange(new Control[] { m_xyRadioButton, m_xRadioButton, m_yRadioButton, m_ZoomInBtn, m_ZoomOutBtn, m_updateBtn, m_resetBtn, m_modPanelButton });
            m_xRangePanel = new FlowLayoutPanel { Dock = DockStyle.Fill };
            m_xRangeLabel = new Label { Text = "X", AutoSize = true };
            m_xToLabel = new Label { Text = "to", AutoSize = true };
            m_xMinUpDown = new NumericUpDown { Minimum = -1000000000, Maximum = 1000000000, DecimalPlaces = 2, Width = 70 };
            m_xMaxUpDown = new NumericUpDown { Minimum = -1000000000, Maximum = 1000000000, DecimalPlaces = 2, Width = 70 };
            m_xRangePanel.Controls.AddRange(new Control[] { m_xRangeLabel, m_xMinUpDown, m_xToLabel, m_xMaxUpDown });
            m_yRangePanel = new FlowLayoutPanel { Dock = DockStyle.Fill };
            m_yRangeLabel = new Label { Text = "Y", AutoSize = true };
            m_yToLabel = new Label { Text = "to", AutoSize = true };
            m_yMinUpDown = new NumericUpDown { Minimum = -1000000000, Maximum = 1000000000, DecimalPlaces = 2, Width = 70 };
            m_yMaxUpDown = new NumericUpDown { Minimum = -1000000000, Maximum = 1000000000, DecimalPlaces = 2, Width = 70 };
            m_yRangePanel.Controls.AddRange(new Control[] { m_yRangeLabel, m_yMinUpDown, m_yToLabel, m_yMaxUpDown });
            m_zoomLabel = new Label { Text = "Zoom", AutoSize = true };
            m_zoomTrackBar = new TrackBar { Minimum = 1, Maximum = 10, Value = 1 };
            m_thumbnail = new EHIAALNGFHFGCKPCKHLAPJEIOCAHPCACHJLP.FACOFCNNNINCLCELMCLJNBAKCJICFJPGJHHP { Dock = DockStyle.Fill };
            m_cloneViewer = new WinChartViewer { Dock = DockStyle.Fill };
            m_thumbnail.Controls.Add(m_cloneViewer);
            m_controlPanelLayout.Controls.AddRange(new Control[] { m_buttonFlowPanel, m_xRangePanel, m_yRangePanel, m_zoomTrackBar, m_thumbnail });
            m_mainLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            m_mainLayout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            m_mainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 60));
            m_mainLayout.Controls.Add(m_chartViewer, 0, 0);
            m_mainLayout.Controls.Add(m_errorLabel, 0, 1);
            m_mainLayout.Controls.Add(m_controlPanelLayout, 0, 2);
            m_ZoomInBtn.Click += m_ZoomInBtn_Click;
            m_ZoomOutBtn.Click += m_ZoomOutBtn_Click;
            m_updateBtn.Click += m_updateBtn_Click;
            m_resetBtn.Click += m_updateBtn_Click;
            m_modPanelButton.Click += m_modPanelButton_Click;
            m_xMinUpDown.ValueChanged += numericUpDown_ValueChanged;
            m_xMaxUpDown.ValueChanged += numericUpDown_ValueChanged;
            m_yMinUpDown.ValueChanged += numericUpDown_ValueChanged;
            m_yMaxUpDown.ValueChanged += numericUpDown_ValueChanged;
            Controls.Add(m_mainLayout);
            Name = "MultiFieldChart";
            Size = new Size(500, 350);
            Resize += MultiFieldChart_Resize;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// DefaultValue only tells the designer when to skip serialising and what Reset restores;
        /// it never initialises pollingInterval.
        /// </summary>
        [Category("WISCE™")]
        [DefaultValue(500)]
        [Description("The polling interval in milliseconds. If set to zero the poll interval " +
            "will be taken from the datasources.")]
        [Browsable(true)]
        public int PollingInterval
        {
            // Zero is a meaningful value here: ConfigureData then takes all polling settings from
            // the individual data sources instead of from the chart.
            get { return pollingInterval; }
            set
            {
                // Doesn't reconfigure anything. Existing sources keep their old interval until
                // DataSources or PluginControl changes and ConfigureData runs again.
                pollingInterval = value;
            }
        }

        /// <summary>
        /// As with PollingInterval, DefaultValue here affects designer serialisation only, not the
        /// value the getter returns.
        /// </summary>
        [Browsable(true), DefaultValue(false), Description("If the data source should poll. If the chart's PollingInterval is set to zero the Polling setting will be taken from the datasources."), Category("WISCE™")]
        public bool Polling
        {
            get { return polling; }
            set
            {
                polling = value;
            }

        }

        [Category("WISCE™"), DefaultValue(false), Description("If the data sources notify even if the data is unchanged. If the chart's PollingInterval is set to zero the PollNotifyUnchanged setting will be taken from the datasources."), Browsable(true)]
        public bool PollNotifyUnchanged
        {
            get { return pollNotifyUnchanged; }
            set
            {
                pollNotifyUnchanged = value;
            }
        }

        /// <summary>
        /// Hidden from the property grid so the plugin host, not the designer, is the one that
        /// supplies this reference.
        /// </summary>
        [Browsable(false)]
        public WISCEPluginControl PluginControl
        {
            get
            {
                return _PluginControl;
            }
            set
            {
                // Rebuilds the sources so that block data sources created in ConfigureData pick up
                // the new plugin control. Entries whose ChartDataSourceInfo already supplies a
                // DataSource are reused as they are.
                _PluginControl = value;
                dataConfigured = false;
                ConfigureData();
            }
        }

        /// <summary>
        /// DesignerSerializationVisibility.Content makes the designer write the items into the
        /// collection returned by the getter instead of assigning a new one, so the getter must
        /// hand back a live, non-null instance.
        /// </summary>
        [Description("The DataSources the chart uses."), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("WISCE™")]
        public System.Collections.ObjectModel.Collection<ChartDataSourceInfo> DataSources
        {
            // The ObservableCollection is exposed as its Collection base type, but items added or
            // removed through that base type still raise CollectionChanged, because
            // ObservableCollection overrides the protected insert and remove methods.
            get { return datasources; }
            set
            {
                
            }
        }

        [Category("WISCE™ Chart Components"), Browsable(true), Description("The title of the chart.")]
        public string ChartTitle
        {
            get
            {
               return chartTitle;
            }
            set
            {
                chartTitle = value;
            }
        }

        [Category("WISCE™ Chart Components"), Browsable(true), Description("If the control panel on the bottom of the chart is visible.")]
        public bool ControlPanelVisible
        {
            get
            {
                // The WinForms Visible getter also reports false while any parent is hidden, so
                // this can read false even after true was assigned.
                return m_controlPanelLayout.Visible;
            }
            set
            {
                // Changes only layout. The chart is redrawn through the Resize handler only if the
                // control itself is resized.
                m_controlPanelLayout.Visible = value;
            }
        }

        [Description("The title of the x axis."), Category("WISCE™ Chart Components"), Browsable(true)]
        public string XAxisTitle
        {
            get
            {
                return xAxisTitle;
            }
            set
            {
                xAxisTitle = value;
            }
        }

        [Browsable(true), Description("The title of the y axis."), Category("WISCE™ Chart Components")]
        public string YAxisTitle
        {
            get
            {
                return yAxisTitle;
            }
            set
            {
                yAxisTitle = value;
            }
        }

        [Category("WISCE™ Chart Components"), Description("The colour of the background."), Browsable(true)]
        public System.Drawing.Color BackgroundColor
        {
            get
            {
                return backgroundColor;
            }
            set
            {
                backgroundColor = value;
            }
        }

        [Category("WISCE™ Chart Components"), Description("The colour of the plot area."), Browsable(true)]
        public Color PlotAreaColor
        {
            get
            {
                return plotAreaColor;
            }
            set
            {
                plotAreaColor = value;
            }
        }

        [Browsable(true), Category("WISCE™ Chart Components"), Description("The colour of the grid lines.")]
        public System.Drawing.Color GridColor
        {
            get
            {
                return gridColor;
            }
            set
            {
                gridColor = value;
            }
        }

        [Description("The colour of the dash lines for the coordinate indicators."), Category("WISCE™ Chart Components"), Browsable(true)]
        public Color DashLineColor
        {
            get
            {
                return dashLineColor;
            }
            set
            {
                dashLineColor = value;
            }
        }

        [Description("The margins around the plot."), Category("WISCE™ Chart Components"), Browsable(true)]
        public Padding PlotMargins
        {
            get
            {
                return plotMargins;
            }
            set
            {
                plotMargins = value;
            }
        }

        [Category("WISCE™ Chart Components"), Description("The lower limit of the x axis."), Browsable(true)]
        public double XAxisLowerLimit
        {
            // xAxisLowerLimit is stored as an int and widened to double for ScaleValue, so any
            // value kept in the field has no fractional part.
            get
            {
                // The int field drops any fractional part, so an up-down value of 2.75 makes the
                // chart's lower X limit 2.
                return ScaleValue(xAxisLowerLimit);
            }
            set
            {
                // Setting the up-down raises ValueChanged when the value differs, and that handler
                // re-reads both X up-downs into the int fields and redraws. A value outside
                // ±1,000,000,000 makes the NumericUpDown setter throw ArgumentOutOfRangeException
                // after the field has already been changed.
                xAxisLowerLimit = (int)value; m_xMinUpDown.Value = (decimal)value;
            }
        }

        [Browsable(true), Description("The upper limit of the x axis."), Category("WISCE™ Chart Components")]
        public double XAxisUpperLimit
        {
            // Same int-to-double path as XAxisLowerLimit.
            get
            {
                return ScaleValue(xAxisUpperLimit);
            }
            set
            {
                xAxisUpperLimit = (int)value; m_xMaxUpDown.Value = (decimal)value;
            }
        }

        [Browsable(true), Description("The lower limit of the y axis."), Category("WISCE™ Chart Components")]
        public double YAxisLowerLimit
        {
            get
            {
                // Returned without truncation, unlike the X limits, so the Y axis keeps fractional
                // bounds such as 0.25.
                return (double)m_yMinUpDown.Value;
            }
            set
            {
                // The redraw happens through the shared ValueChanged handler; the same
                // ±1,000,000,000 range check applies.
                m_yMinUpDown.Value = (decimal)value;
            }
        }

        [Description("The upper limit of the y axis."), Browsable(true), Category("WISCE™ Chart Components")]
        public double YAxisUpperLimit
        {
            get
            {
                return (double)m_yMaxUpDown.Value;
            }
            set
            {
                m_yMaxUpDown.Value = (decimal)value;
            }
        }

        [Browsable(true), Description("The angle of the X axis labels."), Category("WISCE™ Chart Components")]
        public double XAxisLabelAngle
        {
            get
            {
                // xAxisLabelAngle is already a double and goes through the same ScaleValue step as
                // the axis limits.
                return ScaleValue(xAxisLabelAngle);
            }
            set
            {
                xAxisLabelAngle = value;
            }
        }

        [Browsable(true), Category("WISCE™ Chart Components"), Description("If the x axis is logarithmic.")]
        public bool IsXAxisLogarithmic
        {
            get
            {
                return xAxisLogarithmic;
            }
            set
            {
                // Redraws at once, unlike the colour and margin properties, which are read only on
                // the next redraw.
                xAxisLogarithmic = value; RefreshViewer(m_chartViewer);
            }
        }

        [Category("WISCE™ Chart Components"), Browsable(true), Description("If the y axis is logarithmic.")]
        public bool IsYAxisLogarithmic
        {
            get
            {
                return yAxisLogarithmic;
            }
            set
            {
                yAxisLogarithmic = value; RefreshViewer(m_chartViewer);
            }
        }

        [Description("If the control buttons in the control panel on the bottom of the chart are visible."), Browsable(true), Category("WISCE™ Chart Components")]
        public bool ControlButtonsVisible
        {
            get
            {
                // Like the other visibility getters, this reads false while the panel or any of
                // its parents is hidden.
                return m_buttonFlowPanel.Visible;
            }
            set
            {
                m_buttonFlowPanel.Visible = value;
            }
        }

        [Description("If the x axis range control in the control panel on the bottom of the chart is visible."), Category("WISCE™ Chart Components"), Browsable(true)]
        public bool XRangeControlVisible
        {
            get
            {
                return m_xRangePanel.Visible;
            }
            set
            {
                m_xRangePanel.Visible = value;
            }
        }

        [Category("WISCE™ Chart Components"), Browsable(true), Description("If the y axis range control in the control panel on the bottom of the chart is visible.")]
        public bool YRangeControlVisible
        {
            get
            {
                return m_yRangePanel.Visible;
            }
            set
            {
                m_yRangePanel.Visible = value;
            }
        }

        [Category("WISCE™ Chart Components"), Description("If the thumbnail in the control panel on the bottom of the chart is visible."), Browsable(true)]
        public bool ThumbnailVisible
        {
            get
            {
                return m_thumbnail.Visible;
            }
            set
            {
                m_thumbnail.Visible = value;
            }
        }

        [Category("WISCE™ Chart Components"), Browsable(true), Description("If the zoom control in the control panel on the bottom of the chart is visible.")]
        public bool ZoomControlVisible
        {
            get
            {
                return m_zoomTrackBar.Visible;
            }
            set
            {
                // A single assignment sets both controls, but the getter reports only the track
                // bar.
                m_zoomTrackBar.Visible = m_zoomLabel.Visible = value;
            }
        }

        [Description("The height of the control panel on the bottom of the chart."), Category("WISCE™ Chart Components"), Browsable(true)]
        public int ControlPanelHeight
        {
            get
            {
                // RowStyle.Height is a float, so a fractional height is truncated, for example
                // 60.7 reads back as 60.
                return (int)m_mainLayout.RowStyles[2].Height;
            }
            set
            {
                m_mainLayout.RowStyles[2].Height = value;
            }
        }

        [Category("WISCE™ Chart Components"), Browsable(true), Description("The types of grid lines the chart is going to show.")]
        public GridType GridType
        {
            get
            {
                return gridType;
            }
            set
            {
                gridType = value;
            }
        }

        #endregion
        
        /// <summary>
        /// Asks each source to read its values now, then redraws. Both the Update and Reset buttons
        /// end here.
        /// </summary>
        private void m_updateBtn_Click(object sender, EventArgs e)
        {
            foreach (IMultiFieldDataSource<double> source in chartSources)
                source.ReadValues();
            RefreshViewer(m_chartViewer);
        }

        #region Control Panel Button Event Handlers

        private void m_ZoomInBtn_Click(object sender, EventArgs e)
        {
            Zoom(defaultZoomRatio);
        }

        private void m_ZoomOutBtn_Click(object sender, EventArgs e)
        {
            Zoom(1 / defaultZoomRatio);
        }

        /// <summary>
        /// Scales the ranges of the axes chosen by the radio buttons about their centres.
        /// </summary>
        private void Zoom(double ratio)
        {
            // With XY checked both conditions hold and both axes zoom; with X checked only the X
            // range changes, and with Y checked only the Y range changes.
            if (!m_yRadioButton.Checked)
                ZoomRange(m_xMinUpDown, m_xMaxUpDown, ratio);
            if (!m_xRadioButton.Checked)
                ZoomRange(m_yMinUpDown, m_yMaxUpDown, ratio);
        }

        private static void ZoomRange(NumericUpDown min, NumericUpDown max, double ratio)
        {
            // Scales the half-width about the centre. For a range of 0 to 100 and ratio 0.9, the
            // centre is 50 and the half-width becomes 45, giving 5 to 95. The zoom-out ratio 1/0.9
            // turns the same 0 to 100 into about -5.56 to 105.56.
            decimal centre = (min.Value + max.Value) / 2, half = (max.Value - min.Value) / 2 * (decimal)ratio;
            // Each assignment raises ValueChanged and redraws, so one zoom step redraws once after
            // min moves and again after max moves. A bound past ±1,000,000,000 throws
            // ArgumentOutOfRangeException.
            min.Value = centre - half;
            max.Value = centre + half;
        }

        private void m_XzoomInBtn_Click(object sender, EventArgs e)
        {


        }

        private void m_XzoomOutBtn_Click(object sender, EventArgs e)
        {

        }

        private void m_YzoomInBtn_Click(object sender, EventArgs e)
        {



        }

        private void m_YzoomOutBtn_Click(object sender, EventArgs e)
        {

        }

        private void m_logCheckBox_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void cmbArith_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void numericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Re-reads both X bounds on every change of any up-down, Y ones included, so the int
            // fields always match the X controls after the event.
            xAxisLowerLimit = (int)m_xMinUpDown.Value;
            xAxisUpperLimit = (int)m_xMaxUpDown.Value;
            RefreshViewer(m_chartViewer);
        }
       
        #endregion
        #region IPollingControl Members


        public void DataSource_ValueChange(object caller, IBaseDataSource dataSource)
        {
            // Sources may raise ValueChange on another thread. BeginInvoke posts the redraw to the
            // UI thread and returns without waiting for it to run.
            if (InvokeRequired)
                BeginInvoke((MethodInvoker)delegate { RefreshViewer(m_chartViewer); });
            else
                RefreshViewer(m_chartViewer);
        }

        public void SetError(string value)
        {
            // A null message clears all collected text and hides the label; any other message is
            // appended. For example, "a" then "b" shows two lines, and a following null empties
            // the label.
            errorSet = value != null;
            if (errorSet)
                errorMessages.AppendLine(value);
            else
                errorMessages.Length = 0;
            m_errorLabel.Text = errorMessages.ToString();
            m_errorLabel.Visible = errorSet;
        }

        #endregion

        #region Protected Event Handlers

        private void MultiFieldChart_Paint(object sender, PaintEventArgs e)
        {

        }
        private void MultiFieldChart_Layout(object sender, LayoutEventArgs e)
        {

        }
        private void MultiFieldChart_Resize(object sender, EventArgs e)
        {
            RefreshViewer(m_chartViewer);
        }
        #endregion

        #region Private Chart Methods

        private void DisplaySeries(object sender, ChartDirector.WinViewPortEventArgs e)
        {

        }

        private void DrawCursorLines(ChartDirector.XYChart chart, int x, int y)
        {

        }

        #endregion

        #region Private Chart Methods

        private void ConfigureChart(ChartDirector.WinChartViewer viewer)
        {

        }

        private void ConfigureCloneChart(ChartDirector.WinChartViewer viewer)
        {

        }

        private void ConfigureData()
        {
            foreach (IMultiFieldDataSource<double> source in chartSources)
                source.ValueChange -= DataSource_ValueChange;
            chartSources.Clear();
            foreach (ChartDataSourceInfo info in datasources)
            {
                // A DataSource already set on the info is used as is. Otherwise a block source for
                // FieldName and FieldCount is wrapped in a converter to double: a fixed-point
                // converter when DataSourceType is FixedPoint, and a plain UInt64 conversion
                // otherwise.
                IMultiFieldDataSource<double> source = info.DataSource ?? new MultiFieldConverterDataSource<double, ulong>(
                    new MultiFieldBlockDataSource(_PluginControl, info.FieldName, info.FieldCount),
                    info.DataSourceType == ConverterType.FixedPoint ? new FixedPointToDoubleConverter(info.IsSigned, info.NumberOfIntegerBits, info.NumberOfFractionalBits) : (IValueConverter)new UInt64ToDoubleConverter());
                // A chart polling interval of zero leaves the polling settings to the data sources.
                source.PollingInterval = pollingInterval != 0 ? pollingInterval : info.PollingInterval;
                // All three settings switch together on pollingInterval alone, so a chart with a
                // non-zero interval overrides even the Polling flag set on each info.
                source.Polling = pollingInterval != 0 ? polling : info.Polling;
                source.PollNotifyUnchanged = pollingInterval != 0 ? pollNotifyUnchanged : info.PollNotifyUnchanged;
                // Subscribed for every source, including reused ones; the loop at the top of
                // ConfigureData detaches this handler before the next rebuild.
                source.ValueChange += DataSource_ValueChange;
                // A message that is not a string arrives as null and so clears the error display
                // instead of adding to it.
                source.SetError += value => SetError(value as string);
                chartSources.Add(source);
            }
            dataConfigured = true;
            // This first redraw after a rebuild is what makes the chart appear once data sources
            // exist.
            RefreshViewer(m_chartViewer);
        }

        private void FormatAxisScale(ChartDirector.WinChartViewer viewer,
                    bool xAxisLogarithmic)
        {

        }

        private void DisplayChart(ChartDirector.XYChart chart,
            ChartDirector.WinChartViewer viewer)
        {
            // The plot fills the viewer minus the margins. A 500-pixel-wide viewer with left 50
            // and right 20 margins gives a plot 430 pixels wide, and the width and height never
            // fall below 1. The mask keeps only the red, green and blue bytes, so Color.White's
            // 0xFFFFFFFF becomes 0x00FFFFFF.
            chart.setPlotArea(plotMargins.Left, plotMargins.Top, Math.Max(viewer.Width - plotMargins.Horizontal, 1), Math.Max(viewer.Height - plotMargins.Vertical, 1), plotAreaColor.ToArgb() & 0xFFFFFF);
            // Both axes take their bounds from the public limit properties: X through the
            // truncated int fields, Y straight from the up-downs.
            if (xAxisLogarithmic)
                chart.xAxis().setLogScale(XAxisLowerLimit, XAxisUpperLimit);
            else
                chart.xAxis().setLinearScale(XAxisLowerLimit, XAxisUpperLimit);
            if (yAxisLogarithmic)
                chart.yAxis().setLogScale(YAxisLowerLimit, YAxisUpperLimit);
            else
                chart.yAxis().setLinearScale(YAxisLowerLimit, YAxisUpperLimit);
            // chartSources and datasources are parallel lists filled in the same order by
            // ConfigureData. The double bound stops at the shorter of the two.
            for (int i = 0; i < chartSources.Count && i < datasources.Count; i++)
            {
                double[] values = chartSources[i].GetValues();
                // A source with no values yet adds no layer, so its legend entry and colour simply
                // don't appear until data arrives.
                if (values != null)
                    chart.addLineLayer(values, datasources[i].DataSetColor.ToArgb() & 0xFFFFFF, datasources[i].DataSetName).setLineWidth(LineWidthTwo);
            }
            // Assigning the chart to the viewer is what makes the new image appear; without it the
            // rebuilt chart is never shown.
            viewer.Chart = chart;
        }

        private void DisplayCloneChart(ChartDirector.XYChart chart,
            ChartDirector.WinChartViewer viewer)
        {


        }

        private void DrawChartAnnotations(ChartDirector.XYChart chart,
            ChartDirector.WinChartViewer viewer)
        {

        }

        private void RefreshViewer(ChartDirector.WinChartViewer viewer)
        {
            // A null viewer or sources that have not been built yet end the call without drawing.
            if (viewer == null || !dataConfigured)
                return;
            // ChartDirector needs a positive size, so a collapsed viewer still gets a 1x1 chart.
            m_fieldChart = new XYChart(Math.Max(viewer.Width, 1), Math.Max(viewer.Height, 1));
            // Alpha is masked off here as in DisplayChart, so only the RGB of BackgroundColor
            // reaches the chart.
            m_fieldChart.setColor(backgroundColor.ToArgb() & 0xFFFFFF, backgroundColor.ToArgb() & 0xFFFFFF);
            DisplayChart(m_fieldChart, viewer);
        }

        private void UpdateControlPanelLayout()
        {

        }

        private double ScaleValue(double value)
        {
            // Returns its argument unchanged, so the X limits and the label angle reach callers
            // exactly as stored.
            return value;
        }
        
        #endregion

        #region Private Event Handlers

        private void UpdateAxisScaleLabels(object sender, EventArgs e)
        {

        }

        private void SetIndicesFromMouse()
        {

        }

        private void pollTimer_Tick(object sender, EventArgs e)
        {

        }

        private void m_idlePoller_PollComplete(object sender, EventArgs e)
        {
           

        }


        #endregion
        #region Protected Event Handlers

        #region Chart Mouse Event Handlers

        private void chartViewer_MouseMove(object sender, MouseEventArgs e)
        {

        }

        private void chartViewer_MouseDown(object sender, MouseEventArgs e)
        {

        }

        private void chartViewer_MouseUp(object sender, MouseEventArgs e)
        {

        }

        private void cloneViewer_MouseDown(object sender, MouseEventArgs e)
        {

        }

        private void thumbnail_MouseClick(object sender, MouseEventArgs e)
        {

        }

        #endregion
        #region Control Panel Event Handlers
        private void m_modPanelButton_Click(object sender, EventArgs e)
        {
            // The Panel button sits inside the panel it hides, so once it is hidden, showing it
            // again goes through ControlPanelVisible.
            m_controlPanelLayout.Visible = !m_controlPanelLayout.Visible;
        }
        #endregion
        #region ListSelect Event Handlers

        private void m_drawRangeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        private void MultiFieldChart_Load(object sender, EventArgs e)
        {

        }

        #endregion

        #endregion
    }
}
