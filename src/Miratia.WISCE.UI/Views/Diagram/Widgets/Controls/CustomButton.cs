/*
 * CustomButton is a UserControl that declares a text scale of 2, a clicking color factor of 0.1,
 * and private flags for mouse-down and switch mode. It paints itself, handles keys, mouse down and
 * mouse up, and hides the inherited Text with its own property. The constructor assigns Checked
 * false, but as written IsSwitch and Checked always read true and Text reads null, and their
 * setters keep nothing.
 */
namespace Miratia.WISCE.UI.Views.Diagram.Widgets.Controls
{
    using System;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public partial class CustomButton : UserControl
    {
        /// <summary>
        /// The scale of the text.
        /// </summary>
        private const Int32 SCALE = 2;

        private const float ClickingColorFactor = 0.1f;

        private Boolean mouseDownInside;

        private Boolean isSwitch;

        private string text;

        /// <summary>
        /// Initializes a new instance of the CustomButton class.
        /// </summary>
        public CustomButton()
        {
            // This assignment runs through the Checked setter, so it neither stores anything nor
            // changes what the getter returns.
            Checked = false;
        }

        /// <summary>
        /// If the value changed, a change event will be fired.
        /// </summary>
        public Boolean IsSwitch
        {
            // The getter does not read the isSwitch field.
            get
            {
                // Always true, whatever was assigned.
                return true;
            }
            set
            {
            }
        }

        /// <summary>
        /// If the button checked state changed, a change event will be fired.
        /// </summary>
        public Boolean Checked
        {
            // The getter ignores every assignment, including the one made in the constructor.
            get
            {
                // Always true, so the button reads as checked from construction onward.
                return true;
            }

            // Assigning stores nothing and raises no event.
            set
            {
            }
        }

        /// <summary>
        /// The text shown on the control.
        /// </summary>
        public new String Text
        {
            // The new modifier hides UserControl.Text, so this property applies only through a
            // CustomButton-typed reference.
            get
            {
                // Returns null and does not read the private text field.
                return null;
            }
            // Assigned text is not stored in the private field or passed to the base Text.
            set
            {
            }
        }

        /// <summary>
        /// Paint the style of the button.
        /// </summary>
        /// <param name="e"></param>
        /// <remarks>If the state of the control is changed, this function
        /// will be called to repaint the control.</remarks>
        protected override void OnPaint(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Auto scales the font of the control.
        /// </summary>
        protected void AutoScaleFont()
        {
        }

        /// <summary>
        /// Occurs when a key is pressed while the control has focus.
        /// </summary>
        /// <param name="e"></param>
        /// <remarks>Currently, the function does not provide any information about
        /// the base.OnKeyDown. Also, be sure that when using this control, don't set
        /// KeyPreview property of the form to "true".
        /// since the focus is fired to the control only.</remarks>
        protected override void OnKeyDown(KeyEventArgs e)
        {
        }

        /// <summary>
        /// Occurs when the pointer is on the button control and a mouse button is pressed.
        /// </summary>
        /// <param name="o"></param>
        /// <remarks>This function will highlight only the text rectangle field on pressing the mouse button.</remarks>
        private new void MouseGoDown_Event(Object e, MouseEventArgs o)
        {
        }
        /// <summary>
        /// Occurs when the pointer is on the button control and a mouse button is released.
        /// </summary>
        /// <param name="o"></param>
        /// <remarks>This function is always followed by a preceding down event.</remarks>

        private void MouseGoUp_Event(Object e, MouseEventArgs o)
        {
        }

        /// <summary>
        /// Provides the management and unmanagement resources clean-up mechanism.
        /// </summary>
        /// <param name="disposing">true is managed resources allowed to be disposed.</param>
        protected override void Dispose(Boolean disposing)
        {
            base.Dispose(disposing);
        }
    }
}
