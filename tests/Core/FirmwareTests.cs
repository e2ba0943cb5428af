using System;
using System.IO;
using System.Threading;
using Miratia.WISCE.Common;
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.Common.Transports;
using Miratia.WISCE.Core;
using Miratia.WISCE.DTOs;
using Miratia.WISCE.Stubs.Device;
using Miratia.WISCE.UI.Views.Commands;
using Xunit;
using DSPCore = Miratia.WISCE.Core.DSPCore;

namespace Miratia.WISCE.Tests.Core
{
    public class FirmwareTests
    {
        internal const string Vhd = @"FIRMWAREREV:0001;
DSPMEM_REGISTERS_x0000:00000002;
DSPMEM_REGISTERS_x0001:12345678;
DSPMEM_REGISTERS_x0002:CAFEF00D;
DSPMEM_REGISTERS_x0003:00000010;
InternalXRam0:00112233445566778899AABBCCDDEEFF
InternalYRam0:0102030405060708
ExternalXRam0:A1A2A3A4
AlgInfo0:30663866616435622D643963622D343639662D613136352D3730383637373238393530653B4761696E2073746167653B5349475F494E3B313B34383030303B4C50463B6269717561643B303031303B6761696E2E78733B6E6F6E65
";

        internal const string Map = @"mem DSP registers at 0000003F
tag dsp DSPmem_registers_start 0
ram dm InternalXRam 0400
ram dm InternalYRam 0200
ram ext ExternalXRam 0100
ram ext ExternalYRam 0080
ram pm ProgramRam 1000
define dsp register RegisterAddressOffset = 0x00020000
";

        internal const string DspDevice = @"<?xml version=""1.0"" encoding=""utf-8""?>
<WMDevice version=""3.1"">
  <DeviceInfo>
    <Name>DSPTEST</Name>
    <DeviceID>4660</DeviceID>
    <ReportedID>4660</ReportedID>
    <ControlInterfaces type=""TwoWire"" protocol=""SMbus_32_bit_data"" addressCount=""1"">
      <DeviceAddress>0x34</DeviceAddress>
    </ControlInterfaces>
  </DeviceInfo>
  <DSPCores><DSPCore Name=""DSP1"" Prefix=""DSP1"" CoreType=""PGTTDCT_ALU"" /></DSPCores>
  <Registers name=""Main"" maxIndex=""65535"">
    <Register Address=""256"" Name=""DSP1 Control"">
      <Access Read=""true"" Write=""true"" />
      <Default format=""hex"">0x0</Default>
      <BitField Name=""DSP1_ENA"" Top=""0"" Width=""1"" Base=""0"" />
      <BitField Name=""DSP1_MEM_ENA"" Top=""1"" Width=""1"" Base=""0"" />
      <BitField Name=""DSP1_DBG_CLK_ENA"" Top=""2"" Width=""1"" Base=""0"" />
      <BitField Name=""DSP1_CORE_SOFT_RST"" Top=""3"" Width=""1"" Base=""0"" />
    </Register>
    <Register Address=""4096"" Name=""DSP1_XM_0""><Access Read=""true"" Write=""true"" /><Default format=""hex"">0x0</Default></Register>
    <Register Address=""4099"" Name=""DSP1_XM_3""><Access Read=""true"" Write=""true"" /><Default format=""hex"">0x0</Default></Register>
    <Register Address=""8192"" Name=""DSP1_YM_0""><Access Read=""true"" Write=""true"" /><Default format=""hex"">0x0</Default></Register>
    <Register Address=""8193"" Name=""DSP1_YM_1""><Access Read=""true"" Write=""true"" /><Default format=""hex"">0x0</Default></Register>
    <Register Address=""12288"" Name=""DSP1_EM_0""><Access Read=""true"" Write=""true"" /><Default format=""hex"">0x0</Default></Register>
  </Registers>
</WMDevice>
";

        internal static string Inputs()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "fw.vhd"), Vhd);
            File.WriteAllText(Path.Combine(folder, "fw.map"), Map);
            File.WriteAllText(Path.Combine(folder, "dsp.xml"), DspDevice);
            return folder;
        }

        [Fact]
        public void ARegisterDumpBecomesAFirmwareWhoseHeaderAndBlocksReadBack()
        {
            string folder = Inputs();
            string bin = Path.Combine(folder, "fw.bin");
            using (Firmware firmware = new Firmware())
                Assert.Equal(WM_RESULT.WM_OK, firmware.CreateFirmware(Path.Combine(folder, "fw.vhd"), bin, "test"));
            using (Firmware back = new Firmware(bin))
            {
                Assert.Equal("ADSP-WISCE-DSP-FIRMWARE", back.Header.MagicID);
                Assert.Equal(DSPCoreType.ADSP2, back.Header.TargetCore);
                // internal X and Y RAM sizes of the map file
                Assert.Equal(0x600u, back.Header.GetMemorySize(DSPMemoryRegionType.DM_IM));
            }

            // the blocks: the DSP core loads the image into the chip's memories
            DataRegionDef definition = new DataRegionDef(Path.Combine(folder, "dsp.xml"));
            SimulatedTransport transport = new SimulatedTransport(CommunicationParameters.CreateParameters(
                WM_TRANSPORT_TYPE.WM_PORT_STANDALONE, CONTROL_INTERFACE.CTRL_UNKNOWN, "", null), () => folder);
            SimulatedDevice chip = new SimulatedDevice(transport, definition.Device, CONTROL_INTERFACE.CTRL_UNKNOWN, 0x34);
            DataRegion region = new DataRegion(null, chip, definition);
            DSPCore core = new DSPCore(region, new DSPCoreDef(region,
                new DSPCoreDTO { Name = "DSP1", Prefix = "DSP1", CoreType = DSPCoreType.PGTTDCT_ALU }));
            // the upload command's path: stop, load, start
            Assert.Equal(WM_RESULT.WMR_SUCCESS, new DSPUploader(core).Upload(new Firmware(bin)));
            Assert.True(core.IsCoreRunning());
            byte[] xm = new byte[16];
            uint read = 0;
            chip.BlockRead(0x1000, xm, 16, ref read);
            Assert.Equal("00-11-22-33-44-55-66-77-88-99-AA-BB-CC-DD-EE-FF", BitConverter.ToString(xm));

            DSPSoftResetCommand reset = new DSPSoftResetCommand(core);
            ManualResetEvent done = new ManualResetEvent(false);
            reset.RunCompleted += (sender, e) => done.Set();
            reset.Invoke();
            Assert.True(done.WaitOne(10000));
            ulong control = 0;
            chip.ReadRegister(256, ref control);
            Assert.Equal(8UL, control & 8);
        }
    }
}
