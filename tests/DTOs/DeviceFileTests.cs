using System;
using System.IO;
using System.Linq;
using Miratia.WISCE.DTOs;
using Miratia.WISCE.DTOs.Fields;
using Xunit;

namespace Miratia.WISCE.Tests.DTOs
{
    public class DeviceFileTests
    {
        internal const string DeviceXml = @"<?xml version=""1.0"" encoding=""utf-8""?>
<WMDevice version=""3.1"">
  <DeviceInfo>
    <Name>MX100</Name>
    <DeviceID>4660</DeviceID>
    <ReportedID>4660</ReportedID>
    <ControlInterfaces type=""TwoWire"" protocol=""P_I2C_8BIT_DATA"" addressCount=""1"">
      <DeviceAddress>0x34</DeviceAddress>
    </ControlInterfaces>
  </DeviceInfo>
  <Registers name=""Main"" maxIndex=""65535"">
    <Register Address=""0"" Name=""R0 Software Reset"">
      <Access Read=""true"" Write=""false"" />
      <Default format=""hex"">0x1234</Default>
      <BitField Name=""DEV_ID"" Top=""15"" Width=""16"" Base=""0"" Type=""Hex"" Access=""Read"" />
    </Register>
    <Register Address=""256"" Name=""R256 Clock"">
      <Access Read=""true"" Write=""true"" />
      <BitField Name=""CLK_ENA"" Top=""6"" Width=""1"" Base=""0"" />
      <BitField Name=""CLK_SRC"" Top=""1"" Width=""2"" Base=""0"">
        <Type type=""Compound"">
          <Compound Start=""0"" End=""3"">
            <CompoundValue Start=""0"" End=""0"" Value=""0"" Label=""MCLK1"" />
            <CompoundValue Start=""1"" End=""3"" Value=""1"" Label=""MCLK2"" />
          </Compound>
        </Type>
      </BitField>
    </Register>
  </Registers>
</WMDevice>";

        internal static string WriteTemp(string text)
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            File.WriteAllText(file, text);
            return file;
        }

        [Fact]
        public void DeviceFileLoadsAndWritesBackTheSameContent()
        {
            string file = WriteTemp(DeviceXml);
            WMDevice device = WMDevice.CreateDevice(file);

            Assert.Equal("MX100", device.DeviceInfo.Name);
            Assert.Equal(2, device.Registers.Count);
            Register reset = device.Registers[0];
            Assert.True(reset.Access.Read);
            Assert.False(reset.Access.Write);
            BitField source = device.Fields["CLK_SRC"];
            Assert.Equal(new[] { "MCLK1", "MCLK2" }, source.Type.Compound.CompoundValues.Select(v => v.Label).ToArray());
            Assert.Equal(0x40u, (uint)device.Fields["CLK_ENA"].BitMask);

            string saved = file + ".1", again = file + ".2";
            device.SaveDevice(saved);
            WMDevice reloaded = WMDevice.CreateDevice(saved);
            reloaded.SaveDevice(again);
            Assert.Equal(File.ReadAllText(saved), File.ReadAllText(again));
            Assert.Equal(device.Fields.Keys.OrderBy(k => k), reloaded.Fields.Keys.OrderBy(k => k));
            Assert.False(reloaded.Registers[0].Access.Write);
        }

        [Fact]
        public void AMalformedDeviceFileIsRefused()
        {
            string file = WriteTemp(DeviceXml.Replace("</Registers>", ""));
            Assert.Throws<InvalidOperationException>(() => WMDevice.CreateDevice(file));
        }

        public class SavedConfiguration : CoreConfigDTO
        {
            public string Note { get; set; }
        }

        [Fact]
        public void AConfigurationSavedCompressedAndEncryptedLoadsBack()
        {
            string file = Path.GetTempFileName();
            SavedConfiguration saved = new SavedConfiguration { Note = "two items" }, loaded;
            Assert.Equal(Miratia.WM_RESULT.WMR_SUCCESS, saved.SaveDTO(saved, file, "brief", true, true));
            Assert.Equal(Miratia.WM_RESULT.WMR_SUCCESS, BaseDTO.LoadDTO(file, true, out loaded));
            Assert.Equal("two items", loaded.Note);
        }
    }
}
