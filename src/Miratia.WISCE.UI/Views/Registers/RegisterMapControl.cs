/*
 * A Windows Forms user control that holds a register map entity and the settings for showing it in
 * a SourceGrid grid. The constructor first builds the designer components. It then creates a
 * tooltip controller and a reset-button cell controller and keeps both in fields. Column widths,
 * header texts and row heights are fixed constants, and the format, alignment and row-height
 * settings are stored values that nothing here reacts to.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SourceGrid;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Models;
using SourceGrid.Cells.Values;
using Miratia.WISCE.Common;
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.Entities;
using Miratia.WISCE.MVVM.Bindings;
using Miratia.WISCE.UI.WISCE.Commands;

namespace Miratia.WISCE.UI.Views.Registers
{
	public partial class RegisterMapControl : UserControl
	{
        #region Enums

        /// <summary>
        /// Zero-based grid column positions in display order, so Value is column 4.
        /// </summary>
        protected enum GridColumnIndexes
        {
            Address = 0,
            Description,
            Read,
            Write,
            Value
        }

        /// <summary>
        /// Distinguishes a selection change made by the user from one the code makes itself.
        /// </summary>
        protected enum GridSelectionChangeType
        {
            ChangedByUser,
            ChangedInternally
        }

        #endregion

        #region Constants

        /// <summary>
        /// Default widths for the five columns, in the order of GridColumnIndexes; COL_DESC_LARGE
        /// is a wider choice for the register column.
        /// </summary>
        private const int COL_ADDR = 25;
        private const int COL_DESC = 68;
        private const int COL_DESC_LARGE = 192;
        private const int COL_READ = 32;
        private const int COL_WRITE = 39;
        private const int COL_VALUE = 54;
        private const int COL_VALUE_EXTRA_WIDTH = 43;

        private const string COL_ADDR_HEADER_TEXT = "Address";
        private const string COL_DESC_HEADER_TEXT = "Register";
        private const string COL_READ_HEADER_TEXT = "Read";
        private const string COL_WRITE_HEADER_TEXT = "Write";
        private const string COL_VALUE_HEADER_TEXT = "Value";
        /// <summary>
        /// Used with string.Format, so column 3 gets the header "Bit 3".
        /// </summary>
        private const string COL_BIT_HEADER_FORMAT = "Bit {0}";

        private const int GRID_FIRST_INDEX = 0;
        private const int COL_EXTRA_PADDING = 20;

        /// <summary>
        /// Static, so all instances share one of each controller; Lazy&lt;T&gt; builds it on the
        /// first read of Value, with thread-safe creation by default.
        /// </summary>
        private static Lazy<SourceGrid.Cells.Commands.WISCEButtonController> s_WISCEButtonController = new Lazy<SourceGrid.Cells.Commands.WISCEButtonController>();
        private static Lazy<SourceGrid.Cells.Commands.WISCETrackBarController> s_WISCETrackBarController = new Lazy<SourceGrid.Cells.Commands.WISCETrackBarController>();

        public const int GRID_REGULAR_ROW_HEIGHT = 27;
        /// <summary>
        /// Twice the regular height, so 54.
        /// </summary>
        public const int GRID_LARGE_ROW_HEIGHT = GRID_REGULAR_ROW_HEIGHT * 2;
        public const uint ROW_HEIGHT_BITWIDTH_THRESHOLD = 32;

        #endregion

        #region Fields

        private ToolTipText m_ToolTipText;
        private SourceGrid.Cells.Controllers.Button m_ResetButton;
        private int m_ColumnCount;
        private RegisterMapEntity m_RegisterMap;
        private bool m_Initialised;
        private BindingCollection m_Bindings;
        private GridSelectionChangeType m_SelectionChangeType;
        private IContainer components;
        private Grid m_Grid;

        #endregion

        #region Constructor

        public RegisterMapControl()
        {
            InitializeComponent();

            ToolTipText tipText = new ToolTipText();

            m_ToolTipText = tipText;
            // With automatic display off, the tooltip appears only when the code asks for it.
            tipText.ShowAutomatic = false;


            SourceGrid.Cells.Controllers.Button resetButton = new SourceGrid.Cells.Controllers.Button();

            m_ResetButton = resetButton;
            // The button controller handles neither activation nor focus changes on its own, and
            // no focus style is drawn for it.
            resetButton.AutomaticActivation = false;
            resetButton.AutomaticFocusChange = false;
            resetButton.FocusStyle = FocusStyle.None;
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Designer components are released only on an explicit Dispose, not from a finalizer;
        /// base.Dispose always runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// The row a find or goto on the map selected; clicks on the grid do not update it.
        /// </summary>
        public Miratia.WISCE.Entities.RegisterMapIndex SelectedIndex
        {
            get;
            set;
        }

        private RegisterMapControl.GridSelectionChangeType SelectionChangeType
        {
            get
            {
                return m_SelectionChangeType;
            }

            set
            {
                m_SelectionChangeType = value;
            }
        }

        #endregion

        public RegisterMapEntity RegisterMap
        {
            get
            {
                return m_RegisterMap;
            }

            set
            {
                // Store the register map, and show its device's registers as read from the device
                m_RegisterMap = value;
                DeviceEntity device = value != null ? value.Parent as DeviceEntity : null;
                if (device != null)
                    device.Refresh();
                FillGrid();
                // A refresh or reset of the device (from any thread) redraws its values
                if (device != null)
                    device.PropertyChanged += (sender, e) =>
                    {
                        if (e.PropertyName == "DataRegion" && m_RegisterMap == value && IsHandleCreated)
                            BeginInvoke((MethodInvoker)m_Grid.Invalidate);
                    };
                // A find or goto on the map selects a row: keep it, bring the map forward where it
                // is open and scroll the row into view
                if (value != null)
                    value.PropertyChanged += (sender, e) =>
                    {
                        if (e.PropertyName != "SelectedIndex" || m_RegisterMap != value || value.SelectedIndex == null)
                            return;
                        SelectedIndex = value.SelectedIndex;
                        UICommands.Default.Get<ShowIfOpenCommand>().Invoke(value);
                        m_Grid.AutoScrollPosition = new Point(0, m_Grid.GetCellRectangle(new Position(value.SelectedIndex.RegisterIndex + 1, 0)).Y - m_Grid.AutoScrollPosition.Y);
                    };
            }
        }

        /// <summary>
        /// One header row, then one row per register of the map's device: address, name, Read and
        /// Write actions, value and one cell per bit, most significant bit first.
        /// </summary>
        private void FillGrid()
        {
            DeviceEntity device = m_RegisterMap != null ? m_RegisterMap.Parent as DeviceEntity : null;
            IDataRegion region = device != null ? device.DataRegion : null;
            int registers = region != null && region.Registers != null ? region.Registers.Count : 0;
            int bits = region != null ? region.BitWidth : 0;
            string[] headers = { COL_ADDR_HEADER_TEXT, COL_DESC_HEADER_TEXT, COL_READ_HEADER_TEXT, COL_WRITE_HEADER_TEXT, COL_VALUE_HEADER_TEXT };
            int[] widths = { COL_ADDR + COL_EXTRA_PADDING, COL_DESC_LARGE, COL_READ, COL_WRITE, COL_VALUE + COL_VALUE_EXTRA_WIDTH };

            m_ColumnCount = headers.Length + bits;
            m_Grid.Redim(registers + 1, m_ColumnCount);
            for (int column = GRID_FIRST_INDEX; column < m_ColumnCount; column++)
            {
                SourceGrid.Cells.Cell header = new SourceGrid.Cells.Cell(column < headers.Length ? headers[column] : string.Format(COL_BIT_HEADER_FORMAT, m_ColumnCount - 1 - column));
                header.View = new SourceGrid.Cells.Views.Cell { BackColor = SourceGrid.Cells.Views.Constants.COLOUR_HEADER_BACKGROUND, ForeColor = SourceGrid.Cells.Views.Constants.COLOUR_HEADER_TEXT, FontBold = true };
                m_Grid[GRID_FIRST_INDEX, column] = header;
                m_Grid.Columns[column].Size = column < widths.Length ? widths[column] : COL_READ;
            }

            for (int row = 1; row <= registers; row++)
            {
                IDataElement register = region.Registers[row - 1];
                m_Grid.Rows[row].Size = register.Width > ROW_HEIGHT_BITWIDTH_THRESHOLD ? GRID_LARGE_ROW_HEIGHT : GRID_REGULAR_ROW_HEIGHT;
                m_Grid[row, (int)GridColumnIndexes.Address] = CreateCell(register, row, (int)GridColumnIndexes.Address, WISCEModel.ModelType.Address, SourceGrid.Cells.Views.WISCEView.GetFixedCellView(true), -1);
                m_Grid[row, (int)GridColumnIndexes.Description] = CreateCell(register, row, (int)GridColumnIndexes.Description, WISCEModel.ModelType.Field, SourceGrid.Cells.Views.WISCEView.GetFixedCellView(false), -1);
                m_Grid[row, (int)GridColumnIndexes.Read] = CreateCell(register, row, (int)GridColumnIndexes.Read, WISCEModel.ModelType.Read, SourceGrid.Cells.Views.WISCEView.GetButtonCellView(SourceGrid.Cells.Views.WISCEView.TargetCellType.Read), -1);
                m_Grid[row, (int)GridColumnIndexes.Write] = CreateCell(register, row, (int)GridColumnIndexes.Write, WISCEModel.ModelType.Write, SourceGrid.Cells.Views.WISCEView.GetButtonCellView(SourceGrid.Cells.Views.WISCEView.TargetCellType.Write), -1);
                m_Grid[row, (int)GridColumnIndexes.Value] = CreateCell(register, row, (int)GridColumnIndexes.Value, WISCEModel.ModelType.Value, SourceGrid.Cells.Views.WISCEView.GetValueCellView(), -1);
                m_Grid[row, (int)GridColumnIndexes.Read].AddController(s_WISCEButtonController.Value);
                m_Grid[row, (int)GridColumnIndexes.Write].AddController(register.Flags.HasFlag(DataElementFlags.Reset) ? (IController)m_ResetButton : s_WISCEButtonController.Value);
                for (int bit = 0; bit < register.Width && bit < bits; bit++)
                    m_Grid[row, m_ColumnCount - 1 - bit] = CreateCell(register, row, m_ColumnCount - 1 - bit, WISCEModel.ModelType.Bit, SourceGrid.Cells.Views.WISCEView.GetBitCellView(), bit);
            }
            m_Grid.UpdateScroll();
        }

        private SourceGrid.Cells.Cell CreateCell(IDataElement element, int row, int column, WISCEModel.ModelType type, SourceGrid.Cells.Views.Cell view, int bit)
        {
            WISCEValue value = bit < 0 ? new WISCEValue(element, new Point(column, row)) : new WISCEValue(element, new Point(column, row), bit);
            SourceGrid.Cells.Cell cell = new SourceGrid.Cells.Cell();
            cell.Model.AddModel(new WISCEModel(value, type));
            cell.View = view;
            cell.Editor = new SourceGrid.Cells.Editors.WISCEEditor(type);
            cell.AddController(m_ToolTipText);
            return cell;
        }

        private int InternalColumnCount
        {
            get
            {
                return m_ColumnCount;
            }
        }

        protected int ColumnCount
        {
            get
            {
                return this.InternalColumnCount;
            }
        }

        /// <summary>
        /// Read straight from the grid, so it counts the rows actually present, while ColumnCount
        /// returns the stored m_ColumnCount field.
        /// </summary>
        protected int RowCount
        {
            get
            {
                return m_Grid.RowsCount;
            }
        }
        /// <summary>
        /// Hidden from the Properties window and left out of designer-generated code, so these
        /// settings are set only at run time.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public DisplayFormat RegisterFormat
        {
            get;
            set;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DisplayFormat ValueFormat
        {
            get;
            set;
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public NameAlignment FieldNameAlignment
        {
            get;
            set;
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RowHeightSize RowHeight
        {
            get;
            set;
        }

        public void AdjustColumnSizes()
        {
        }
	}
}
