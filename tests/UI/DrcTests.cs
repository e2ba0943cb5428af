using System.Reflection;
using System.Windows.Forms;
using Miratia.WISCE.Common.Transports;
using Miratia.WISCE.Entities;
using Miratia.WISCE.UI.Views.Panels;
using Miratia.WISCE.UIComponents;
using Xunit;

namespace Miratia.WISCE.Tests.UI
{
    public class DrcTests
    {
        // a chip with a DRC limiter: control (enable, headroom, band), then positive and negative settings
        internal static readonly string DeviceXml = @"<?xml version=""1.0"" encoding=""utf-8""?>
<WMDevice version=""3.1"">
  <DeviceInfo><Name>MX200</Name><DeviceID>4661</DeviceID><ReportedID>4661</ReportedID>
    <ControlInterfaces type=""TwoWire"" protocol=""SMbus_16_bit_data"" addressCount=""1""><DeviceAddress>0x36</DeviceAddress></ControlInterfaces>
  </DeviceInfo>
  <Registers name=""Main"" maxIndex=""255"">
    <Register Address=""16"" Name=""R16 DRC Control""><Access Read=""true"" Write=""true"" /><Default format=""hex"">0x0001</Default>
      <BitField Name=""DRC_ENABLED"" Top=""0"" Width=""1"" Base=""0"" /><BitField Name=""DRC_ANALOGUE_AOUT_HEADROOM_ENABLED"" Top=""1"" Width=""1"" Base=""0"" />
      <BitField Name=""DRC_SELECTED_BAND"" Top=""3"" Width=""2"" Base=""0"" /></Register>
" + Settings(17, "POSITIVE", "0x0006") + Settings(19, "NEGATIVE", "0x0000") + @"  </Registers>
</WMDevice>";

        static string Settings(int address, string path, string levels)
        {
            return string.Format(@"    <Register Address=""{0}"" Name=""R{0} DRC {1}""><Access Read=""true"" Write=""true"" /><Default format=""hex"">{2}</Default>
      <BitField Name=""DRC_{1}_PEAK_LEVEL"" Top=""3"" Width=""4"" Base=""0"" /><BitField Name=""DRC_{1}_ATTACK_TIME"" Top=""7"" Width=""4"" Base=""0"" />
      <BitField Name=""DRC_{1}_RELEASE_TIME"" Top=""11"" Width=""4"" Base=""0"" /><BitField Name=""DRC_{1}_HOLD_TIME"" Top=""15"" Width=""4"" Base=""0"" /></Register>
    <Register Address=""{3}"" Name=""R{3} DRC {1} Slope""><Access Read=""true"" Write=""true"" />
      <BitField Name=""DRC_{1}_SLOPE_VAR"" Top=""3"" Width=""4"" Base=""0"" /><BitField Name=""DRC_{1}_FLAT_STOP_LIMIT"" Top=""7"" Width=""4"" Base=""0"" /></Register>
", address, path, levels, address + 1);
        }

        static T Part<T>(DRC panel, string name)
        {
            return (T)typeof(DRC).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel);
        }

        static ulong OnChip(ITransportDevice chip, ulong address)
        {
            ulong value = 0;
            chip.ReadRegister(address, ref value);
            return value;
        }

        [Fact]
        public void TheDrcPanelShowsTheDevicesLimiterAndWritesWhatIsChangedInItToTheDevice()
        {
            ITransportDevice chip = PanelCommandTests.Select(DeviceXml);

            // the panel reads the device's DRC: its settings, the entity's saved band settings and the chart follow it
            DRCEntity entity = new DRCEntity();
            DRC panel = new DRC(entity);
            Assert.Equal(6, Part<TrackBar>(panel, "PositivePeakLevel").Value);
            Assert.True(entity.IsAnalogueAudioProcessingEnabled);
            Assert.Equal(6, panel.SelectedBandingEntity.PositivePeakLevel);
            Assert.Equal(-6, Part<AmplitudeData>(panel, "amplitudeData").KneeOutputLevel);
            ComboBox bands = Part<ComboBox>(panel, "AudioProcessingBandComboBox");
            Assert.Equal(4, bands.Items.Count);

            // moving a track bar writes the field on the device and the band's saved settings
            Part<TrackBar>(panel, "NegativeAttackTime").Value = 5;
            Assert.Equal(0x50UL, OnChip(chip, 19));
            Assert.Equal(5, panel.SelectedBandingEntity.NegativeAttackTime);
            Part<CheckBox>(panel, "AnalogueAoutHeadroomEnabledCheckbox").Checked = true;
            Assert.Equal(0x3UL, OnChip(chip, 16));

            // choosing another band writes the band-select field; the entity follows to that band's settings
            BandingEntity first = panel.SelectedBandingEntity;
            bands.SelectedIndex = 2;
            Assert.Equal(0xBUL, OnChip(chip, 16));
            Assert.Equal(2, entity.SelectedBand);
            Assert.NotSame(first, panel.SelectedBandingEntity);
            Assert.Equal(5, panel.SelectedBandingEntity.NegativeAttackTime);
            Assert.Same(first, entity.GetBand(0));

            // the watched-channel buttons pick the channel the chart follows
            WISCEChart chart = Part<WISCEChart>(panel, "AmplitudeGraph");
            Part<RadioButton>(panel, "WatchNegativeRadioButton").Checked = true;
            Assert.Equal(1, chart.WatchedChannel);
            Part<RadioButton>(panel, "WatchPositiveRadioButton").Checked = true;
            Assert.Equal(0, chart.WatchedChannel);
        }
    }
}
