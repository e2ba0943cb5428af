/*
 * Holds the font name, size, style, colour and string layout used to draw diagram text, and
 * supplies two shared StringFormat layouts that are built once when the type is first used. The
 * instance properties have private setters or are get-only, so outside code can't change a style's
 * values after construction. CenteredTextFormat and VerticalTextFormat are each a single object
 * handed to every caller.
 */
using System.Drawing;
using Miratia.WISCE.UI.Views.Diagram;
using System.Runtime.CompilerServices;

namespace Miratia.WISCE.UI.Views.Diagram.Styling
{
    public class TextStyle
    {
        /// <summary>
        /// A static constructor runs once, before the type is first used, so both shared formats
        /// exist before any instance constructor or caller reads them. StringFormat is a mutable
        /// reference type, so every reader of these properties gets the same object, and changing a
        /// setting on it changes it for all text drawn with that format.
        /// </summary>
        static TextStyle()
        {
            CenteredTextFormat = new StringFormat();
            CenteredTextFormat.Alignment = StringAlignment.Center;
            CenteredTextFormat.LineAlignment = StringAlignment.Center;
            // EllipsisWord cuts text that does not fit at a word boundary and appends an ellipsis,
            // so a long label in a small block ends in "..." rather than being cut mid-word.
            CenteredTextFormat.Trimming = StringTrimming.EllipsisWord;

            VerticalTextFormat = new StringFormat();
            // The |= keeps any flags already set on the new StringFormat and adds
            // DirectionVertical, which runs lines top to bottom. The centre alignment and trimming
            // below then apply along that turned direction.
            VerticalTextFormat.FormatFlags |= StringFormatFlags.DirectionVertical;
            VerticalTextFormat.Alignment = StringAlignment.Center;
            VerticalTextFormat.LineAlignment = StringAlignment.Center;
            VerticalTextFormat.Trimming = StringTrimming.EllipsisWord;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TextStyle(string fontName, float fontSize)
            : this(fontName, fontSize, Color.Black)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TextStyle(string fontName, float fontSize, Color colour)
            : this(fontName, fontSize, FontStyle.Regular, colour)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TextStyle(string fontName, float fontSize, FontStyle fontStyle, Color colour)
            : this(fontName, fontSize, fontStyle, colour, CenteredTextFormat)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TextStyle(string fontName, float fontSize, FontStyle fontStyle, uint colour)
            : this(fontName, fontSize, fontStyle, new DrawStyle(colour).Colour)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TextStyle(string fontName, float fontSize, FontStyle fontStyle, Color colour, StringFormat format)
        {
            FontName = fontName;
            FontSize = fontSize;
            FontStyle = fontStyle;
            Colour = colour;
            Format = format;
            Font = new Font(fontName, fontSize, fontStyle);
            Brush = new SolidBrush(colour);
        }

        public string FontName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        public float FontSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        public FontStyle FontStyle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        public Color Colour
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        public StringFormat Format
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        /// <summary>
        /// Font and Brush have no setter, so they can be assigned only while an instance is being
        /// constructed.
        /// </summary>
        public Font Font
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        public Brush Brush
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        public static StringFormat CenteredTextFormat
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        public static StringFormat VerticalTextFormat
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }
    }
}
