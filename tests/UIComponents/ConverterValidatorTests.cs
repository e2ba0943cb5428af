using Miratia.WISCE.UIComponents;
using Xunit;

namespace Miratia.WISCE.Tests.UIComponents
{
    public class ConverterValidatorTests
    {
        [Fact]
        public void FixedPointConvertsBothWaysAndClipsOutOfRange()
        {
            // signed: sign bit, 3 integer bits and 20 fractional bits
            FixedPointToDoubleConverter converter = new FixedPointToDoubleConverter(true, 3, 20);
            Assert.Equal(1.0, converter.Convert(0x100000UL));
            Assert.Equal(-1.0, converter.Convert(0xF00000UL));
            Assert.Equal(-8.0, converter.Convert(0x800000UL));
            Assert.Equal(0x080000UL, converter.ConvertBack(0.5));
            Assert.Equal(0xF00000UL, converter.ConvertBack(-1.0));
            Assert.Equal(0x7FFFFFUL, converter.ConvertBack(100.0));
            Assert.Equal(0x800000UL, converter.ConvertBack(-100.0));

            FixedPointToDoubleConverter unsigned = new FixedPointToDoubleConverter(false, 8, 8);
            Assert.Equal(1.5, unsigned.Convert(0x0180UL));
        }

        [Fact]
        public void ValidatorsRefuseValuesOutOfRangeAndReportThem()
        {
            MinMaxDoubleValidator doubles = new MinMaxDoubleValidator(-1.0, 1.0);
            int invalid = 0;
            doubles.Invalid += (caller, source, value) => invalid++;
            Assert.False(doubles.Validate(null, null, 1.5));
            Assert.True(doubles.Validate(null, null, 0.5));
            Assert.Equal(1, invalid);

            Assert.False(new MinMaxInt32Validator(0, 10).Validate(null, null, 11));
            Assert.True(new MinMaxInt32Validator(0, 10).Validate(null, null, 10));
            // an open upper bound
            Assert.False(new MinMaxUInt64Validator(5, null).Validate(null, null, 4UL));
            Assert.True(new MinMaxUInt64Validator(5, null).Validate(null, null, ulong.MaxValue));
        }
    }
}
