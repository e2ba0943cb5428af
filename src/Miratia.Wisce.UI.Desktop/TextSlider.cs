using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;


namespace Miratia.Wisce.UI.Desktop
{
    /// <summary>
    /// Creating the type runs the static constructor, which validates the licence once, before any
    /// instance exists.
    /// </summary>
    [LicenseProvider(typeof(Licensing.VerySimpleLicenseProvider))]
    public class TextSlider : ValidatingTextBox
    {
        private SliderPopup m_popup;

        private string m_unit;

        private string m_settingName;

        private bool m_mousedown;

        private double m_minimum;

        private bool m_restricttrackbarvalues;

        private IContainer components;

        static TextSlider()
        {
            LicenseManager.Validate(typeof(TextSlider));
        }

        public TextSlider()
            : base()
        {
            m_popup = new SliderPopup();
            m_popup.ValueChanged += (s, e) => base.Value = m_popup.Value;
            this.ValueChanged += new EventHandler(this.OnValueChanged);
            this.LostFocus += new EventHandler(this.OnLostFocus);
        }

        /// <summary>
        ///  The maximum of the trackbar range
        /// </summary>
        public double Maximum
        {
            get { return m_popup.Maximum; }
            // Both the base range and the popup range are set, so the text box validation and the
            // slider agree on the upper limit.
            set { base.Maximum = m_popup.Maximum = value; }
        }
        /// <summary>
        ///  The minium of the trackbar range
        /// </summary>
        public double Minimum
        {
            get { return m_popup.Minimum; }
            // Both the base range and the popup range are set, so the text box validation and the
            // slider agree on the lower limit.
            set { base.Minimum = m_popup.Minimum = m_minimum = value; }
        }
        /// <summary>
        /// The value of the slider as appears in the textbox
        /// </summary>
        public double Value
        {
            // Reads the popup, not the text box, so this value can differ from base.Value until
            // OnValueChanged syncs them.
            get { return m_popup.Value; }
            set { m_popup.Value = value; }
        }

        /// <summary>
        /// The Unit of the value e.g. db is decibel
        /// </summary>
        public String Unit
        {
            get { return m_unit; }
            set { m_unit = value; }
        }

        /// <summary>
        /// Name of corresponding TestSettings object e.g. VSSThreshold
        /// </summary>
        public String SettingName
        {
            get { return m_settingName; }
            set { m_settingName = value; }
        }

        /// <summary>
        /// Closes the window when the control loses focus
        /// </summary>
        private void OnLostFocus(object sender, EventArgs e)
        {
            if (!m_mousedown)
                m_popup.Close();
        }

        /// <summary>
        /// Pressing the box shows the slider under it, its thumb under the mouse; dragging moves
        /// the value until the button is released
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            m_mousedown = true;
            m_popup.Location = PointToScreen(new System.Drawing.Point(e.X - getPosition(Value), Height));
            m_popup.Show();
            Focus();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (m_mousedown)
                base.Value = getValue(PointToScreen(e.Location).X - m_popup.Left);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            m_mousedown = false;
        }

        /// <summary>
        /// Event that is triggered when the text value changes
        /// </summary>
        private void OnValueChanged(object sender, EventArgs e)
        {
            double newTxtValue = base.Value;

            // The equality check avoids writing the same value back to the popup on every text
            // change.
            if (m_popup.Value != newTxtValue)
            {
                m_popup.Value = newTxtValue;
            }
        }

        /// <summary>
        /// Formats the value to limit the number of decimal places
        /// according to the 'DataType' property
        /// </summary>
        private String valueText(double value)
        {
            switch (DataType)
            {
                case (ValueTypes.Int):
                    return String.Format("{0:0}", value);
                case (ValueTypes.Double13DP):
                    // A whole number prints with no decimals and any other value with one, so 3
                    // shows as "3" and 3.25 as "3.3".
                    if ((value % 1) == 0)
                        return String.Format("{0:0}", value);
                    else
                        return String.Format("{0:0.0}", value);
                case (ValueTypes.Double3DP):
                    return String.Format("{0:0.000}", value);
                default:
                    // Unknown types show the popup value, not the value passed in.
                    return m_popup.Value.ToString();
            }
        }

        private void restrictValues()
        {
            int numOfIntervals;

            // Counts interval steps including both ends, so a range of 0 to 10 with an interval of
            // 2 gives 1 + 5 = 6.
            numOfIntervals = (1 + (int)((m_popup.Maximum - m_minimum) / m_popup.Interval));
            m_popup.resize(m_minimum, numOfIntervals, m_popup.getPixelsPerInterval(m_popup.Width), m_popup.LargeChange, m_popup.SmallChange, m_popup.StopBits);
        }

        /// <summary>
        /// Calculates the value that the trackbar should be set to according to
        /// the supplied position in the window- value must be a multiple of 'interval'
        /// </summary>
        private double getValue(int position)
        {
            // Maps pixels to a value, so with an interval of 2 and 4 pixels per interval, position
            // 10 gives minimum + 5; the result is then clamped to the popup range.
            double retval = (m_minimum + ((position * m_popup.Interval) / m_popup.getPixelsPerInterval(m_popup.Width)));

            if (retval > m_popup.Maximum) retval = m_popup.Maximum;

            if (retval < m_popup.Minimum) retval = m_popup.Minimum;

            return retval;
        }

        /// <summary>
        /// Calculates the position that the trackbar should be set to according to
        /// the supplied value
        /// </summary>
        private int getPosition(double value)
        {
            // Both terms are truncated to int before subtracting, so fractional values and
            // minimums snap down, and the division rounds down to a whole interval.
            return ((((int)value - (int)m_minimum) / m_popup.Interval) * m_popup.getPixelsPerInterval(m_popup.Width));
        }

        protected override void Dispose(bool disposing)
        {
            this.LostFocus -= new EventHandler(this.OnLostFocus);
            
            // The popup is closed only if visible and the reference is dropped before base
            // disposal.
            if(m_popup != null)
            {
                if(m_popup.Visible)
                    m_popup.Close();
                m_popup = null;
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            
        }
    }
}
