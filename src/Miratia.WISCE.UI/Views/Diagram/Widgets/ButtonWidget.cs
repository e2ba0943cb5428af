/*
 * ButtonWidget is a WidgetBase that holds a CustomButton and declares an off value of 0 and an on
 * value of 1, each paired with a background color, along with a default width of 8. As written,
 * Value always reads 0 and ignores assignments, and IsSwitchButton always reports true. The
 * BackColor it exposes reads the base color and discards whatever is assigned to it. It overrides
 * LoadViewModel from the base and must override UpdateTooltipText, which WidgetBase declares
 * abstract.
 */
namespace Miratia.WISCE.UI.Views.Diagram.Widgets
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using System.Diagnostics;
    using Miratia.WISCE.Entities;
    using CustomButton = Miratia.WISCE.UI.Views.Diagram.Widgets.Controls.CustomButton;

    /// <summary>
    /// This this class shows a Button control of type Push, Switch
    /// or Click (read-only) at the specific location using the specified label
    /// text.
    /// </summary>
    public class ButtonWidget : WidgetBase
    {
        /// <summary>
        /// The value represented by the button when it is off.
        /// </summary>
        const ulong OFF_VALUE = 0UL;

        /// <summary>
        /// The value represented by the button when it is on.
        /// </summary>
        const ulong ON_VALUE = 1UL;

        /// <summary>
        /// Background color when the value is equal to 0.
        /// </summary>
        readonly Color offBackColor = Color.FromArgb(216, 232, 216);

        /// <summary>
        /// Background color when the value is equal to 1.
        /// </summary>
        readonly Color onBackColor = Color.LightGreen;

        /// <summary>
        /// The default width of the ButtonWidget.
        /// </summary>
        const int WIDGET_DEFAULT_WIDTH = 8;

        /// <summary>
        /// A custom button that provide 3 different states: Push, Switch and Click.
        /// </summary>
        private CustomButton m_customButton;

        /// <summary>
        /// Initializes a new instance of the ButtonWidget class.
        /// </summary>
        public ButtonWidget()
            : base()
        {
        }

        /// <summary>
        /// The new modifier hides UserControl.BackColor instead of overriding it, so this property
        /// is used only through a ButtonWidget-typed reference; code holding a Control or
        /// WidgetBase reference reaches the base property directly.
        /// </summary>
        public new Color BackColor
        {
            get
            {
                // Reads pass straight through to the inherited background color.
                return base.BackColor;
            }
            // Assignments made through a ButtonWidget reference are dropped, so the base color
            // stays unchanged unless it is set through a base-typed reference.
            set
            {
            }
        }

        /// <summary>
        /// Gets a whether this is a switch button or not.
        /// </summary>
        public bool IsSwitchButton
        {
            // Reports true whatever state m_customButton is in.
            get { return true; }
        }

        /// <summary>
        /// Gets and sets the value represented by this widget.
        /// </summary>
        /// <remarks>
        /// Only Associated Signals can be controled by this widget.
        /// </remarks>
        public override ulong Value
        {
            // Always returns 0, which equals OFF_VALUE, whatever the button shows.
            get
            {
                return 0;
            }
            // Assigning neither changes the value read back nor raises ValueChanged.
            set
            {
            }
        }

        /// <summary>
        /// Loads the ViewModel and update the view.
        /// </summary>
        protected override void LoadViewModel()
        {
        }

        /// <summary>
        /// This method is protected but not virtual, so derived widgets can call it but cannot
        /// replace it.
        /// </summary>
        protected void UpdateSwitchButtonState()
        {
        }

        /// <summary>
        /// This override exists because WidgetBase declares UpdateTooltipText abstract, and it
        /// leaves TooltipText untouched.
        /// </summary>
        protected override void UpdateTooltipText()
        {
        }

        /// <summary>
        /// The Width of the custom button has been changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonWidget_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Initializes the components of the widget.
        /// </summary>
        private void InitializeComponent()
        {

        }
    }
}
