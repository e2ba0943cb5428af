/*
 * Cell controllers of the register grid. WISCEButtonController runs the action of a Read, Write
 * or Revert cell on the cell's value when the cell is clicked. WISCETrackBarController sets a
 * value cell from the position clicked inside its drawing area.
 */
using System;
using System.Windows.Forms;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Models;

namespace SourceGrid.Cells.Commands
{
    public class WISCEButtonController : ControllerBase
    {
        public override void OnClick(CellContext sender, EventArgs e)
        {
            WISCEModel model = sender.Cell.Model.ValueModel as WISCEModel;
            if (model == null || model.Value == null)
                return;
            switch (model.Type)
            {
                case WISCEModel.ModelType.Read: model.Value.Read(); break;
                case WISCEModel.ModelType.Write: model.Value.Write(); break;
                case WISCEModel.ModelType.Revert: model.Value.Revert(); break;
            }
            sender.Grid.Invalidate();
        }
    }

    public class WISCETrackBarController : ControllerBase
    {
        public override void OnClick(CellContext sender, EventArgs e)
        {
            WISCEModel model = sender.Cell.Model.ValueModel as WISCEModel;
            MouseEventArgs mouse = e as MouseEventArgs;
            if (model == null || mouse == null || !model.Value.IsWritable || model.Value.ClientAreaWidth <= 0)
                return;
            double fraction = Math.Max(0, Math.Min(1, (double)(mouse.X - model.Value.DrawingArea.X) / model.Value.ClientAreaWidth));
            model.Value.SetValue(((ulong)Math.Round(fraction * model.Value.FieldMaxValue)).ToString());
            sender.Grid.Invalidate();
        }
    }
}
