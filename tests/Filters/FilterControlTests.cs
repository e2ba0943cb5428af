using System.Reflection;
using System.Windows.Forms;
using Miratia.Wisce.UI.Desktop;
using Miratia.Wisce.UI.Desktop.Controls;
using Xunit;

namespace Miratia.WISCE.Tests.Filters
{
    public class FilterControlTests
    {
        [Fact]
        public void AnEqBandPassesItsValuesToItsControlsAndReportsAGainChange()
        {
            EQBandControl band = new EQBandControl();
            int changes = 0;
            band.GainChanged += (sender, e) => changes++;
            band.MaxGain = 12;
            band.MinGain = -12;
            band.Gain = 3.5;
            band.Frequency = 1000;
            Assert.Equal(3.5, band.Gain);
            Assert.Equal(1000, band.Frequency);
            Assert.Equal(1, changes);
        }

        [Fact]
        public void TypedGainsAndFrequenciesAreClampedAndReportedWhenTheUserLeavesTheBox()
        {
            EQBandControl band = new EQBandControl { MaxGain = 12, MinGain = -12 };
            int gains = 0, frequencies = 0;
            band.GainChanged += (sender, e) => gains++;
            band.FrequencyChanged += (sender, e) => frequencies++;
            using (Form form = new Form())
            {
                form.Controls.Add(band);
                form.Show();
                TextBox gainBox = Field<TextBox>(Field<GainControl>(band, "gainControl"), "m_gainTextBox");
                TextBox frequencyBox = Field<TextBox>(Field<BandwidthControl>(band, "bandwidth"), "textBoxFrequency");
                gainBox.Focus();
                gainBox.Text = "7x";
                Assert.Equal("0.00", gainBox.Text);
                gainBox.Text = "75";
                frequencyBox.Focus();
                ((TextBox)frequencyBox).Text = "1000";
                gainBox.Focus();
            }
            Assert.Equal(12, band.Gain);
            Assert.Equal(1, gains);
            Assert.Equal(1000, band.Frequency);
            Assert.Equal(1, frequencies);
        }

        [Fact]
        public void AValidatingTextBoxKeepsTheLastDecimalOfTheValueItFormats()
        {
            ValidatingTextBox box = new ValidatingTextBox { DataType = ValidatingTextBox.ValueTypes.Double2DP };
            Assert.Equal(0.29.ToString("0.00"), box.FormatString(0.29));
        }

        static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        [Fact]
        public void ADoubleTrackbarRoundsToHundredthsAndKeepsToItsRange()
        {
            DoubleTrackbar bar = new DoubleTrackbar();
            bar.MinValue = -12;
            bar.MaxValue = 12;
            bar.Value = 3.456;
            Assert.Equal(3.46, bar.Value);
            bar.Value = 20;
            Assert.Equal(12, bar.Value);
        }
    }
}
