/*
 * EnumWidget is a WidgetBase that holds a ComboBox and a m_syncValueChange flag. It overrides
 * Value, LoadViewModel, UpdateTooltipText, LoadLabel and DrawLabel, and declares comboBox_Click
 * and OnValueChanged as handlers. As written, Value always reads 0 and ignores assignments, and
 * the shown members touch neither the combo box nor the flag, so no state passes between the
 * handlers and the overrides.
 */
namespace Miratia.WISCE.UI.Views.Diagram.Widgets
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    using Miratia.WISCE.Entities;

    /// <summary>
    /// This widget provides the user with a drop-down to display the possible values
    /// of the associated signal.
    /// </summary>
    public class EnumWidget : WidgetBase
    {
        /// <summary>
        /// The ComboBox class has some limitation when clipped with the custom control.
        /// </summary>
        private ComboBox m_comboBox; 

        /// <summary>
        /// It represents a asynchronous event handler for the SelectedIndexChanged of the m_comboBox.
        /// If raised, a new demand of Control.Begin/Invoke() will be placed in the message queue to execute
        /// the OnValueChanged() method from the Windows thread.
        /// </summary>
        private bool m_syncValueChange;
 
        /// <summary>
        /// Initializes a new instance of the EnumWidget class.
        /// </summary>
        public EnumWidget()
        {
        }

        /// <summary>
        /// Gets the value represented by this widget.
        /// </summary>
        public override ulong Value
        {
            // The getter does not consult m_comboBox.
            get
            {
                // Always 0, whatever item the drop-down shows.
                return 0;
            }
            // Assigning neither selects a combo box item nor raises ValueChanged.
            set
            {
            }
        }

        /// <summary>
        /// Overrides the base hook, so the base LoadViewModel does not run for this widget.
        /// </summary>
        protected override void LoadViewModel()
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
        /// Occurs when the user changes the state of the widget.
        /// </summary>
        /// <param name="sender">The <see cref="Object"/> source of the event.</param>
        /// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
        /// <remarks>Based on the changing event of the bound signal, this function
        /// will be always triggered by user to set a new value. Sometimes this event 
        /// will be triggered when the diagram has been started.</remarks>
        protected void comboBox_Click(Object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The following events handle the value change events of the references.
        /// In fact, by following the value changing event of the references, the register 
        /// is also monitored since the reference is derived from a register.
        /// The value changed event handler will update the list if the value field has been
        /// selected.
        /// a new reference.
        /// </summary>
        private void OnValueChanged(Object e, EventArgs o)
        {
        }

        /// <summary>
        /// Loads the label text from the view model. The label is automatically drawn at the
        /// pre-defined location. The label text can be re-defined by inheriting this method.
        /// </summary>
        /// <remarks>
        /// The function also perform multi-language support for the label text.
        /// </remarks>
        protected override void LoadLabel()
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
    }
}
