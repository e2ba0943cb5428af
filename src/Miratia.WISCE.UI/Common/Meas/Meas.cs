/*
 * Measurement pieces the wizard pages use: a wave file of several test signals, one playing at a
 * time, and the row that sets the speaker DAC's attenuation bits and step.
 */
using System;
using System.Windows.Forms;

namespace Miratia.WISCE.UI.Common.Meas
{
    /// <summary>
    /// A wave file holding several test signals; SwitchTo picks the one that plays.
    /// </summary>
    public class WaveFileExt
    {
        public uint Current { get; private set; }

        public void SwitchTo(uint index)
        {
            Current = index;
        }
    }

    /// <summary>
    /// A row of two boxes: the DAC's attenuation bits and the step between attenuations.
    /// ValueChanged follows either.
    /// </summary>
    public class RICOCHET_rowPanel : UserControl
    {
        private readonly NumericUpDown nBits = new NumericUpDown { Maximum = 16, Width = 50 };
        private readonly NumericUpDown increment = new NumericUpDown { Maximum = 16, Width = 50 };

        public event EventHandler ValueChanged;

        public RICOCHET_rowPanel()
        {
            FlowLayoutPanel row = new FlowLayoutPanel { Dock = DockStyle.Fill };
            row.Controls.AddRange(new Control[] { new Label { Text = "DAC bits", AutoSize = true }, nBits, new Label { Text = "Step", AutoSize = true }, increment });
            Controls.Add(row);
            nBits.ValueChanged += (s, e) => { if (ValueChanged != null) ValueChanged(this, e); };
            increment.ValueChanged += (s, e) => { if (ValueChanged != null) ValueChanged(this, e); };
        }

        public int NBitsValue
        {
            get { return (int)nBits.Value; }
            set { nBits.Value = value; }
        }

        public int IncrementValue
        {
            get { return (int)increment.Value; }
            set { increment.Value = value; }
        }
    }
}
