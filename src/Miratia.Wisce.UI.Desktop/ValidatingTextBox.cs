using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Miratia.Wisce.UI.Desktop
{
    /// <summary>
    /// As with TextSlider, the static constructor checks the licence once per type.
    /// </summary>
    [LicenseProvider(typeof(Licensing.VerySimpleLicenseProvider))]
    public class ValidatingTextBox : TextBox
    {
        /// <summary>
        /// public variables parsed by Form Designer
        /// </summary>
        private double m_minimum;

        private double m_maximum;

        private double m_interval;

        private double m_value;

        private String m_validationText = "";

        /// <summary>
        /// protected fields used inside control display only
        /// </summary>
        protected ValueTypes m_type;

        /// <summary>
        /// ValueChanged event created when the value is changed
        /// </summary>
        public event EventHandler ValueChanged;

        private bool m_validateDisplayOnly;

        private IContainer components;

        static ValidatingTextBox()
        {
            LicenseManager.Validate(typeof(ValidatingTextBox));
        }

        public ValidatingTextBox()
            : base()
        {
            this.LostFocus += new EventHandler(this.OnLostFocus);
            this.KeyDown += new KeyEventHandler(this.TextBox_KeyDown);
        }

        /// <summary>
        ///  The minium of the range
        /// </summary>
        public double Minimum
        {
            get { return m_minimum; }
            // Limits go through FormatValue, so they carry the same decimal places as displayed
            // values.
            set { m_minimum = FormatValue(value); }
        }

        /// <summary>
        ///  The maximum of the range
        /// </summary>
        public double Maximum
        {
            get { return m_maximum; }
            set { m_maximum = FormatValue(value); }
        }

        /// <summary>
        /// The interval size of the range- this is used when user presses ARROW keys
        /// </summary>
        public double Interval
        {
            get { return m_interval; }
            set { m_interval = FormatValue(value); }
        }

        /// <summary>
        /// The text that appears in the Text Box
        /// </summary>
        public string Text
        {
            get { return m_validationText; }
            // Text that does not parse, or lies outside Minimum..Maximum, is silently ignored,
            // leaving the old text and value in place.
            set
            {
                double candidate;
                if (Double.TryParse(value, out candidate))
                {
                    if ((candidate >= Minimum) && (candidate <= this.Maximum))
                    { 
                        // The raw string is kept for Value to parse, while the control shows the
                        // truncated FormatString form.
                        m_validationText = value;
                        base.Text = FormatString(candidate);
                        // ValueChanged fires only when the text is accepted.
                        OnValueChanged();
                    }
                }
            }
        }

        /// <summary>
        /// The value parsed from the text box. Guaranteed to return a value within
        /// range and with the correct number of decimal places
        /// </summary>
        public double Value
        {
            get 
            {
                double candidate = 0;
                bool valid = Double.TryParse(m_validationText, out candidate);
                // Returns 0 for unparsable or out-of-range stored text, so 0 cannot be told apart
                // from a real zero.
                if (valid && candidate >= Minimum && candidate <= Maximum)
                    return candidate;
                else
                    return 0;
            }
            // Goes through Text, so a value outside the range is dropped without effect.
            set { this.Text = FormatString(value); }
        }

        /// <summary>
        /// The required format of the input data
        /// </summary>
        public ValueTypes DataType
        {
            get { return m_type; }
            set { m_type = value; }
        }

        /// <summary>
        /// In Settings Mode- does validation occur or does the text
        /// box simply display text, therefore allowing invalid input
        /// </summary>
        public bool ValidateDisplayOnly
        {
            // Always reports true; the setter ignores its argument and only re-applies the current
            // value.
            get { return true; }
            set 
            {
                Text = Value.ToString();
            }
        }

        /// <summary>
        /// Whether the box may show the double arrow (\u2194) that marks a band-pass frequency.
        /// </summary>
        public bool HasDoubleArrow { get; set; }

        /// <summary>
        /// Enum to determine validation and display characteristics of the textbox
        /// </summary>
        public enum ValueTypes
        {
            Int,
            Double1DP,
            Double2DP,
            Double3DP,
            /// <summary>
            /// Double13DP is given the explicit value 13, so it does not follow Double3DP in
            /// sequence.
            /// </summary>
            Double13DP = 13
        };

        /// <summary>
        /// Determines whether the current value has been changed and then
        /// validates it if the textbox has lost focus
        /// </summary>
        private void OnLostFocus(object sender, EventArgs e)
        {
            this.validate();
        }

        /// <summary>
        /// The KeyDown event is captured to simulate a user sliding the
        /// slider using the UP and DOWN keys on the keyboard
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Setting Value below moves the caret to the end, so the position is saved here and
            // restored after.
            int selStart = SelectionStart;

            if (e.KeyValue == Keys.Up.GetHashCode())
            { 
                // A step past either limit is rejected by the Text setter, so Up at the maximum
                // leaves the value unchanged.
                Value += m_interval;
                SelectionStart = selStart; //cursor movement defaults to RHEND when using Text property to set text
            }

            if (e.KeyValue == Keys.Down.GetHashCode())
            {
                Value -= m_interval;
                SelectionStart = selStart; //cursor movement defaults to RHEND when using Text property to set text
            }

            if ((e.KeyValue == Keys.Enter.GetHashCode())
                || (e.KeyValue == Keys.Return.GetHashCode()))
                validate();
        }

        /// <summary>
        /// Formats the value by adjusting the number of decimal places to match the
        /// data type of the control
        /// </summary>
        /// <param name="value">The value to be re-formatted</param>
        /// <returns>Formatted value</returns>
        public double FormatValue(double value)
        {
            // Rounds to the data type and then to at most three decimals; FormatString yields a
            // parseable number for every type.
            return Convert.ToDouble(String.Format("{0:0.000}", Double.Parse(FormatString(value))));
        }

        public String FormatString(double value)
        {
            switch (DataType)
            {
                case ValueTypes.Double3DP:
                    // Casting to int truncates toward zero, so 1.2349 becomes 1.234 and -1.2349
                    // becomes -1.234. The product is first rounded to six decimals, so that a
                    // product such as 0.29 * 100 = 28.999999999999996 is not cut to 28.
                    return String.Format("{0:0.000}", ((int)Math.Round(value*1000, 6))/1000.0);

                case ValueTypes.Double2DP:
                    return String.Format("{0:0.00}", ((int)Math.Round(value*100, 6))/100.0);

                case ValueTypes.Double13DP:
                    // Whole numbers print with no decimals and others are truncated to one, so 2.0
                    // shows "2" and 2.57 shows "2.5".
                    return (Numeric.IsWholeNumber(value)) ? String.Format("{0:0}", value) : String.Format("{0:0.0}", ((int)Math.Round(value*10, 6))/10.0) ;
                    
                case ValueTypes.Double1DP:
                    return String.Format("{0:0.0}", ((int)Math.Round(value*10, 6))/10.0);
                    
                case ValueTypes.Int:
                    // The int cast truncates, so 2.9 shows "2" and -2.9 shows "-2".
                    return String.Format("{0:0}", (int)value);
            }

            // Values of types not listed fall back to the default double text.
            return value.ToString();
        }

        /// <summary>
        /// Validates the Text in the display against the user set min- max values
        /// and interval size according to the control Data Type. 
        /// Text will be reset to the nearest valid value if the input is invalid
        /// </summary>
        private void validate()
        {
            Double candidate;
            
            // The typed text stands in the display (base.Text); Text holds the last accepted one.
            if (Double.TryParse(base.Text, out candidate))
            {
                // Out-of-range input is replaced by the nearest limit, and no further formatting
                // is applied.
                if (candidate > m_maximum)
                {
                    Text = FormatString(m_maximum);
                    return;
                }

                if (candidate < m_minimum)
                {
                    Text = FormatString(m_minimum);
                    return;
                }

                // The branches for Double3DP, Double2DP and Double1DP pass a string to
                // String.Format, so the numeric format has no effect and the text is re-set
                // unchanged.
                switch (m_type)
                {
                    case ValueTypes.Double3DP:
                        Text = String.Format("{0:0.000}", base.Text);
                        break;
                    case ValueTypes.Double2DP:
                        Text = String.Format("{0:0.00}", base.Text);
                        break;
                    case ValueTypes.Double13DP:
                        Text = (Numeric.IsWholeNumber(candidate)) ? String.Format("{0:0}", candidate) : String.Format("{0:0.0}", base.Text);
                        break;
                    case ValueTypes.Double1DP:
                        Text = String.Format("{0:0.0}", base.Text);
                        break;
                    case ValueTypes.Int:
                        Text = String.Format("{0:0}", (int)candidate);
                        break;
                }
            }
        }
 
        /// <summary>
        /// Fire event EventHandler to Parent
        /// </summary>
        protected void OnValueChanged()
        {
            // Copy-free null check; with no subscribers nothing is raised.
            if (ValueChanged != null)
                ValueChanged(this, new EventArgs());
        }

        protected override void Dispose(bool disposing)
        {
            this.LostFocus -= new EventHandler(this.OnLostFocus);
            this.KeyDown -= new KeyEventHandler(this.TextBox_KeyDown);
            
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {

        }
    }
}
