/*
 * Acts as the SourceGrid model behind a cell, answering value, tooltip and image requests for the
 * cell described by each CellContext. ModelType selects the cell's role. The constructor stores
 * neither argument, every getter returns null and SetValue ignores its input.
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

        }

        public WISCEValue Value
        {
            get { return null; }
        }


        public object GetValue(CellContext cellContext)
        {
            return null;
        }

        public void SetValue(CellContext cellContext, object value)
        {
            
        }

        public string GetToolTipText(CellContext cellContext)
        {
            return null;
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
