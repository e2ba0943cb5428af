/*
 * A Windows Forms user control that holds a double buffer of sound samples and separate point
 * arrays for the waveform, the graticule and the target-level lines. Alongside these it keeps
 * working colours, a flag for drawing the target lines, and the _WIDTH and _HEIGHT plotting sizes.
 * Its static constructor runs the licence check once, before the first instance exists, and the
 * instance constructor then calls InitializeComponent. Public properties carry designer default
 * values, and OnPaint and OnResize hook the control into Windows Forms painting and resizing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Miratia.WISCE.UI.Views.CustomControls
{
    /// <summary>
    /// LicenseManager.Validate in the static constructor reads this attribute to pick the licence
    /// provider, and it throws LicenseException when no valid licence is granted.
    /// </summary>
    [LicenseProvider(typeof(Miratia.WISCE.Licence.LicenseProvider))]
    public class WaveForm : UserControl
    {
        private const double DBL_POINT_FIVE_ZERO_ONE = 0.50001;

        /// <summary>
        /// 0x7fff is 32767 (short.MaxValue), and the next constant, 0x8000, is 32768 (the magnitude
        /// of short.MinValue), so together they span the 16-bit samples that UpdateDataBuffer
        /// takes. They are held as double, so dividing a short by them is floating-point: 32767 /
        /// 32767.0 gives 1.0 and -32768 / 32768.0 gives -1.0.
        /// </summary>
        private const double DOUBLE_RANGE_COMPENSATION_A = 0x7fff;

        private const double DOUBLE_RANGE_COMPENSATION_B = 0x8000;

        /// <summary>
        /// Equals 5, the same value declared as the designer default for BorderOffset.
        /// </summary>
        private const int INT_BORDER_GAP = 5;

        //  The distance (in pixels) between the control border and the graticule area
        private const int INT_GRATICULE_BORDER = 4;

        //  The distance (in pixels) between the WaveForm control border and the target level lines
        private const double DBL_POINT_THREE_ZERO = 0.30000001192092896;

        //  The proportion (0.0 - 1.0) of the control height for the lower target level (1.0 = max)
        private const double DBL_POINT_SEVEN_ZERO = 0.699999988079071;

        //  The proportion (0.0 - 1.0) of the control height for the upper target level (1.0 = max)
        private const double DBL_POINT_ZERO = 0f;

        //  The proportion (0.0 - 1.0) of the control height for the lower target level (1.0 = max)
        private const double DBL_POINT_ONE = 1f;

        //  The proportion (0.0 - 1.0) of the control height for the upper target level (1.0 = max)
        private const int INT_VERTICAL_INTERVALS = 5;

        //  The default number of Veritcal Intervals shown on the graticule
        private const int INT_HORIZONTAL_INTERVALS = 19;

        //  The default number of Horizontal Intervals shown on the graticule

        //-----------------------------------------------------------------------------------
        //  Class level variables that don't need  to be exposed for adjustment via the designer

        private double _dUpperTargetLevel;

        //  The upper limit of the target sound level (PORL5) bar (between 1.0 and -1.0)
        private double _dLowerTargetLevel;

        //  The lower limit of the target sound level (PORL5) bar (between 1.0 and -1.0)
        private double[] _dDataBuffer;

        //  The buffer of recorded sound values
        private int _iMaxPoints;

        //  The size of the data buffer - see Initialise()
        private Point[] _arDataPoints;

        //  The points that make up the wave form
        private Point[] _arGraticulePoints;

        //  The points that make up the graticule
        private Point[] _arTargetPoints;

        //  The points that make up the target level lines
        private bool _bSetTargetLevels;

        //  Flag determining whether or not the target level lines should be drawn
        private int _iDataBufferPosition;

        //-----------------------------------------------------------------------------------

        //  Class level variables for colour settings
        private Color _workingLineColor;

        private Color _workingOutOfTargetColor;

        private Color _workingTargetColor;

        //-----------------------------------------------------------------------------------

        private Color _workingTextColor;

        //-----------------------------------------------------------------------------------
        private int _WIDTH;

        //  The WIDTH represents both the horizontal pixel count and the number of samples to plot

        private int _HEIGHT;

        //  The HEIGHT is a calculated value that relates the vertical pixel count to the sample bit depth
        private IContainer components;

        //-----------------------------------------------------------------------------------

        static WaveForm()
        {
            // Runs once per AppDomain, before the first instance is created or any static member
            // is used. If Validate throws, the runtime wraps the error in
            // TypeInitializationException, and every later use of WaveForm fails the same way.
            LicenseManager.Validate(typeof(WaveForm));
        }

        /// <summary>
        /// Reached only after the static licence check has succeeded.
        /// </summary>
        public WaveForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        ///   Determines whether or not the graticules should include values representing time
        /// </summary>
        [DefaultValue(false)]
        public bool DrawTimeIntervals
        {
            // The [DefaultValue] attribute only tells the designer when to skip serializing the
            // property; it never assigns a value, so what is read always comes from this getter.
            get { return true; }
            set { }
        }

        /// <summary>
        ///   Determines the distance (in pixel) from the control edge to draw the border 
        /// </summary>
        [DefaultValue(5)]
        public int BorderOffset
        {
            get { return 0; }
            set { }
        }

        /// <summary>
        ///   Determines the background colour of the control area
        /// </summary>
        [DefaultValue(typeof (Color), "Black")]
        public override Color BackColor
        {
            // Because this overrides Control.BackColor, base-class code that reads BackColor, such
            // as background painting, receives this getter's value.
            get { return default(Color); }
            set { }
        }

        /// <summary>
        ///   Determines the colour of the target level lines when the waveform is within the limits
        /// </summary>
        [DefaultValue(typeof (Color), "0, 64, 0")]
        public Color TargetColor
        {
            get { return default(Color); }
            set { }
        }

        /// <summary>
        ///   Determines the colour of the target level lines when the waveform exceeds the limits
        /// </summary>
        [DefaultValue(typeof (Color), "64, 0, 0 ")]
        public Color OutOfTargetColor
        {
            get { return default(Color); }
            set { }
        }

        /// <summary>
        ///   Determines the colour of the graticule lines
        /// </summary>
        [DefaultValue(typeof (Color), "Yellow")]
        public Color GridColor
        {
            get { return default(Color); }
            set { }
        }

        /// <summary>
        ///   Determines the colour of the wave form lines
        /// </summary>
        [DefaultValue(typeof (Color), "Cyan")]
        public Color WaveColor
        {
            get { return default(Color); }
            set { }
        }

        /// <summary>
        ///   Determines the number of vertical intervals displayed by the graticule
        /// </summary>
        [DefaultValue(INT_HORIZONTAL_INTERVALS)]
        public int HorizontalIntervals
        {
            // The designer default here is INT_HORIZONTAL_INTERVALS (19), while VerticalIntervals
            // below uses INT_VERTICAL_INTERVALS (5).
            get { return 0; }
            set { }
        }

        /// <summary>
        ///   Determines the number of horizontal intervals displayed by the graticule
        /// </summary>
        [DefaultValue(INT_VERTICAL_INTERVALS)]
        public int VerticalIntervals
        {
            get { return 0; }
            set { }
        }

        public void Initialise(int bufferLength)
        {
        }

        /// <summary>
        /// The parameters come lower level first, then upper, which is the reverse of the order in
        /// which the two level fields are declared.
        /// </summary>
        public void SetTargetLevels(double dLowerTargetLevel, double dUpperTargetLevel)
        {
        }

        /// <summary>
        /// Takes raw 16-bit samples, whose full range is the span covered by
        /// DOUBLE_RANGE_COMPENSATION_A and DOUBLE_RANGE_COMPENSATION_B.
        /// </summary>
        public void UpdateDataBuffer(short[] dataBuffer, int pointsToPlot)
        {
        }

        /// <summary>
        /// Windows Forms calls this after background painting whenever part of the control is
        /// invalidated, with e.Graphics clipped to e.ClipRectangle.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Windows Forms calls this whenever the control's size changes.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
        }

        /// <summary>
        /// Follows the standard pattern: called with disposing true from Component.Dispose() and
        /// with false from the finalizer, where managed objects such as components must not be
        /// touched.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
        }
    }
}
