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
