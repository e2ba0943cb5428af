/*
 * Stand-in for SourceGrid's cell and model types (SourceGrid.Cells.Cell, SourceGrid.Cells.Models),
 * which NuGet does not serve. A cell holds a value or a value model, a view that draws it, an
 * optional editor and the controllers that receive its mouse events.
 */
using System.Collections.Generic;
using System.Drawing;

namespace SourceGrid.Cells
{
    public class Cell
    {
        private Views.Cell m_view;

        public Cell() : this(null) { }

        public Cell(object value)
        {
            Value = value;
            Model = new Models.ModelContainer();
            Controllers = new List<Controllers.IController>();
        }

        public object Value { get; set; }
        public Models.ModelContainer Model { get; private set; }
        public Editors.EditorBase Editor { get; set; }
        public List<Controllers.IController> Controllers { get; private set; }

        public Views.Cell View
        {
            get { return m_view ?? (m_view = new Views.Cell()); }
            set { m_view = value; }
        }

        public void AddController(Controllers.IController controller)
        {
            Controllers.Add(controller);
        }

        internal void OnValueChanged(CellContext context)
        {
            foreach (Controllers.IController controller in Controllers)
                controller.OnValueChanged(context);
        }
    }
}

namespace SourceGrid.Cells.Models
{
    public interface IModel
    {
    }

    public interface IValueModel : IModel
    {
        object GetValue(CellContext cellContext);
        void SetValue(CellContext cellContext, object value);
    }

    public interface IToolTipText : IModel
    {
        string GetToolTipText(CellContext cellContext);
    }

    public interface IImage : IModel
    {
        Image GetImage(CellContext cellContext);
    }

    /// <summary>The models of one cell; AddModel files a model under each role it implements.</summary>
    public class ModelContainer
    {
        public IValueModel ValueModel { get; set; }
        public IToolTipText ToolTipText { get; set; }
        public IImage Image { get; set; }

        public void AddModel(IModel model)
        {
            if (model is IValueModel) ValueModel = (IValueModel)model;
            if (model is IToolTipText) ToolTipText = (IToolTipText)model;
            if (model is IImage) Image = (IImage)model;
        }
    }
}
