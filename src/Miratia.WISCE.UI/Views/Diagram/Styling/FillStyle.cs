/*
 * Defines the fill brushes and per-state style tables that diagram shapes look up when they paint.
 * FillStyle wraps either a solid brush or a linear gradient brush. For gradients, GetBrush
 * rebuilds the brush to fit the area being painted, so one object can serve shapes of any size.
 * States<T> holds one entry per VisualState and, when built over a base table, falls back to the
 * base for any state it has not set. Style bundles three such tables for fill, outline and text.
 * Its static constructor builds the shared default styles once, before any Style member is first
 * used.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Runtime.InteropServices; using System.Runtime.CompilerServices;

namespace Miratia.WISCE.UI.Views.Diagram.Styling
{
    /// <summary>
    /// Represents the visual style of a brush used for filling a surface
    /// </summary>
    public class FillStyle
    {
        /// <summary>
        /// Initializes a new instance of the FillStyle class
        /// </summary>
        /// <param name="colour">A colour for the brush colour stored as an unsigned integer (4 bytes - aarrggbb)</param>
        public FillStyle(uint colour)
        {
            // This uses the same conversion as DrawStyle: a value whose alpha byte is zero, such
            // as 0x00336699, is painted opaque as 0xFF336699.
            this.brush = new SolidBrush(ToColour(colour));
            this.colour = ToColour(colour);
        }

        /// <summary>
        /// Initializes a new instance of the FillStyle class
        /// </summary>
        /// <param name="colour">A colour for the brush colour</param>
        public FillStyle(System.Drawing.Color colour)
        {
            this.brush = new SolidBrush(colour);
            this.colour = colour;
        }

        /// <summary>
        /// Initializes a new instance of the FillStyle class
        /// </summary>
        /// <param name="colour">A colour for the brush colour stored as an unsigned integer (4 bytes - aarrggbb)</param>
        /// <param name="gradient">An optional colour for a gradiant object (set same as colour for no effect) stored as an unsigned integer (4 bytes - aarrggbb)</param>
        /// <param name="angle">A angle for the gradient effect <see cref="System.Drawing.Drawing2D.LinearGradientBrush"/></param>
        public FillStyle(uint colour, uint gradient, float angle)
        {
            // The 50 by 100 rectangle is only a starting bounds. The first GetBrush call with any
            // other non-empty area replaces this brush with one fitted to that area. The angle is
            // in degrees, measured clockwise from the x-axis.
            this.brush = new System.Drawing.Drawing2D.LinearGradientBrush(new Rectangle(0, 0, 50, 100), ToColour(colour), ToColour(gradient), angle);
            this.colour = ToColour(colour);
            this.gradient = ToColour(gradient);
            this.angle = angle;
        }

        /// <summary>
        /// Initializes a new instance of the FillStyle class
        /// </summary>
        /// <param name="colour">A colour for the brush colour</param>
        /// <param name="gradient">An optional colour for a gradiant object (set same as colour for no effect)</param>
        /// <param name="angle">A angle for the gradient effect <see cref="System.Drawing.Drawing2D.LinearGradientBrush"/></param>
        public FillStyle(System.Drawing.Color colour, System.Drawing.Color gradient, float angle)
        {
            this.brush = new System.Drawing.Drawing2D.LinearGradientBrush(new Rectangle(0, 0, 50, 100), colour, gradient, angle);
            this.colour = colour;
            this.gradient = gradient;
            this.angle = angle;
        }

        /// <summary>
        /// Gets a brush for filling the provided area, a new brush will be created when necessary and cached internally
        /// </summary>
        /// <param name="area">The rectangle outlining the canvas to be filled</param>
        /// <returns>An initialized Brush instance</returns>
        public Brush GetBrush(System.Drawing.Rectangle area)
        {
            // The as-cast yields null for a SolidBrush, so solid fills skip the rebuild and always
            // return the same brush.
            System.Drawing.Drawing2D.LinearGradientBrush gradientBrush = this.brush as System.Drawing.Drawing2D.LinearGradientBrush;
            // The brush is rebuilt only for a non-empty area that differs from the current bounds,
            // because LinearGradientBrush rejects an empty rectangle. For example, a call with
            // (10,10,200,40) differs from the initial (0,0,50,100), so a new brush is built.
            // Repeating that area reuses the brush, and (10,10,0,40) returns the 200-wide brush
            // unchanged.
            if (gradientBrush != null && area.Width > 0 && area.Height > 0 && gradientBrush.Rectangle != area)
            {
                // The replacement is stored before the old brush is disposed. A brush returned by
                // an earlier call may therefore be disposed here, so callers must not keep a
                // returned brush across GetBrush calls and must not dispose it themselves.
                this.brush = new System.Drawing.Drawing2D.LinearGradientBrush(area, this.colour, this.gradient, this.angle);
                gradientBrush.Dispose();
            }
            return this.brush;
        }

        /// <summary>
        /// Gets or sets the brush colour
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
        /// <summary>
        /// Colour, gradient and angle are kept so that GetBrush can rebuild the gradient for a new
        /// area. For solid fills, gradient stays Color.Empty and angle stays 0, and neither is
        /// read.
        /// </summary>
        private Color colour;

        /// <summary>
        /// Gets or sets the brush gradient colour
        /// </summary>
        public Color Gradient
        {
            get
            {
                return this.gradient;
            }
            private set
            {
                this.gradient = value;
            }
        }
        private Color gradient;

        /// <summary>
        /// Gets or sets the brush gradiant effect angle
        /// </summary>
        public float Angle
        {
            get
            {
                return this.angle;
            }
            private set
            {
                this.angle = value;
            }
        }
        private float angle;

        /// <summary>
        /// Performs an implicit cast between Color and FillStyle allowing the two to be used interchangeably
        /// </summary>
        /// <param name="colour"></param>
        /// <returns></returns>
        public static implicit operator FillStyle(Color colour)
        {
            // Each conversion builds a new solid brush, so an assignment such as
            // Fill[VisualState.Normal] = Color.White works without naming FillStyle.
            return new FillStyle(colour);
        }

        /// <summary>
        /// Performs an implicit cast between a colour stored as an unsigned integer (4 bytes - aarrggbb) to a FillStyle instance
        /// </summary>
        /// <param name="colour"></param>
        /// <returns></returns>
        public static implicit operator FillStyle(uint colour)
        {
            return new FillStyle(colour);
        }

        /// <summary>
        /// Converts a colour stored as an unsigned integer (aarrggbb) to a Color, treating a zero alpha byte as opaque
        /// </summary>
        private static Color ToColour(uint colour)
        {
            if ((colour & 0xFF000000) == 0)
                colour |= 0xFF000000;
            return System.Drawing.Color.FromArgb(unchecked((int)colour));
        }

        /// <summary>
        /// Holds either a SolidBrush or a LinearGradientBrush, and only the gradient kind is ever
        /// replaced after construction.
        /// </summary>
        private Brush brush;
    }

    /// <summary>
    /// Represents a list of all possible States that can be applied to the current object, and the styling applied in that state
    /// </summary>
    /// <typeparam name="T">The object type that can be styled (FillStyle, DrawStyle etc)</typeparam>
    public class States<T> where T : class
    {
        /// <summary>
        /// Initializes a new instance of the States class
        /// </summary>
        public States()
        {
            // There is one slot per VisualState value, indexed by the enum's integer value. Every
            // state used must have an integer value below the number of values, or the indexer
            // throws IndexOutOfRangeException. A null slot means the state is not set.
            this.items = new T[Enum.GetValues(typeof(VisualState)).Length];
        }

        /// <summary>
        /// Initializes a new instance of the States class
        /// </summary>
        /// <param name="defaultState"></param>
        public States(T defaultState)
        {
            this.items = new T[Enum.GetValues(typeof(VisualState)).Length];

            // Only Normal is filled in. With no base table, every other state reads as null until
            // it is assigned.
            this[VisualState.Normal] = defaultState;
        }

        /// <summary>
        /// Initializes a new instance of the States class
        /// </summary>
        /// <param name="baseStates"></param>
        public States(States<T> baseStates)
            : this()
        {
            // The base table is referenced, not copied. Entries assigned to it later show through
            // wherever this table has no entry of its own.
            this.baseStates = baseStates;
        }


        /// <summary>
        /// Gets or sets the styling to use for the specified state
        /// </summary>
        /// <param name="state">The visual state to set the styling for</param>
        /// <returns></returns>
        public T this[VisualState state]
        {
            get
            {
                // Lookup falls back through the base chain for the same state only, never to
                // Normal. For example, a table built over DefaultBlock.Fill that sets only Hover
                // returns its own Hover, the base's Selected for Selected, and null for Connected,
                // because neither table sets that state.
                if(this.baseStates != null)
                    return this.items[(int)state] ?? this.baseStates[state];
                else
                    return this.items[(int)state];
            }
            set
            {
                // Assigning null clears this table's entry, so the base entry for that state
                // becomes visible again.
                this.items[(int)state] = value;
            }
        }

        /// <summary>
        /// Clears all state styling that has been configured
        /// </summary>
        public void Clear()
        {
            // Clear swaps in an array of empty slots but keeps the base link. After Clear, every
            // read returns whatever the base table holds.
            this.items = new T[Enum.GetValues(typeof(VisualState)).Length];
        }

        private States<T> baseStates;
        private T[] items;
    }

    /// <summary>
    /// Represents a style setup for a group of shapes with all possible visual states
    /// </summary>
    public class Style
    {
        /// <summary>
        /// Initializes a new instance of the Style class
        /// </summary>
        public Style()
        {
            // The three tables are independent, empty and have no base. Every lookup returns null
            // until entries are assigned.
            this.fill = new States<FillStyle>();
            this.draw = new States<DrawStyle>();
            this.text = new States<TextStyle>();
        }
        
        /// <summary>
        /// Initializes a new instance of the Style class
        /// </summary>
        /// <param name="baseStyle"></param>
        public Style(Style baseStyle)
            : this()
        {
            // Each table is chained to the States object that baseStyle holds at this moment. If
            // baseStyle later receives a new table through a setter, this style keeps falling back
            // to the old one. A null baseStyle throws NullReferenceException.
            this.fill = new States<FillStyle>(baseStyle.fill);
            this.draw = new States<DrawStyle>(baseStyle.draw);
            this.text = new States<TextStyle>(baseStyle.text);
        }
        
        /// <summary>
        /// Gets or sets the styling options for the fill style across all visual states
        /// </summary>
        public States<FillStyle> Fill
        {
            get
            {
                return this.fill;
            }
            // Replacing the table here does not rewire styles already derived from this one. They
            // keep falling back to the table they were built over.
            set
            {
                this.fill = value;
            }
        }
        private States<FillStyle> fill;

        /// <summary>
        /// Gets or sets the styling options for the draw (outline) style across all visual states
        /// </summary>
        public States<DrawStyle> Draw
        {
            get
            {
                return this.draw;
            }
            set
            {
                this.draw = value;
            }
        }
        private States<DrawStyle> draw;

        /// <summary>
        /// Gets or sets the styling options for the text style across all visual states
        /// </summary>
        public States<TextStyle> Text
        {
            get
            {
                return this.text;
            }
            set
            {
                this.text = value;
            }
        }
        private States<TextStyle> text;
        #region DEFAULT STYLES
        /// <summary>
        /// Gets the default style applied to a standard block shape
        /// </summary>
        public static Style DefaultBlock
        {
            // The default styles are assigned only in the static constructor. They are shared
            // instances, so changing one of their entries changes the look of every shape that
            // uses that default.
            get;
            private set;
        }

        /// <summary>
        /// Gets the default style applied to a standard port
        /// </summary>
        public static Style DefaultPort
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the default style applied to a standard connection
        /// </summary>
        public static Style DefaultConnection
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the default style applied to a standard connection node
        /// </summary>
        public static Style DefaultConnectionNode
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the default style applied to a standard diagram
        /// </summary>
        public static Style DefaultDiagram
        {
            get;
            private set;
        }
                
        /// <summary>
        /// Gets the default style applied to a standard panel
        /// </summary>
        public static Style DefaultPanel
        {
            get;
            private set;
        }

        /// <summary>
        /// Only the Normal outline is set for this style. Its fill and text tables stay empty, so
        /// those lookups return null for every state.
        /// </summary>
        public static Style DefaultDraggingConnectorArrow
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Runs once, before the first Style instance is created or any static member is read, so
        /// every default exists by the time a caller can reach it.
        /// </summary>
        static Style()
        {
            Style.DefaultBlock = new Style();
            // Every block drawn with the default style shares these gradient FillStyle objects.
            // GetBrush therefore rebuilds the shared brush whenever consecutive blocks differ in
            // size. States left unassigned, such as Connected, read as null for blocks.
            Style.DefaultBlock.Fill[VisualState.Normal]     = new FillStyle(16777215, 15066597, 45f);
            Style.DefaultBlock.Fill[VisualState.Hover]      = new FillStyle(16316664, 14737632, 45f);
            Style.DefaultBlock.Fill[VisualState.Selected]   = new FillStyle(16777215, 10073297, 45f);
            Style.DefaultBlock.Fill[VisualState.Dragging]   = new FillStyle(16777215, 1973007569, 45f);//50% Transparent selection block
            Style.DefaultBlock.Fill[VisualState.Disabled]   = new FillStyle(unchecked((uint)15790320));

            Style.DefaultBlock.Draw[VisualState.Normal]     = new DrawStyle(unchecked((uint)9211020));
            Style.DefaultBlock.Draw[VisualState.Hover]      = new DrawStyle(unchecked((uint)5263440));
            Style.DefaultBlock.Draw[VisualState.Selected]   = new DrawStyle(unchecked((uint)3824513));
            Style.DefaultBlock.Draw[VisualState.Dragging]   = new DrawStyle(unchecked((uint)1966758785));
            Style.DefaultBlock.Draw[VisualState.Disabled]   = new DrawStyle(unchecked((uint)10526880), 1, System.Drawing.Drawing2D.DashStyle.Dot);

            // This replaces the empty table made by the constructor with another empty one before
            // the text looks are set. Only Normal and Disabled get a text style, so other states
            // read as null.
            Style.DefaultBlock.Text = new States<TextStyle>();
            Style.DefaultBlock.Text[VisualState.Normal] = new TextStyle("Arial", 7, Color.Black);
            Style.DefaultBlock.Text[VisualState.Disabled] = new TextStyle("Arial", 7, Color.Gray);
                            
            Style.DefaultPanel = new Style();
            Style.DefaultPanel.Fill[VisualState.Normal] = new FillStyle(Color.White);

            Style.DefaultDiagram = new Style();
            Style.DefaultDiagram.Fill[VisualState.Normal] = new FillStyle(Color.White);
            Style.DefaultDiagram.Draw[VisualState.Normal] = new DrawStyle(9211020);
            Style.DefaultDiagram.Draw[VisualState.Decorate] = new DrawStyle(9211020);
            // The dash pattern is set on the pen itself, so the wrapper's DashStyle property keeps
            // its default. GDI+ scales pattern values by pen width, so at width 1 the pattern
            // draws 3-pixel dashes with 3-pixel gaps.
            Style.DefaultDiagram.Draw[VisualState.Decorate].Pen.DashPattern = new float[] { 3, 3 };
            Style.DefaultDiagram.Draw[VisualState.None] = new DrawStyle(15790320);
            Style.DefaultDiagram.Draw[VisualState.None].Pen.DashPattern = new float[] { 3, 3 };
            Style.DefaultDiagram.Text[VisualState.Normal] = new TextStyle("Arial", 20, Color.LightGray); 

            Style.DefaultPort = new Style();
            Style.DefaultPort.Fill[VisualState.Normal] = new FillStyle(Color.White);
            Style.DefaultPort.Fill[VisualState.Hover] = new FillStyle(16119285);
            Style.DefaultPort.Fill[VisualState.Selected] = new FillStyle(16777215, 10073297, 45f);
            Style.DefaultPort.Fill[VisualState.Dragging] = new FillStyle(16777215, 1973007569, 45f);
            // Connected is set only for ports. In the Connected state, both the fill and the
            // outline below are read from this style.
            Style.DefaultPort.Fill[VisualState.Connected] = new FillStyle(16777215, 1965396032, 45f);

            Style.DefaultPort.Draw[VisualState.Normal] = new DrawStyle(9211020);
            Style.DefaultPort.Draw[VisualState.Hover] = new DrawStyle(5263440);
            Style.DefaultPort.Draw[VisualState.Selected] = new DrawStyle(3824513);
            Style.DefaultPort.Draw[VisualState.Dragging] = new DrawStyle(1966758785);
            // These two outlines are 2 wide. The other port outlines come from the integer
            // overload and are 1 wide.
            Style.DefaultPort.Draw[VisualState.Highlighted] = new DrawStyle(Color.Red, 2);
            Style.DefaultPort.Draw[VisualState.Connected] = new DrawStyle(Color.DarkGreen, 2);

            Style.DefaultConnection = new Style();
            // Connections set a fill only for Normal, so the fill reads as null in every other
            // state. The outline is set for Normal, Hover and Selected.
            Style.DefaultConnection.Fill[VisualState.Normal] = new FillStyle(unchecked((uint)5263440));
            Style.DefaultConnection.Draw[VisualState.Normal] = new DrawStyle(7697781);
            Style.DefaultConnection.Draw[VisualState.Hover] = new DrawStyle(1052688);
            Style.DefaultConnection.Draw[VisualState.Selected] = new DrawStyle(10073297);

            Style.DefaultConnectionNode = new Style();
            Style.DefaultConnectionNode.Fill[VisualState.Normal] = new FillStyle(Color.Yellow);
            Style.DefaultConnectionNode.Fill[VisualState.Hover] = new FillStyle(Color.Orange);
            Style.DefaultConnectionNode.Fill[VisualState.Selected] = new FillStyle(Color.Red);
            Style.DefaultConnectionNode.Draw[VisualState.Normal] = new DrawStyle(Color.Orange);
            Style.DefaultConnectionNode.Draw[VisualState.Hover] = new DrawStyle(Color.DarkOrange);
            Style.DefaultConnectionNode.Draw[VisualState.Selected] = new DrawStyle(Color.DarkRed);

            //The arrow DRAWN on the canvas when dragging line goes from/to existing port
            Style.DefaultDraggingConnectorArrow = new Style();
            
            //The main outline of the arrow
            Style.DefaultDraggingConnectorArrow.Draw[VisualState.Normal] = new DrawStyle(Color.DimGray, 1, System.Drawing.Drawing2D.DashStyle.Dot);
            // The caps are set on this style's single shared pen, so every line drawn with it gets
            // a round anchor at its start. AdjustableArrowCap sizes are multiples of the pen
            // width, so at width 1 the arrowhead is 5 units wide and 5 units high.
            Style.DefaultDraggingConnectorArrow.Draw[VisualState.Normal].Pen.StartCap = System.Drawing.Drawing2D.LineCap.RoundAnchor;
            Style.DefaultDraggingConnectorArrow.Draw[VisualState.Normal].Pen.CustomEndCap = new System.Drawing.Drawing2D.AdjustableArrowCap(5.0f, 5.0f);
        }
        #endregion
    }
}
