/*
 * Stand-in for SourceGrid's cell views (SourceGrid.Cells.Views.Cell, TextBox, Button, CheckBox)
 * and DevAge.Drawing's borders, which NuGet does not serve. A view paints a cell: background,
 * border, an action element (button face or check box) and the cell's display text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevAge.Drawing
{
    public class BorderLine
    {
        public BorderLine(Color color) : this(color, 1) { }

        public BorderLine(Color color, int width)
        {
            Color = color;
            Width = width;
        }

        public Color Color { get; set; }
        public int Width { get; set; }
    }

    /// <summary>Horizontal lines are drawn at the cell's bottom, vertical ones at its right.</summary>
    public class RectangleBorder
    {
        public RectangleBorder(BorderLine horizontal, BorderLine vertical)
        {
            Horizontal = horizontal;
            Vertical = vertical;
        }

        public BorderLine Horizontal { get; set; }
        public BorderLine Vertical { get; set; }

        public void Draw(Graphics graphics, Rectangle area)
        {
            using (Pen pen = new Pen(Horizontal.Color, Horizontal.Width))
                graphics.DrawLine(pen, area.Left, area.Bottom - 1, area.Right - 1, area.Bottom - 1);
            using (Pen pen = new Pen(Vertical.Color, Vertical.Width))
                graphics.DrawLine(pen, area.Right - 1, area.Top, area.Right - 1, area.Bottom - 1);
        }
    }
}

namespace SourceGrid.Cells.Views
{
    public class Cell
    {
        private Font m_font = Control.DefaultFont;

        public Color BackColor { get; set; } = SystemColors.Window;
        public Color ForeColor { get; set; } = SystemColors.WindowText;
        public ContentAlignment Alignment { get; set; } = ContentAlignment.MiddleLeft;
        public bool WordWrap { get; set; }
        public StringTrimming TrimmingMode { get; set; } = StringTrimming.None;
        public bool ImageStretch { get; set; }
        public Image Image { get; set; }
        public DevAge.Drawing.RectangleBorder Border { get; set; }
        /// <summary>The element drawn under the text: a Button face or a CheckBox.</summary>
        public Cell ElementAction { get; set; }

        public Font Font
        {
            get { return m_font; }
            set { m_font = value; }
        }

        public bool FontBold
        {
            get { return m_font.Bold; }
            set { FontStyle = value ? (m_font.Style | FontStyle.Bold) : (m_font.Style & ~FontStyle.Bold); }
        }

        public float FontSize
        {
            get { return m_font.Size; }
            set { if (value != m_font.Size) m_font = new Font(m_font.FontFamily, value, m_font.Style); }
        }

        public FontStyle FontStyle
        {
            get { return m_font.Style; }
            set { if (value != m_font.Style) m_font = new Font(m_font, value); }
        }

        /// <summary>Called just before the cell is drawn, so a view can adjust itself to the cell.</summary>
        protected virtual void PrepareView(CellContext context)
        {
            PrepareVisualElementImage(context);
        }

        protected virtual void PrepareVisualElementImage(CellContext context)
        {
            Image = context.Cell.Model.Image != null ? context.Cell.Model.Image.GetImage(context) : null;
        }

        public void DrawCell(CellContext context, Graphics graphics, Rectangle area)
        {
            PrepareView(context);
            using (Brush back = new SolidBrush(BackColor))
                graphics.FillRectangle(back, area);

            Rectangle content = Rectangle.Inflate(area, -2, -2);
            if (ElementAction is Button)
                ControlPaint.DrawButton(graphics, content, ButtonState.Normal);
            else if (ElementAction is CheckBox && context.Value is bool)
            {
                ControlPaint.DrawCheckBox(graphics, new Rectangle(content.X, content.Y + (content.Height - 13) / 2, 13, 13),
                    (bool)context.Value ? ButtonState.Checked : ButtonState.Normal);
                content = new Rectangle(content.X + 16, content.Y, Math.Max(0, content.Width - 16), content.Height);
            }

            if (Image != null)
            {
                if (ImageStretch)
                    graphics.DrawImage(Image, content);
                else
                    graphics.DrawImageUnscaled(Image, content.Location);
            }

            using (StringFormat format = new StringFormat())
            using (Brush fore = new SolidBrush(ForeColor))
            {
                int align = (int)Math.Log((int)Alignment, 2);
                format.LineAlignment = (StringAlignment)(align / 4);
                format.Alignment = (StringAlignment)(align % 4);
                format.Trimming = TrimmingMode;
                if (!WordWrap) format.FormatFlags |= StringFormatFlags.NoWrap;
                graphics.DrawString(context.DisplayText, Font, fore, content, format);
            }

            if (Border != null)
                Border.Draw(graphics, area);
        }
    }

    public class TextBox : Cell
    {
    }

    public class Button : Cell
    {
    }

    public class CheckBox : Cell
    {
    }
}
