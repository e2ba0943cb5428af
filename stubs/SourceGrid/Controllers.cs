/*
 * Stand-in for SourceGrid's cell controllers (SourceGrid.Cells.Controllers: ControllerBase,
 * ToolTipText, Button), which NuGet does not serve. The grid hands each cell's mouse events and
 * value changes to its controllers.
 */
using System;
using System.Windows.Forms;

namespace SourceGrid.Cells.Controllers
{
    public interface IController
    {
        void OnClick(CellContext sender, EventArgs e);
        void OnMouseEnter(CellContext sender);
        void OnMouseLeave(Grid grid);
        void OnValueChanged(CellContext sender);
    }

    public class ControllerBase : IController
    {
        public virtual void OnClick(CellContext sender, EventArgs e) { }
        public virtual void OnMouseEnter(CellContext sender) { }
        public virtual void OnMouseLeave(Grid grid) { }
        public virtual void OnValueChanged(CellContext sender) { }
    }

    /// <summary>Shows the cell's tooltip model text while the mouse is over the cell.</summary>
    public class ToolTipText : ControllerBase
    {
        public bool ShowAutomatic { get; set; } = true;

        public override void OnMouseEnter(CellContext sender)
        {
            if (ShowAutomatic && sender.Cell.Model.ToolTipText != null)
                sender.Grid.ShowToolTip(sender.Cell.Model.ToolTipText.GetToolTipText(sender));
        }

        public override void OnMouseLeave(Grid grid)
        {
            grid.ShowToolTip(null);
        }
    }

    /// <summary>Raises Executed when the cell is clicked.</summary>
    public class Button : ControllerBase
    {
        public bool AutomaticActivation { get; set; } = true;
        public bool AutomaticFocusChange { get; set; } = true;
        public FocusStyle FocusStyle { get; set; }

        public event EventHandler Executed;

        public override void OnClick(CellContext sender, EventArgs e)
        {
            if (Executed != null)
                Executed(sender, e);
        }
    }
}
