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
using Miratia.WISCE.UI.Views.Panels;
using Miratia.WISCE.UI.WISCE.Commands;
using Xunit;

namespace Miratia.WISCE.Tests.UI
{
    public class PanelCommandTests
    {
        // a chip with one DSP core: its debug clock (on) and two region locks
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
                // the core has no watchdog to show
                Assert.False(Command<ShowWatchdogCommand>(view).CanExecute);
            }
        }
    }
}
