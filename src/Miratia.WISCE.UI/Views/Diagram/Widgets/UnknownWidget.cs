/*
 * UnknownWidget is a WidgetBase with its own OnPaint and declared default width and height. It
 * supplies the abstract UpdateTooltipText and overrides LoadViewModel, so it can stand in where
 * another widget cannot be built. The size fields are protected instance ints rather than
 * constants, so derived types may assign them. They stay 0 because the constructor never sets
 * them.
 */
namespace Miratia.WISCE.UI.Views.Diagram.Widgets
{
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    using Miratia.WISCE.Entities;
    using Miratia.WISCE.MVVM;

    /// <summary>
    /// This widget is used when any exception is raised when the widget is loaded.
    /// </summary>
    /// <remarks>The DrawLabel() method has been inherited from the WidgetBase.</remarks>
    public class UnknownWidget : WidgetBase
    {
        /// <summary>
        /// The default width of the widget.
        /// </summary>
        protected int WIDGET_DEFAULT_WIDTH;

        /// <summary>
        /// The default height of the widget.
        /// </summary>
        protected int WIDGET_DEFAULT_HEIGHT;

        /// <summary>
        /// Initializes a new instance of the UnknownWidget class.
        /// </summary>
        public UnknownWidget()
            : base()
        {
        }

        /// <summary>
        /// Supplies the abstract member so the class can be instantiated, and it leaves TooltipText
        /// unchanged.
        /// </summary>
        protected override void UpdateTooltipText()
        {
        }

        /// <summary>
        /// Replaces the base hook, so the base LoadViewModel does not run for this widget.
        /// </summary>
        protected override void LoadViewModel()
        {
        }

        /// <summary>
        /// Painting the default view to inform any possible configuration error.
        /// </summary>
        /// <param name="e">Contains data about the OnPaint event.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
        }
    }
}
