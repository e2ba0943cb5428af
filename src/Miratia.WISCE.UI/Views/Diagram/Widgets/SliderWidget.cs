/*
 * SliderWidget is a WidgetBase that holds a CustomTrackBar. It overrides LoadViewModel, Value,
 * UpdateTooltipText and DrawLabel, and declares sliderWidget_ValueChanged as its change handler.
 * The track bar runs over the values of the widget's field; moving it changes the widget's value.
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
            InitializeComponent();
        }

        #region class methods
        /// <summary>
        /// Replaces the base hook, so the base LoadViewModel is not run for sliders.
        /// </summary>
        protected override void LoadViewModel()
        {
            m_customTrackBar.Maximum = (int)ViewModel.Field.MaxValue;
            m_customTrackBar.Value = (int)ViewModel.Field.Value;
            UpdateTooltipText();
        }

        /// <summary>
        /// Gets and sets the value represented by this widget.
        /// </summary>
        public override ulong Value
        {
            get
            {
                return (ulong)m_customTrackBar.Value;
            }
            // Moving the track bar raises ValueChanged through its handler.
            set
            {
                m_customTrackBar.Value = (int)value;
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
            base.Value = (ulong)m_customTrackBar.Value;
            UpdateTooltipText();
        }

        /// <summary>
        /// The tooltip tells the field and the slider's value.
        /// </summary>
        protected override void UpdateTooltipText()
        {
            TooltipText = ViewModel == null ? null : ViewModel.Title + " = " + m_customTrackBar.Value;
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
            m_customTrackBar = new CustomTrackBar { Dock = DockStyle.Fill, TickStyle = TickStyle.None };
            m_customTrackBar.ValueChanged += sliderWidget_ValueChanged;
            Controls.Add(m_customTrackBar);
            Size = new Size(120, 30);
        }
        #endregion class methods
    }
}
