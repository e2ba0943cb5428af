/*
 * Editor of a register grid cell: gives the text the cell shows for its role (action name,
 * address, register name, value or bit) and lets the value cells be edited as text.
 */
using Miratia.WISCE.Common;
using SourceGrid.Cells.Models;
using SourceGrid.Cells.Values;

namespace SourceGrid.Cells.Editors
{
    public class WISCEEditor : TextBox
    {
        private readonly WISCEModel.ModelType m_type;

        public WISCEEditor(WISCEModel.ModelType type) : base(typeof(string))
        {
            m_type = type;
            EnableEdit = type == WISCEModel.ModelType.Value;
        }

        public override string ValueToDisplayString(object value)
        {
            WISCEValue cellValue = value as WISCEValue;
            if (cellValue == null)
                return base.ValueToDisplayString(value);
            switch (m_type)
            {
                case WISCEModel.ModelType.Read: return WISCEValue.CELL_READ_ACTION_TEXT;
                case WISCEModel.ModelType.Revert: return WISCEValue.CELL_REVERT_ACTION_TEXT;
                case WISCEModel.ModelType.Write: return cellValue.IsResetAction ? WISCEValue.CELL_RESET_ACTION_TEXT : WISCEValue.CELL_WRITE_ACTION_TEXT;
                case WISCEModel.ModelType.Value: return cellValue.HexText;
                case WISCEModel.ModelType.Bit: return cellValue.BitText;
                case WISCEModel.ModelType.Field: return cellValue.AddressText;
                default: return cellValue.DataElement == null ? string.Empty : StringUtils.ToString(cellValue.DataElement.Address, DisplayFormat.DisplayHex);
            }
        }
    }
}
