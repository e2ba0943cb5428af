/*
 * Stand-in for the SourceGrid library (SourceGrid.Grid, CellContext, Position, FocusStyle), which
 * NuGet does not serve. Only the members that Miratia.WISCE.UI calls: a WinForms control holding
 * a table of cells, drawing each through its view, passing clicks and hovers to the cell's
 * controllers and editing a cell in place through its editor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SourceGrid
{
    public enum FocusStyle
    {
        None,
        RemoveFocusRectangle
    }

    public struct Position
    {
        public Position(int row, int column) { Row = row; Column = column; }
        public int Row;
        public int Column;
    }

    public class CellContext
    {
        public CellContext(Grid grid, Position position, Cells.Cell cell)
        {
            Grid = grid;
            Position = position;
            Cell = cell;
        }

        public Grid Grid { get; private set; }
        public Position Position { get; private set; }
        public Cells.Cell Cell { get; private set; }

        public object Value
        {
            get { return Cell.Model.ValueModel != null ? Cell.Model.ValueModel.GetValue(this) : Cell.Value; }
            set
            {
                if (Cell.Model.ValueModel != null) Cell.Model.ValueModel.SetValue(this, value);
                else Cell.Value = value;
                Cell.OnValueChanged(this);
            }
        }

        public string DisplayText
        {
            get { return Cell.Editor != null ? Cell.Editor.ValueToDisplayString(Value) : Convert.ToString(Value); }
        }
    }

    /// <summary>A row or column of the grid; Size is its height or width in pixels.</summary>
    public class GridLine
    {
        public int Size = 24;
    }

    public class Grid : ScrollableControl
    {
        private Cells.Cell[,] m_cells = new Cells.Cell[0, 0];
        private readonly List<GridLine> m_rows = new List<GridLine>();
        private readonly List<GridLine> m_columns = new List<GridLine>();
        private readonly ToolTip m_toolTip = new ToolTip();
        private Cells.Cell m_hoverCell;
        private Control m_editControl;
        private CellContext m_editContext;

        public Grid()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            AutoScroll = true;
            BackColor = SystemColors.Window;
        }

        public int RowsCount { get { return m_rows.Count; } }
        public int ColumnsCount { get { return m_columns.Count; } }
        public IList<GridLine> Rows { get { return m_rows; } }
        public IList<GridLine> Columns { get { return m_columns; } }

        public Cells.Cell this[int row, int column]
        {
            get { return m_cells[row, column]; }
            set { m_cells[row, column] = value; Invalidate(); }
        }

        /// <summary>Resizes the table, keeping the cells that still fit.</summary>
        public void Redim(int rows, int columns)
        {
            EndEdit(false);
            Cells.Cell[,] cells = new Cells.Cell[rows, columns];
            for (int r = 0; r < Math.Min(rows, RowsCount); r++)
                for (int c = 0; c < Math.Min(columns, ColumnsCount); c++)
                    cells[r, c] = m_cells[r, c];
            m_cells = cells;
            while (m_rows.Count > rows) m_rows.RemoveAt(m_rows.Count - 1);
            while (m_rows.Count < rows) m_rows.Add(new GridLine());
            while (m_columns.Count > columns) m_columns.RemoveAt(m_columns.Count - 1);
            while (m_columns.Count < columns) m_columns.Add(new GridLine { Size = 60 });
            UpdateScroll();
        }

        public void UpdateScroll()
        {
            int width = 0, height = 0;
            foreach (GridLine line in m_columns) width += line.Size;
            foreach (GridLine line in m_rows) height += line.Size;
            AutoScrollMinSize = new Size(width, height);
            Invalidate();
        }

        public Rectangle GetCellRectangle(Position position)
        {
            int x = AutoScrollPosition.X, y = AutoScrollPosition.Y;
            for (int c = 0; c < position.Column; c++) x += m_columns[c].Size;
            for (int r = 0; r < position.Row; r++) y += m_rows[r].Size;
            return new Rectangle(x, y, m_columns[position.Column].Size, m_rows[position.Row].Size);
        }

        public CellContext HitTest(Point point)
        {
            int x = point.X - AutoScrollPosition.X, y = point.Y - AutoScrollPosition.Y;
            int row = 0, column = 0;
            while (row < RowsCount && y >= m_rows[row].Size) y -= m_rows[row++].Size;
            while (column < ColumnsCount && x >= m_columns[column].Size) x -= m_columns[column++].Size;
            if (row >= RowsCount || column >= ColumnsCount || m_cells[row, column] == null)
                return null;
            return new CellContext(this, new Position(row, column), m_cells[row, column]);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            for (int r = 0; r < RowsCount; r++)
                for (int c = 0; c < ColumnsCount; c++)
                {
                    Position position = new Position(r, c);
                    Rectangle rect = GetCellRectangle(position);
                    if (m_cells[r, c] != null && rect.IntersectsWith(e.ClipRectangle))
                        m_cells[r, c].View.DrawCell(new CellContext(this, position, m_cells[r, c]), e.Graphics, rect);
                }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            EndEdit(true);
            CellContext context = HitTest(e.Location);
            if (context == null) return;
            foreach (Cells.Controllers.IController controller in context.Cell.Controllers)
                controller.OnClick(context, e);
            Invalidate();
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            CellContext context = HitTest(e.Location);
            if (context != null) BeginEdit(context);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            CellContext context = HitTest(e.Location);
            Cells.Cell cell = context == null ? null : context.Cell;
            if (cell == m_hoverCell) return;
            if (m_hoverCell != null)
                foreach (Cells.Controllers.IController controller in m_hoverCell.Controllers)
                    controller.OnMouseLeave(this);
            m_hoverCell = cell;
            if (context != null)
                foreach (Cells.Controllers.IController controller in cell.Controllers)
                    controller.OnMouseEnter(context);
        }

        /// <summary>Shows a tooltip at the mouse; the tooltip controllers call this.</summary>
        public void ShowToolTip(string text)
        {
            m_toolTip.SetToolTip(this, text);
        }

        public void BeginEdit(CellContext context)
        {
            EndEdit(true);
            if (context.Cell.Editor == null || !context.Cell.Editor.EnableEdit) return;
            m_editContext = context;
            m_editControl = context.Cell.Editor.CreateControl(context.DisplayText);
            m_editControl.Bounds = GetCellRectangle(context.Position);
            m_editControl.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter) EndEdit(true);
                else if (e.KeyCode == Keys.Escape) EndEdit(false);
            };
            m_editControl.Leave += (s, e) => EndEdit(true);
            Controls.Add(m_editControl);
            m_editControl.Focus();
        }

        public void EndEdit(bool apply)
        {
            Control control = m_editControl;
            CellContext context = m_editContext;
            if (control == null) return;
            m_editControl = null;
            m_editContext = null;
            if (apply) context.Value = context.Cell.Editor.GetEditedValue(control);
            Controls.Remove(control);
            control.Dispose();
            Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) m_toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
