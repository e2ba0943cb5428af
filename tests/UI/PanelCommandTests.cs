using System;
using System.Linq;
using System.Windows.Forms;
using Miratia.WISCE.Common;
using Miratia.WISCE.Common.Transports;
using Miratia.WISCE.Core;
using Miratia.WISCE.Entities;
using Miratia.WISCE.Tests.Core;
using Miratia.WISCE.UI;
using Miratia.WISCE.UI.Views;
using Miratia.WISCE.UI.Views.Commands;
using Miratia.WISCE.UI.Views.Panels;
using Miratia.WISCE.UI.WISCE.Commands;
using Xunit;

namespace Miratia.WISCE.Tests.UI
{
    public class PanelCommandTests
    {
        // a chip with one DSP core: its debug clock (on), two region locks and its watchdog
        internal const string CoreDevice = @"<?xml version=""1.0"" encoding=""utf-8""?>
<WMDevice version=""3.1"">
  <DeviceInfo><Name>DSPPANEL</Name><DeviceID>4662</DeviceID><ReportedID>4662</ReportedID>
    <ControlInterfaces type=""TwoWire"" protocol=""SMbus_32_bit_data"" addressCount=""1""><DeviceAddress>0x34</DeviceAddress></ControlInterfaces>
  </DeviceInfo>
  <DSPCores><DSPCore Name=""DSP1"" Prefix=""DSP1"" CoreType=""ADSP2"" /></DSPCores>
  <Registers name=""Main"" maxIndex=""65535"">
    <Register Address=""256"" Name=""DSP1 Control""><Access Read=""true"" Write=""true"" /><Default format=""hex"">0x4</Default>
      <BitField Name=""DSP1_ENA"" Top=""0"" Width=""1"" Base=""0"" /><BitField Name=""DSP1_DBG_CLK_ENA"" Top=""2"" Width=""1"" Base=""0"" /></Register>
    <Register Address=""768"" Name=""DSP1 Region lock""><Access Read=""true"" Write=""true"" /><Default format=""hex"">0x0</Default>
      <BitField Name=""DSP1_LOCK_REGION_0"" Top=""0"" Width=""1"" Base=""0"" /><BitField Name=""DSP1_LOCK_REGION_1"" Top=""1"" Width=""1"" Base=""0"" /></Register>
    <Register Address=""769"" Name=""DSP1 Watchdog""><Access Read=""true"" Write=""true"" /><Default format=""hex"">0x6400</Default>
      <BitField Name=""DSP1_WDT_ENA"" Top=""0"" Width=""1"" Base=""0"" /><BitField Name=""DSP1_WDT_RESET"" Top=""1"" Width=""1"" Base=""0"" />
      <BitField Name=""DSP1_WDT_STS"" Top=""2"" Width=""1"" Base=""0"" /><BitField Name=""DSP1_WDT_TIMEOUT"" Top=""15"" Width=""8"" Base=""0"" /></Register>
  </Registers>
</WMDevice>";

        // the stand-in chip of the device file, made the program's current device
        internal static ITransportDevice Select(string xml)
        {
            ITransportDevice chip;
            AppEntity.Default.CurrentEntity = DeviceEntity.Create(null, SystemTests.Region(out chip, xml));
            return chip;
        }

        static UICommandBase Command<T>(WISCEView view) where T : UICommandBase
        {
            UICommandBase command = UICommands.Default.Get<T>();
            command.Owner = view;
            command.Refresh();
            return command;
        }

        // runs the command and gives the panel of the form it docked in the window
        static T Open<T>(UICommandBase command, WISCEView view) where T : Control
        {
            Assert.True(command.CanExecute);
            command.Invoke();
            return Assert.IsType<T>(view.OwnedForms.Last().Controls[0]);
        }

        [Fact]
        public void ThePanelCommandsOpenTheirPanelsOverTheCurrentDevice()
        {
            using (WISCEView view = new WISCEView())
            {
                // a device with a DRC and no DSP core: the DRC panel opens over its limiter
                Select(DrcTests.DeviceXml);
                Assert.False(Command<ShowLockingCommand>(view).CanExecute);
                DRC drc = Open<DRC>(Command<ShowDRCCommand>(view), view);
                Assert.Equal(6, drc.SelectedBandingEntity.PositivePeakLevel);

                // a device with a DSP core: the debug clock and locking panels open over the core
                ITransportDevice chip = Select(CoreDevice);
                Assert.False(Command<ShowDRCCommand>(view).CanExecute);
                CheckBox clock = (CheckBox)Open<DebugClockControl>(Command<ShowDebugClockCommand>(view), view).Controls[0];
                Assert.True(clock.Enabled && clock.Checked);
                clock.Checked = false;
                ulong value = 1;
                chip.ReadRegister(256, ref value);
                Assert.Equal(0UL, value);
                Control locking = Open<LockingControl>(Command<ShowLockingCommand>(view), view);
                Assert.Equal("State: Unlocked", locking.Controls.Find("stateLabel", true)[0].Text);
                // the watchdog panel shows the core's time-out; Restart enables the watchdog on the chip and polls it
                Control watchdog = Open<WatchdogControl>(Command<ShowWatchdogCommand>(view), view);
                Assert.Equal("100", watchdog.Controls.Find("textBox1", true)[0].Text);
                ((Button)watchdog.Controls.Find("restartButton", true)[0]).PerformClick();
                chip.ReadRegister(769, ref value);
                Assert.Equal(0x6403UL, value);
                DSPCore core = (DSPCore)AppEntity.Default.CurrentDevice.DataRegion.DSPCores[0];
                Assert.True(core.Watchdog.IsPolling());
                // a time-out the chip flags ends the polling
                chip.WriteRegister(769, value | 4);
                for (int i = 0; i < 50 && core.Watchdog.IsPolling(); i++)
                    System.Threading.Thread.Sleep(100);
                Assert.False(core.Watchdog.IsPolling());
            }
        }

        // invokes the command as the menu does and waits for its run to end
        static void Run(UICommandBase command)
        {
            bool done = false;
            UICommandCompletedEventHandler completed = (s, e) => done = true;
            command.RunCompleted += completed;
            Assert.True(command.CanExecute);
            command.Invoke();
            for (int i = 0; i < 1000 && !done; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            command.RunCompleted -= completed;
            Assert.True(done);
        }

        // answers the next file dialog with the file
        static void Choose(string file)
        {
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (dialog == null)
                    return;
                timer.Dispose();
                Func<Control, System.Collections.Generic.IEnumerable<Control>> all = null;
                all = c => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(all(x)));
                // the file name box is the one combo box that starts empty
                all(dialog).First(c => c.GetType() == typeof(ComboBox) && c.Text.Length == 0).Text = file;
                all(dialog).OfType<Button>().First(b => b.Text == "Open").PerformClick();
            };
            timer.Start();
        }

        [Fact]
        public void UploadFirmwareAndSoftResetReachTheCurrentDevicesCoreFromTheMenu()
        {
            string folder = FirmwareTests.Inputs(), bin = System.IO.Path.Combine(folder, "fw.bin");
            using (Firmware firmware = new Firmware())
                firmware.CreateFirmware(System.IO.Path.Combine(folder, "fw.vhd"), bin, "test");
            using (WISCEView view = new WISCEView())
            {
                // the image goes to the core's X memory and the core runs again
                ITransportDevice chip = Select(FirmwareTests.DspDevice);
                Choose(bin);
                Run(Command<UploadFirmwareCommand>(view));
                byte[] xm = new byte[4];
                uint read = 0;
                chip.BlockRead(0x1000, xm, 4, ref read);
                Assert.Equal("00-11-22-33", BitConverter.ToString(xm));
                ulong control = 0;
                chip.ReadRegister(256, ref control);
                Assert.Equal(1UL, control & 1);

                // the main window owns the soft reset, which reaches the core's DSP1_CORE_SOFT_RST
                Run(Command<DSPSoftResetCommand>(view));
                chip.ReadRegister(256, ref control);
                Assert.Equal(8UL, control & 8);

                // a core without the image's memories refuses it: the run ends in a logged error
                Select(CoreDevice);
                int errors = Miratia.WISCE.Logging.GetErrorCount();
                Choose(bin);
                Run(Command<UploadFirmwareCommand>(view));
                Assert.Equal(errors + 1, Miratia.WISCE.Logging.GetErrorCount());
            }
        }
    }
}
