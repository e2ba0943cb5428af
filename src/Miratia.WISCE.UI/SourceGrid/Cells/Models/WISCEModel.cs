/*
 * Acts as the SourceGrid model behind a cell, answering value, tooltip and image requests for the
 * cell described by each CellContext. ModelType selects the cell's role: the action cells (Read,
 * Revert, Write) get the action's tooltip, the others the register or field description.
 */
namespace SourceGrid.Cells.Models
{
    using SourceGrid;
    using SourceGrid.Cells.Values;
    using System.Drawing;

    public class WISCEModel : IValueModel, IModel, IToolTipText, IImage
    {
        private int state;
        private WISCEValue value;
        private ModelType type;

        public WISCEModel(WISCEValue value, ModelType type)
        {
            this.value = value;
            this.type = type;
        }

        public WISCEValue Value
        {
            get { return value; }
        }

        public ModelType Type
        {
            get { return type; }
        }

        public object GetValue(CellContext cellContext)
        {
            return value;
        }

        public void SetValue(CellContext cellContext, object value)
        {
            this.value.SetValue(System.Convert.ToString(value));
        }

        public string GetToolTipText(CellContext cellContext)
        {
            switch (type)
            {
                case ModelType.Read: return WISCEValue.CELL_READ_ACTION_TOOLTIP_TEXT;
                case ModelType.Revert: return WISCEValue.CELL_REVERT_ACTION_TOOLTIP_TEXT;
                case ModelType.Write: return value.IsResetAction ? WISCEValue.CELL_RESET_ACTION_TOOLTIP_TEXT : WISCEValue.CELL_WRITE_ACTION_TOOLTIP_TEXT;
                case ModelType.Field:
                case ModelType.Bit: return value.FieldTooltipText ?? value.RegisterTooltipText;
                default: return value.RegisterTooltipText;
            }
        }

        /// <summary>
        /// Implemented explicitly, so GetImage can be reached only through an IImage reference.
        /// </summary>
        Image IImage.GetImage(CellContext cellContext)
        {
            return null;
        }

        #region Enumerations

        public enum ModelType
        {
            Read,
            Revert,
            Write,
            Value,
            Field,
            Address,
            Bit
        }
        #endregion

    }
}
