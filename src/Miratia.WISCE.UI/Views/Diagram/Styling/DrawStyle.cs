/*
 * Wraps a GDI+ Pen together with the colour, width and dash style it was built from, so diagram
 * shapes can keep outline looks in per-state style tables and still read those settings back.
 * Every constructor builds the pen once and records the same values in properties that only the
 * class itself can set. Colours given as aarrggbb integers pass through ToColour before either the
 * pen or the colour field sees them. The implicit conversions let a Color or a uint stand wherever
 * a DrawStyle is expected.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices; using System.Runtime.InteropServices;

namespace Miratia.WISCE.UI.Views.Diagram.Styling
{
    /// <summary>
    /// Represents the visual style of a pen used for drawing an outline
    /// </summary>
    public class DrawStyle
    {
        /// <summary>
        /// Initializes a new instance of the DrawStyle class
        /// </summary>
        /// <param name="colour">The pen colour</param>
        public DrawStyle(uint colour)
        {
            // ToColour gives the same Color on both calls, so the pen and the colour field always
            // agree. A pen with width 1 is built here, and dashStyle keeps its default, Solid,
            // which is also the style of a new Pen.
            this.pen = new Pen(ToColour(colour), 1);
            this.colour = ToColour(colour);
            this.width = 1;
        }

        /// <summary>
        /// Initializes a new instance of the DrawStyle class
        /// </summary>
        /// <param name="colour">The pen colour</param>
        /// <param name="width">The pen width</param>
        public DrawStyle(uint colour, float width)
        {
            this.pen = new Pen(ToColour(colour), width);
            this.colour = ToColour(colour);
            this.width = width;
        }
              
        /// <summary>
        /// Initializes a new instance of the DrawStyle class
        /// </summary>
        /// <param name="colour">The pen colour</param>
        /// <param name="width">The pen width</param>
        /// <param name="dashStyle">The pen dash style</param>
        public DrawStyle(uint colour, float width, DashStyle dashStyle)
        {
            this.pen = new Pen(ToColour(colour), width);
            // The Pen constructor takes no dash style, so it is set on the pen after construction
            // and then recorded in the field.
            this.pen.DashStyle = dashStyle;
            this.colour = ToColour(colour);
            this.width = width;
            this.dashStyle = dashStyle;
        }

        /// <summary>
        /// Initializes a new instance of the DrawStyle class
        /// </summary>
        /// <param name="colour">The pen colour</param>
        public DrawStyle(System.Drawing.Color colour)
        {
            this.pen = new Pen(colour, 1);
            this.colour = colour;
            this.width = 1;
        }
        
        /// <summary>
        /// Initializes a new instance of the DrawStyle class
        /// </summary>
        /// <param name="colour">The pen colour</param>
        /// <param name="width">The pen width</param>
        public DrawStyle(System.Drawing.Color colour, float width)
        {
            this.pen = new Pen(colour, width);
            this.colour = colour;
            this.width = width;
        }

        /// <summary>
        /// Initializes a new instance of the DrawStyle class
        /// </summary>
        /// <param name="colour">The pen colour</param>
        /// <param name="width">The pen width</param>
        /// <param name="dashStyle">The pen dash style</param>
        public DrawStyle(System.Drawing.Color colour, float width, DashStyle dashStyle)
        {
            this.pen = new Pen(colour, width);
            this.pen.DashStyle = dashStyle;
            this.colour = colour;
            this.width = width;
            this.dashStyle = dashStyle;
        }

        /// <summary>
        /// Gets the underlying Pen instance
        /// </summary>
        public Pen Pen
        {
            // This is the live pen, not a copy. Changes made through it, as the default styles do
            // with DashPattern and line caps, reach every shape drawn with this DrawStyle and are
            // not reflected in Colour, Width or DashStyle.
            get
            {
                return this.pen;
            }
        }
                
        /// <summary>
        /// Gets or sets the pen colour
        /// </summary>
        public Color Colour
        {
            get
            {
                return this.colour;
            }
            private set
            {
                this.colour = value;
            }
        }
        private Color colour;

        /// <summary>
        /// Gets or sets the pen width
        /// </summary>
        public float Width
        {
            get
            {
                return this.width;
            }
            private set
            {
                this.width = value;
            }
        }
        private float width;
        
        /// <summary>
        /// Gets or sets the pen dash style
        /// </summary>
        public DashStyle DashStyle
        {
            get
            {
                return this.dashStyle;
            }
            private set
            {
                this.dashStyle = value;
            }
        }
        private DashStyle dashStyle;

        /// <summary>
        /// Performs an implicit cast between Color and DrawStyle allowing the two to be used interchangeably
        /// </summary>
        /// <param name="colour"></param>
        /// <returns></returns>
        public static implicit operator DrawStyle(Color colour)
        {
            // Each conversion builds a new DrawStyle with its own pen of width 1, so an assignment
            // such as Draw[VisualState.Normal] = Color.Orange works without naming DrawStyle.
            return new DrawStyle(colour);
        }
        
        /// <summary>
        /// Performs an implicit cast between a colour stored as an unsigned integer (4 bytes - aarrggbb) to a DrawStyle instance
        /// </summary>
        /// <param name="colour"></param>
        /// <returns></returns>
        public static implicit operator DrawStyle(uint colour)
        {
            return new DrawStyle(colour);
        }

        /// <summary>
        /// Converts a colour stored as an unsigned integer (aarrggbb) to a Color, treating a zero alpha byte as opaque
        /// </summary>
        private static Color ToColour(uint colour)
        {
            // A zero alpha byte is read as opaque: 0x00336699 becomes 0xFF336699, while 0x80336699
            // keeps its alpha of 0x80. A fully transparent colour therefore cannot be given as a
            // uint and needs the Color overloads.
            if ((colour & 0xFF000000) == 0)
                colour |= 0xFF000000;
            // Values with an alpha of 0x80 or more exceed int.MaxValue. The unchecked cast turns
            // them into negative ints with the same bits, and FromArgb reads those bits back as
            // the same alpha, red, green and blue bytes.
            return System.Drawing.Color.FromArgb(unchecked((int)colour));
        }

        /// <summary>
        /// Created once per instance in a constructor and never replaced afterwards.
        /// </summary>
        private Pen pen;
    }
}
