using System;
using Miratia.WISCE.Common;
using System.ComponentModel;
using System.Drawing.Design;
using Miratia.WISCE.Common.ICore;
using System.Drawing;
using System.Windows.Forms;

namespace Miratia.WISCE.UIComponents
{
    /// <summary>
    /// An LCD style LED for graphical displays
    /// </summary>
    [ToolboxBitmap(typeof(FieldLED))]
    [ToolboxItem(true)]
    public class FieldLED : FieldBaseControl<Boolean?>
    {
        Color onColour;
        Color offColour;
        Boolean isOn;
        Boolean valueInverted;

        /// <summary>
        /// Declared here, but no shown member reads or writes it.
        /// </summary>
        bool constantValue;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Creates a new instance of the FieldLED
        /// </summary>
        public FieldLED()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The colour to display when the LED is on.
        /// </summary>
        [Description("The colour to display when the LED is in an on state."), Category("WISCE™"), Browsable(true)]
        public Color OnColour
        {
            get { return onColour; }
            set { onColour = value; Invalidate(); }
        }

        /// <summary>
        /// The colour to display when the LED is off.
        /// </summary>
        [Description("The colour to display when the LED is in an off state."), Category("WISCE™"), Browsable(true)]
        public Color OffColour
        {
            get { return offColour; }
            set { offColour = value; Invalidate(); }
        }

        /// <summary>
        /// Checks if the LED is on
        /// </summary>
        [Description("True if the LED is on."), Category("WISCE™"), Browsable(true)]
        public Boolean On
        {
            get { return isOn; }
            set { isOn = value; Invalidate(); }
        }


        /// <summary>
        /// If the boolean value should be inverted (true and false are switched)
        /// </summary>
        [Description("If the value should be inverted. Usually a value of 1 is checked, inverted makes 0 checked."), Browsable(true), Category("WISCE™")]
        public Boolean ValueIsInverted
        {
            get { return valueInverted; }
            set { valueInverted = value; Invalidate(); }
        }

        /// <summary>
        /// Gets the default size
        /// </summary>
        protected override Size DefaultSize
        {
            get
            {
                // 30 by 30 keeps the default LED round.
                return new Size(30, 30);
            }
        }

        /// <summary>
        /// Creates a new instance of FieldBooleanSource
        /// </summary>
        /// <returns></returns>
        protected override IFieldDataSource<bool?> NewDataSource()
        {
            // Each new LED gets a boolean field source from the base class.
            return FieldBaseSource.FieldToBoolDataSource();
        }

        /// <summary>
        /// Triggered upon data source value change
        /// </summary>
        /// <param name="caller">caller</param>
        /// <param name="dataSource">data source</param>
        public override void DataSource_ValueChange(object caller, IBaseDataSource dataSource)
        {
            if (dataSource is IFieldDataSource<bool?>)
            {
                // Both checks run. A source that is both kinds ends with the value from
                // the ulong source, because it is assigned last.
                On = (dataSource as IFieldDataSource<bool?>).GetValue() == true;
            }
            if (dataSource is IFieldDataSource<ulong>)
            {
                On = (dataSource as IFieldDataSource<ulong>).GetValue() != 0;
            }
        }

        /// <summary>
        /// Draws the LED to the control
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Both pens and brushes are built on every paint, so colour changes take effect on the
            // next Invalidate.
            Pen offpen = new Pen(offColour);
            Pen onpen = new Pen(onColour);
            SolidBrush offbrush = new SolidBrush(offColour);
            SolidBrush onbrush = new SolidBrush(onColour);
            // Inversion only swaps which colour is drawn; isOn itself is never changed here.
            if (valueInverted)
            {
                // Width - 1 and Height - 1 keep the outline inside the client area. A 30 by 30
                // control draws a 29 by 29 ellipse.
                e.Graphics.FillEllipse(isOn == false ? onbrush : offbrush, 0, 0, Width - 1, Height - 1);
                e.Graphics.DrawEllipse(isOn == false ? onpen : offpen, 0, 0, Width - 1, Height - 1);
            }
            else
            {
                e.Graphics.FillEllipse(isOn == true ? onbrush : offbrush, 0, 0, Width - 1, Height - 1);
                e.Graphics.DrawEllipse(isOn == true ? onpen : offpen, 0, 0, Width - 1, Height - 1);
            }
            offpen.Dispose();
            onpen.Dispose();
            offbrush.Dispose();
            onbrush.Dispose();
        }

        /// <summary>
        /// Dispose of this control cleanly
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
