using System;
using System.IO;
using System.Linq;
using Miratia.WISCE.Common;
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.Common.Transports;
using Miratia.WISCE.Core;
using Miratia.WISCE.Core.Devices;
using Miratia.WISCE.Core.TextFiles;
using Miratia.WISCE.Entities;
using Miratia.WISCE.Stubs.Device;
using Miratia.WISCE.Tests.DTOs;
using Xunit;

namespace Miratia.WISCE.Tests.Core
{
    public class SystemTests
    {
        internal static string DeviceFolder(string xml = null)
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "device.xml"), xml ?? DeviceFileTests.DeviceXml);
            return folder;
        }

        [Fact]
        public void ASystemIsDetectedOnTheStandInAndItsRegistersAreReadAndWritten()
        {
            WMDeviceLibrary.DeviceFolder = DeviceFolder();
            IWISCECore core = WISCECore.Data;
            SystemManager systems = (SystemManager)core.Systems;
            systems.DetectSystems(false, true);
            systems.SelectStartupSystem();
            Assert.NotNull(core.CurrentSystem);
            // other tests may have left systems in the one core: take the one detected last
            WMSystem system = systems.Systems.Cast<WMSystem>().Last(s =>
                s.TransportType == WM_TRANSPORT_TYPE.WM_PORT_STANDALONE && s.Devices.Count > 0);
            Assert.Equal(WM_TRANSPORT_TYPE.WM_PORT_STANDALONE, system.TransportType);
            Assert.True(system.IsConnected);

            DataRegion device = Assert.Single(system.Devices);
            Assert.Equal("MX100", device.Name);
            Assert.Equal(new uint[] { 0, 256 }, device.Registers.Select(r => r.Address).ToArray());
            Assert.Equal(0x1234UL, device.GetElement("R0 Software Reset").Read());
            Assert.Equal(WM_RESULT.WMR_SUCCESS, device.WriteValueToElement("R256 Clock", 0x3));
            Assert.Equal(0x3UL, device.GetElement("R256 Clock").Read());
            Assert.Equal(WM_RESULT.WMR_SUCCESS, device.WriteValueToElement("CLK_ENA", 1));
            Assert.Equal(0x43UL, device.GetElement("R256 Clock").Read());

            // a read-only register is refused and the chip keeps its value
            Assert.Equal(WM_RESULT.WMR_READ_ONLY, device.WriteValueToElement("R0 Software Reset", 0x55));
            ulong onChip = 0;
            device.TransportDevice.ReadRegister(0, ref onChip);
            Assert.Equal(0x1234UL, onChip);
        }

        /// <summary>A region over the stand-in chip of a device file (by default the MX100's), read from it.</summary>
        internal static DataRegion Region(out ITransportDevice chip, string xml = null)
        {
            string folder = DeviceFolder(xml);
            SimulatedTransport transport = new SimulatedTransport(CommunicationParameters.CreateParameters(
                WM_TRANSPORT_TYPE.WM_PORT_STANDALONE, CONTROL_INTERFACE.CTRL_UNKNOWN, "", null), () => folder);
            transport.DetectDevices();
            chip = transport.Devices[0];
            DataRegion region = new DataRegion(null, chip, new DataRegionDef(Path.Combine(folder, "device.xml")));
            region.RefreshAll();
            return region;
        }

        [Fact]
        public void ABitFieldWriteKeepsTheRestOfItsRegister()
        {
            ITransportDevice chip;
            DataRegion region = Region(out chip);
            DataElement clock = region.GetElement(256u);
            clock.Value = 0x41;
            clock.Write();
            Assert.False(clock.IsDirty);

            DataElement source = region.GetElement("CLK_SRC");
            source.UserValue = 2;
            source.Write();
            ulong value = 0;
            chip.ReadRegister(256, ref value);
            Assert.Equal(0x42UL, value);
            Assert.Equal("MCLK2", source.FormattedValue);
        }

        [Fact]
        public void ATextRegisterFileIsAppliedAndAReadOnlyLineIsRefused()
        {
            ITransportDevice chip;
            DataRegion region = Region(out chip);
            RegisterFile file = new RegisterFile(region);
            Assert.Equal(WM_RESULT.WMR_SUCCESS, file.ProcessFileString(
                "* comment\n0x100 0x0043 2wire_9_bit_data Write 0x34\nCLK_SRC 1\nR256 0x40 x RModW 0x34 0x40\n"));
            ulong value = 0;
            chip.ReadRegister(256, ref value);
            Assert.Equal(0x41UL, value);

            Assert.Equal(WM_RESULT.WMR_READ_ONLY, file.ProcessFileString("R0 0x1 2wire Write\n"));
            chip.ReadRegister(0, ref value);
            Assert.Equal(0x1234UL, value);
        }

        [Fact]
        public void RegisterAndCommandFilesLoadOntoTheSystemsDeviceAndItsWritesAreSavedInTheHistory()
        {
            WMDeviceLibrary.DeviceFolder = DeviceFolder();
            WMSystem system = new WMSystem(WM_TRANSPORT_TYPE.WM_PORT_STANDALONE, CONTROL_INTERFACE.CTRL_UNKNOWN, null);
            system.Connect();
            ITransportDevice chip = system.CurrentDevice.TransportDevice;
            HistoryEntity history = AppEntity.Default.History;
            history.Clear();
            IWMSystem loader = system;
            string registers = Path.GetTempFileName(), commands = Path.GetTempFileName(), saved = Path.GetTempFileName();
            File.WriteAllText(registers, "0x100 0x0043 SMbus_16_bit_data Write 0x34\n");
            File.WriteAllText(commands, "// command file\nCLK_SRC 1\nwait 1\nquit\nR256 0x0\n");

            Assert.Equal(WM_RESULT.WMR_SUCCESS, loader.LoadFile(registers));
            ulong value = 0;
            chip.ReadRegister(256, ref value);
            Assert.Equal(0x43UL, value);
            Assert.Equal(WM_RESULT.WMR_SUCCESS, loader.LoadFile(commands));
            chip.ReadRegister(256, ref value);
            Assert.Equal(0x41UL, value);

            // a bad line is reported and the good ones are still applied
            File.WriteAllText(commands, "R256 0x3 SMbus_16_bit_data Frob\nCLK_ENA 0\n");
            Assert.Equal(WM_RESULT.WMR_INVALID_COMMAND, loader.LoadFile(commands));
            chip.ReadRegister(256, ref value);
            Assert.Equal(0x1UL, value);
            Assert.Equal(WM_RESULT.WMR_FILE_NOT_FOUND, loader.LoadFile(registers + ".none"));

            for (int wait = 0; wait < 100 && !history.Entries.Any(c => c.Value == 0x1); wait++)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            history.SaveHistoryFile(saved);
            string text = File.ReadAllText(saved);
            Assert.Matches(@"0x0100 0x0043 \S+ Write 0x34  R256 Clock", text);
            Assert.Matches(@"0x0100 0x0041 \S+ Write 0x34  R256 Clock", text);
            Assert.Matches(@"0x0100 0x0001 \S+ Write 0x34  R256 Clock", text);
            history.Clear();
            Assert.Empty(history.Entries);
        }
    }
}
