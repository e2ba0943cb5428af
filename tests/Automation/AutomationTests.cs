using System.Linq;
using Miratia.WISCE.Common;
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.Core;
using Miratia.WISCE.Core.Devices;
using Miratia.WISCE.Tests.Core;
using Xunit;

namespace Miratia.WISCE.Tests.Automation
{
    public class AutomationTests
    {
        static IDataRegion Device(out IWISCECore core)
        {
            WMDeviceLibrary.DeviceFolder = SystemTests.DeviceFolder();
            core = new WISCEAutomation().TheWISCECore;
            core.Systems.DetectSystems();
            // other tests may have added standalone systems without devices to the one core
            return core.Systems.Cast<IWMSystem>().First(s =>
                s.TransportType == WM_TRANSPORT_TYPE.WM_PORT_STANDALONE && s.Devices.Count > 0).Devices[0];
        }

        [Fact]
        public void ARegisterWrittenThroughTheAutomationCoreReadsBack()
        {
            IWISCECore core;
            IDataRegion device = Device(out core);
            Assert.Same(WISCECore.Data, core);
            IDataElement clock = device.GetElement("R256 Clock");
            clock.UserValue = 0x3;
            clock.Write();
            Assert.Equal(0x3UL, device.GetElement(256u).Read());
        }

        [Fact]
        public void AFlashPageIsWrittenReadBackAndErased()
        {
            IWISCECore core;
            VegaFlashDevice flash = new VegaFlashDevice();
            Assert.Equal(WM_RESULT.WMR_SUCCESS, flash.Open(Device(out core)));

            // a page that crosses a program-page boundary
            byte[] page = Enumerable.Range(0, 256).Select(i => (byte)i).ToArray();
            flash.Write(0x100080, page);
            byte[] back = new byte[600];
            flash.Read(0x100000, ref back);
            Assert.Equal(page, back.Skip(0x80).Take(256).ToArray());
            Assert.True(back.Take(0x80).All(b => b == 0xFF));

            flash.EraseSectors(0x100000, 1);
            flash.Read(0x100000, ref back);
            Assert.True(back.All(b => b == 0xFF));

            flash.Close();
            Assert.Equal(WM_RESULT.WMR_DISCONNECTED, flash.Write(0x1000, page));
        }
    }
}
