using Miratia.WISCE.Common;
using Miratia.WISCE.Common.Transports;
using Miratia.WISCE.Core;
using Miratia.WISCE.Tests.Core;
using Miratia.WISCE.UIComponents;
using Xunit;

namespace Miratia.WISCE.Tests.UIComponents
{
    public class FieldControlTests
    {
        [Fact]
        public void AFieldControlShowsTheElementAndWritesANewValueBack()
        {
            ITransportDevice chip;
            DataRegion region = SystemTests.Region(out chip);
            DataElement clock = region.GetElement(256u);

            // a combo box shows the field's named value, for a value of zero too, and again after
            // an unchanged value rebuilds its names
            FieldDataSource clockSource = new FieldDataSource { DataElement = region.GetElement("CLK_SRC") };
            FieldComboBox combo = new FieldComboBox { DataSource = clockSource };
            Assert.Equal("MCLK1", combo.SelectedItem);
            combo.DataSource_ValueChange(null, clockSource);
            Assert.Equal("MCLK1", combo.SelectedItem);

            clock.Value = 5;
            clock.Write();

            FieldDataSource source = new FieldDataSource { DataElement = clock };
            FieldConverterDataSource<int, ulong> numbers = new FieldConverterDataSource<int, ulong>(source, new UInt64ToInt32Converter());
            FieldSlider slider = new FieldSlider { Minimum = 0, Maximum = 100, ValueChangeEnabled = true };
            slider.DataSource = numbers;
            numbers.ValueChange += slider.DataSource_ValueChange;
            source.UpdateValue(null);
            Assert.Equal(5, slider.Value);

            numbers.SetValue(null, 42);
            ulong onChip = 0;
            chip.ReadRegister(256, ref onChip);
            Assert.Equal(42UL, onChip);
            Assert.Equal(42, slider.Value);

            // a validator keeps an out-of-range value from the chip
            numbers.ValidateField += new MinMaxInt32Validator(0, 50).Validate;
            numbers.SetValue(null, 60);
            chip.ReadRegister(256, ref onChip);
            Assert.Equal(42UL, onChip);
        }
    }
}
