using System.IO;
using Miratia.WISCE.Common;
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.Common.Transports;
using Miratia.WISCE.Core;
using Miratia.WISCE.Stubs.Device;
using Xunit;

namespace Miratia.WISCE.Tests.Core
{
    public class ResetAndFieldWriteTests
    {
        [Fact]
        public void AHardResetPutsTheDeviceBackToItsDefaults()
        {
            ITransportDevice chip;
            DataRegion device = SystemTests.Region(out chip);
            Assert.Equal(WM_RESULT.WMR_SUCCESS, device.WriteValueToElement("R256 Clock", 0x43));

            Assert.Equal(WM_RESULT.WMR_SUCCESS, ((IDataRegion)device).HardReset());
            ulong onChip = 1;
            chip.ReadRegister(256, ref onChip);
            Assert.Equal(0UL, onChip);
            Assert.Equal(0UL, device.GetElement("R256 Clock").UserValue);
            Assert.Equal(0x1234UL, device.GetElement("R0 Software Reset").UserValue);
        }

        [Fact]
        public void ABitFieldWrittenBeforeItsRegisterWasReadKeepsTheDevicesOtherBits()
        {
            string folder = SystemTests.DeviceFolder();
            SimulatedTransport transport = new SimulatedTransport(CommunicationParameters.CreateParameters(
                WM_TRANSPORT_TYPE.WM_PORT_STANDALONE, CONTROL_INTERFACE.CTRL_UNKNOWN, "", null), () => folder);
            transport.DetectDevices();
            ITransportDevice chip = transport.Devices[0];
            chip.WriteRegister(256, 0x40);
            DataRegion region = new DataRegion(null, chip, new DataRegionDef(Path.Combine(folder, "device.xml")));

            Assert.Equal(WM_RESULT.WMR_SUCCESS, region.WriteValueToElement("CLK_SRC", 1));
            ulong value = 0;
            chip.ReadRegister(256, ref value);
            Assert.Equal(0x41UL, value);
        }
    }
}
