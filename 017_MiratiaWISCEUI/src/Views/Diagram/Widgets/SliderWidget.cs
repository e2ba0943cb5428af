/*
 * SliderWidget is a WidgetBase that holds a CustomTrackBar. It overrides LoadViewModel, Value,
 * UpdateTooltipText and DrawLabel, and declares sliderWidget_ValueChanged as its change handler.
 * As written, Value always reads 0 and ignores assignments, so the track bar position and the
 * reported value are independent.
 */
namespace Miratia.WISCE.UI.Views.Diagram.Widgets
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    using Miratia.WISCE.Entities;
    using Miratia.WISCE.UI.Views.Diagram.Widgets.Controls;

    /// <summary>
    /// This this class shows a Slider control at the specific location using the
    /// specified label text.
    /// </summary>
    public class SliderWidget : WidgetBase
    {
        /// <summary>
        /// Slider control.
        /// </summary>
        private CustomTrackBar m_customTrackBar;

        /// <summary>
        /// Initializes a new instance of the SliderWidget class.
        /// </summary>
        public SliderWidget()
            : base()
        {
        }

        #region class methods
        /// <summary>
        /// Replaces the base hook, so the base LoadViewModel is not run for sliders.
        /// </summary>
        protected override void LoadViewModel()
        {
        }

        /// <summary>
        /// Gets and sets the value represented by this widget.
        /// </summary>
        public override ulong Value
        {
            // The getter does not read m_customTrackBar.
            get
            {
                // Always 0 regardless of the slider position.
                return 0;
            }
            // Assigning neither moves the track bar nor raises ValueChanged.
            set
            {
            }
        }

        /// <summary>
        /// Occurs when the user changes the state of the widget.
        /// </summary>
        /// <param name="sender">The <see cref="Object"/> source of the event.</param>
        /// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
        /// <remarks>Based on the changing event of the bound signal, this function
        /// will be always triggered by user to set a new value. Sometimes this event 
        /// will be triggered when the diagram has been started.</remarks>
        private void sliderWidget_ValueChanged(Object sender, EventArgs e)
        {
        }

        /// <summary>
        /// This override is required by the abstract declaration in WidgetBase, and it leaves
        /// TooltipText untouched.
        /// </summary>
        protected override void UpdateTooltipText()
        {
        }

        /// <summary>
        /// Draws the widget label if any. It is designed as a virtual function so that it will be called
        /// while diagram is trying to refresh the display.
        /// </summary>
        /// <param name="graphics">The <see cref="Graphics"/> object.</param>
        public override void DrawLabel(Graphics graphics)
        {
        }

        /// <summary>
        /// Initializes the components of the widget.
        /// </summary>
        private void InitializeComponent()
        {
        }
        #endregion class methods
    }
}
