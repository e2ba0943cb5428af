using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ChartDirector;

namespace Miratia.WISCE.UIComponents
{
    /// <summary>
    /// Display graph-based parameter outputs from WISCE Plugins
    /// </summary>
    /// <remarks>
    /// This object will display Power, Distortion, Amplitude and Phase responses from chips supporting WISCE. If you wish to
    /// manipulate the graphical responses from within this control, you will need a license for NetChartDirector.
    /// </remarks>
    [ToolboxItem(false)]
    [LicenseProvider(typeof(ControlLicenseProvider))]
    public class WISCEChart : UserControl
    {
        private XYChart c;
        private double m_MinX;
        private double m_MaxX;
        private double m_MinY;
        private double m_MaxY;
        /// <summary>
        /// While true, every property setter skips the redraw; EndUpdate clears it and draws once.
        /// </summary>
        bool updatemode;
        BaseData m_DataSource;
        string m_FilterName;

        /// <summary>
        /// Licence is validated once per AppDomain, before the first chart is created.
        /// </summary>
        static WISCEChart()
        {
            LicenseManager.Validate(typeof(WISCEChart));
        }

        /// <summary>
        /// Creates WISCEChart instance
        /// </summary>
        public WISCEChart()
        {
            InitializeComponent();

            // Mouse enter and leave only refresh the display for amplitude plots; see the
            // handlers.
            WinChartViewer1.MouseEnter += new EventHandler(this.MouseEnterHandler);
            WinChartViewer1.MouseLeave += new EventHandler(this.MouseLeaveHandler);
        }

        /// <summary>
        /// Sets the filter that has been seletected for Frequency and Distortion-Frequency graphs.
        /// </summary>
        /// <example>
        /// This relates to the colour of the mouse over legend text on the above graphs. For Amplitude, <see cref="DataSource"/> dictates the colour of the legend text.
        /// <code>
        /// WISCEChart1.FilterName = "New Filter";
        /// </code>
        /// </example>
        public string FilterName
        {
            get
            {
                return (m_FilterName);
            }
            set
            {
                m_FilterName = value;
                // Every setter redraws straight away unless BeginUpdate is in effect. Set ChartMin
                // before DataSource, or batch the changes, or a frequency plot drawn with the
                // default minimum of zero throws.
                UpdateChart();
            }
        }

        /// <summary>
        /// Provides the source of the data displayed within the Chart.
        /// </summary>
        /// <example>
        /// For Frequency and Distortion-Frequency plots, this property will <c>typecast</c> an object of type <see cref="FrequencyData"/> to be passed to the graph itself, otherwise it will use an object of type <see cref="AmplitudeData"/>.
        /// </example>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public BaseData DataSource
        {
            get
            {
                return (m_DataSource);
            }
            set
            {
                if (m_DataSource != null)
                    m_DataSource.Update -= UpdateChart;
                m_DataSource = value;
                if (m_DataSource != null)
                    m_DataSource.Update += UpdateChart;
                UpdateChart();
            }
        }

        /// <summary>
        /// The data plotted, the same as <see cref="DataSource"/>.
        /// </summary>
        public BaseData Data
        {
            get { return DataSource; }
            set { DataSource = value; }
        }

        /// <summary>
        /// Colours of the decay and gain curves and of the watched channel.
        /// </summary>
        public Color DecayColor { get; set; }
        public Color GainColor { get; set; }
        public Color WatchedColor { get; set; }

        /// <summary>
        /// The channel whose curve is drawn in <see cref="WatchedColor"/>.
        /// </summary>
        public int WatchedChannel
        {
            get { return m_WatchedChannel; }
            set { m_WatchedChannel = value; UpdateChart(); }
        }
        int m_WatchedChannel;

        /// <summary>
        /// Internal plot coordinate
        /// </summary>
        public double ChartMin
        {
            get
            {
                return (m_MinX);
            }
            set
            {
                m_MinX = value;
                UpdateChart();
            }
        }
        /// <summary>
        /// Internal plot coordinate
        /// </summary>
        public double ChartMax
        {
            get
            {
                return (m_MaxX);
            }
            set
            {
                m_MaxX = value;
                UpdateChart();
            }
        }
        /// <summary>
        /// Internal plot coordinate
        /// </summary>
        public double MinY
        {
            get
            {
                return (m_MinY);
            }
            set
            {
                m_MinY = value;
                UpdateChart();
            }
        }
        /// <summary>
        /// Internal plot coordinate
        /// </summary>
        public double MaxY
        {
            get
            {
                return (m_MaxY);
            }
            set
            {
                m_MaxY = value;
                UpdateChart();
            }
        }
        /// <summary>
        /// Start a chart update sequence
        /// </summary>
        /// <remarks>
        /// Call this function before updating all WISCEChart properties together so that the component
        /// will not redraw itself until all changes are made.
        /// </remarks>
        /// <example>
        /// <c>NOTE: This example uses <see cref="ExtendedScripting"/></c>
        /// This example will draw a graph of the DAC response for a playback filter once <c>EndUpdate</c> is called, allowing you to manipulate some of the graph's properties at will.
        /// <code>
        /// FrequencyData response = new FrequencyData();
        /// response.Response = plugin.BuildFilter("JED Playback", 1000);
        /// WISCEChart1.BeginUpdate();
        /// WISCEChart1.FilterName = "JED Playback";
        /// WISCEChart1.DataSource = response;
        /// WISCEChart1.ChartMax = 30000;
        /// WISCEChart1.ChartMin = 1;
        /// WISCEChart1.MaxY = 10;
        /// WISCEChart1.MinY = -50;
        /// WISCEChart1.EndUpdate();
        /// 
        /// </code>
        /// </example>
        /// <seealso cref = "EndUpdate"/>
        public void BeginUpdate()
        {
            updatemode = true;
        }
        /// <summary>
        /// End a chart update sequence.
        /// </summary>
        /// <remarks>
        /// Call this function after a <see cref = "BeginUpdate"/> function to complete all changes to the component and to force a display update.
        /// </remarks>
        /// <seealso cref = "BeginUpdate"/>
        public void EndUpdate()
        {
            // The flag is cleared before the redraw, because UpdateChart returns early while it is
            // set.
            updatemode = false;

            UpdateChart();
        }

        void UpdateChart()
        {
            // Nothing is drawn while batching, or before a data source is assigned; any previous
            // chart stays on screen.
            if (updatemode)
                return;
            if (m_DataSource == null)
                return;

            // A new chart is built on every redraw. The size passed here is replaced straight away
            // by the viewer's current size.
            c = new XYChart(400, 300);

            c.setDefaultFonts(ChartFormatting.FontName);

            // Transparent background and edge, so the control's own background shows around the
            // plot area.
            c.setColor(ChartDirector.Chart.Transparent, ChartDirector.Chart.Transparent);
            c.setTransparentColor(ChartDirector.Chart.Transparent);
            c.setSize(WinChartViewer1.Width, WinChartViewer1.Height);
            c.setPlotArea(ChartLayout.PlotBox.X, ChartLayout.PlotBox.Y, ChartLayout.PlotBox.Width, ChartLayout.PlotBox.Height, ChartFormatting.BackColour);

            // Axes are styled and the Y range is fixed before the data layers are added.
            DrawAxes();

            // Any data source that is not FrequencyData is handed to the amplitude path, which
            // ignores types other than AmplitudeData.
            if (m_DataSource is FrequencyData)
                DrawFrequencyResponse();
            else
                DrawAmplitudeResponse();

            // Assigning the chart to the viewer is what makes it render; until then the previous
            // chart is shown.
            WinChartViewer1.Chart = c;
        }

        private void DrawFrequencyResponse()
        {
            FrequencyData fdata;

            fdata = m_DataSource as FrequencyData;

            double[] plotbuf = fdata.Response;
            double[] refbuf = fdata.ReferenceResponse;

            // The minimum divides the range and is the low end of the log axis, so it cannot be
            // zero. The check comes before the null test, so a zero minimum throws even when there
            // is no Response.
            if (m_MinX == 0)
                throw (new ArgumentException("Frequency plot minimum cannot be zero"));

            if (plotbuf == null)
                return;

            double[] freqs = new double[plotbuf.Length];
            for (int i = 0; i < plotbuf.Length; i++)
            {
                // Geometric spacing. With MinX 1, MaxX 30000 and 1000 points, i=0 gives 1, i=500
                // gives about 173.2, and i=999 gives just under 30000. MaxX itself is never
                // reached because the divisor is Length, not Length-1.
                freqs[i] = Math.Pow(m_MaxX / m_MinX, (double)i / plotbuf.Length) * m_MinX;
            }

            c.xAxis().setLogScale(m_MinX, m_MaxX);

            LineLayer layer = c.addLineLayer(plotbuf, ChartFormatting.BaseGraphColour, m_FilterName);
            layer.setXData(freqs);
            layer.setLineWidth(ChartFormatting.DataWidth);

            // The reference shares the same X values, so it is drawn only when its length matches
            // Response.
            if (refbuf != null && refbuf.Length == plotbuf.Length)
            {
                LineLayer reflayer = c.addLineLayer(refbuf, ChartFormatting.ReferenceGraphColour);
                reflayer.setXData(freqs);
                reflayer.setLineWidth(ChartFormatting.DataWidth);
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
            // Disposing components also disposes the designer-created children added to this
            // control.
            if( disposing && (components != null) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private ChartDirector.WinChartViewer WinChartViewer1;

        private void InitializeComponent()
        {
            this.WinChartViewer1 = new ChartDirector.WinChartViewer();
            this.SuspendLayout();
            // 
            // WinChartViewer1
            // 
            this.WinChartViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WinChartViewer1.Location = new System.Drawing.Point(0, 0);
            this.WinChartViewer1.Name = "WinChartViewer1";
            this.WinChartViewer1.Size = new System.Drawing.Size(400, 300);
            this.WinChartViewer1.TabIndex = 0;
            this.WinChartViewer1.TabStop = false;
            // 
            // WISCEChart
            // 
            this.Controls.Add(this.WinChartViewer1);
            this.Name = "WISCEChart";
            this.Size = new System.Drawing.Size(400, 300);
            this.ResumeLayout(false);
        }
        #endregion

        private void DrawAmplitudeResponse()
        {
            AmplitudeData data;

            data = m_DataSource as AmplitudeData;
            if (data == null)
                return;

            double[] levels = data.OutputLevels;
            if (levels == null)
                return;

            double[] inputs = new double[levels.Length];
            // Length-1 steps make the last point land exactly on GraphMax. A one-point array uses
            // 1 to avoid dividing by zero and plots only GraphMin. For example, a range of -120 to
            // 0 with 1201 points gives steps of 0.1 dB.
            int steps = Math.Max(levels.Length - 1, 1);
            for (int i = 0; i < levels.Length; i++)
            {
                inputs[i] = data.GraphMin + (double)(data.GraphMax - data.GraphMin) * i / steps;
            }

            // The amplitude X axis is linear in dB, unlike the logarithmic frequency axis.
            c.xAxis().setLinearScale(m_MinX, m_MaxX);

            LineLayer layer = c.addLineLayer(levels, ChartFormatting.BaseGraphColour);
            layer.setXData(inputs);
            layer.setLineWidth(ChartFormatting.DataWidth);
        }

        private void DrawAxes()
        {
            c.xAxis().setColors(ChartFormatting.AxisColour, ChartFormatting.LabelColour);
            c.yAxis().setColors(ChartFormatting.AxisColour, ChartFormatting.LabelColour);
            c.xAxis().setWidth(ChartFormatting.AxisWidth);
            c.yAxis().setWidth(ChartFormatting.AxisWidth);
            c.getPlotArea().setGridColor(ChartFormatting.GridColour, ChartFormatting.GridColour);
            // The Y range is set here for both plot types; only the X scale differs between them.
            c.yAxis().setLinearScale(m_MinY, m_MaxY);
        }

        private void MouseEnterHandler(object e, System.EventArgs s)
        {
            AmplitudeData data;

            // Only amplitude plots react to the mouse, and only after a chart has been drawn at
            // least once.
            if (c == null || !(m_DataSource is AmplitudeData))
                return;

            data = m_DataSource as AmplitudeData;
            // No repaint during a batched update, so half-applied settings are never shown.
            if (!updatemode)
                WinChartViewer1.updateDisplay();
        }

        private void MouseLeaveHandler(object e, System.EventArgs s)
        {
            AmplitudeData data;

            if (c == null || !(m_DataSource is AmplitudeData))
                return;

            data = m_DataSource as AmplitudeData;
            if (!updatemode)
                WinChartViewer1.updateDisplay();
        }
		[LicenseProvider(typeof(ControlLicenseProvider))]
		public sealed class ChartFormatting
		{
			static ChartFormatting()
			{
				LicenseManager.Validate(typeof(ChartFormatting));
			}

			public static int GridColour
			{
				get
				{
					return (0xC0C0C0);
				}
			}
			public static int AxisColour
			{
				get
				{
					return (0x000000);
				}
			}
			public static int BaseGraphColour
			{
				get
				{
					return (0x0000FF);
				}
			}
			public static int ReferenceGraphColour
			{
				get
				{
					return (0xFF0000);
				}
			}
			public static int MarkColour
			{
				get
				{
					return (0x808080);
				}
			}
			public static int BackColour
			{
				get
				{
					return (0xFFFFFF);
				}
			}
			public static int LabelColour
			{
				get
				{
					return (0x000000);
				}
			}
			public static int MaxGainColour
			{
				get
				{
					return (0xFF8000);
				}
			}
			public static int MinGainColour
			{
				get
				{
					return (0x008000);
				}
			}
			public static int AxisWidth
			{
				get
				{
					return (1);
				}
			}
			public static int DataWidth
			{
				get
				{
					return (2);
				}
			}
			public static int MarkWidth
			{
				get
				{
					return (1);
				}
			}
			public static string FontName
			{
				get
				{
					return ("Arial");
				}
			}
			public static double FontSize
			{
				get
				{
					return (8);
				}
			}
		}
		[LicenseProvider(typeof(ControlLicenseProvider))]
        public class ChartLayout
        {
            static ChartLayout()
            {
                LicenseManager.Validate(typeof(ChartLayout));
            }

		    /// <summary>
		    /// Rectangle fields are used here as four offsets, not as position and size.
		    /// </summary>
		    public static Rectangle ChartOffsets
            {
                get { return new Rectangle(20, 50, 40, 60); }
            }

            /// <summary>
            /// Plot area in pixels at (20,20) and 320 by 220, which fits inside the 400 by 300
            /// default chart.
            /// </summary>
            public static Rectangle PlotBox
            {
                get { return new Rectangle(20, 20, 320, 220); }
            }
            public static Point LegendStart
            {
                get { return new Point(20, 10); }
            }
        }
    }
}
