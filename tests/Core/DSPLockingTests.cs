using System;
using System.IO;
using System.Windows.Forms;
using Miratia.WISCE.Common;
using Miratia.WISCE.Common.Transports;
using Miratia.WISCE.Core;
using Miratia.WISCE.Stubs.Device;
using Miratia.WISCE.UI.Views.Panels;
using Xunit;

namespace Miratia.WISCE.Tests.Core
{
    public class DSPLockingTests
    {
        const string LockDevice = @"<?xml version=""1.0"" encoding=""utf-8""?>
<WMDevice version=""3.1"">
  <DeviceInfo><Name>LOCKTEST</Name><DeviceID>4661</DeviceID><ReportedID>4661</ReportedID>
    <ControlInterfaces type=""TwoWire"" protocol=""SMbus_32_bit_data"" addressCount=""1""><DeviceAddress>0x34</DeviceAddress></ControlInterfaces>
  </DeviceInfo>
  <Registers name=""Main"" maxIndex=""65535"">
    <Register Address=""768"" Name=""DSP1 Region lock"">
      <Access Read=""true"" Write=""true"" /><Default format=""hex"">0x0</Default>
      <BitField Name=""DSP1_LOCK_REGION_0"" Top=""0"" Width=""1"" Base=""0"" />
      <BitField Name=""DSP1_LOCK_REGION_1"" Top=""1"" Width=""1"" Base=""0"" />
    </Register>
    <Register Address=""769"" Name=""DSP1 MPU"">
      <Access Read=""true"" Write=""true"" /><Default format=""hex"">0x0</Default>
      <BitField Name=""DSP1_PM_W_BANK_LOCK"" Top=""7"" Width=""8"" Base=""0"" />
      <BitField Name=""DSP1_PM_R_BANK_LOCK"" Top=""15"" Width=""8"" Base=""0"" />
    </Register>
    <Register Address=""770"" Name=""DSP1 Violations"">
      <Access Read=""true"" Write=""true"" /><Default format=""hex"">0x0</Default>
      <BitField Name=""DSP1_PM_W_ERR_STS"" Top=""0"" Width=""1"" Base=""0"" />
      <BitField Name=""DSP1_PM_W_VIOL_STS"" Top=""1"" Width=""1"" Base=""0"" />
      <BitField Name=""DSP1_PM_R_ERR_STS"" Top=""2"" Width=""1"" Base=""0"" />
      <BitField Name=""DSP1_PM_R_VIOL_STS"" Top=""3"" Width=""1"" Base=""0"" />
    </Register>
  </Registers>
</WMDevice>
";

        static SimulatedDevice Chip(out DataRegionDef definition, string xml = LockDevice)
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "lock.xml"), xml);
            definition = new DataRegionDef(Path.Combine(folder, "lock.xml"));
            SimulatedTransport transport = new SimulatedTransport(CommunicationParameters.CreateParameters(
                WM_TRANSPORT_TYPE.WM_PORT_STANDALONE, CONTROL_INTERFACE.CTRL_UNKNOWN, "", null), () => folder);
            return new SimulatedDevice(transport, definition.Device, CONTROL_INTERFACE.CTRL_UNKNOWN, 0x34);
        }

        [Fact]
        public void TheBarrierLocksAndUnlocksTheCoresRegionsOnTheDevice()
        {
            DataRegionDef definition;
            SimulatedDevice chip = Chip(out definition);
            ulong value = 0;
            using (DSPLocking locking = new DSPLocking(new DataRegion(null, chip, definition), "DSP1"))
            {
                // two region locks, and 16 MPU banks in a write and a read bank region
                Assert.Equal(2, locking.NumberOfLocks);
                Assert.Equal(new[] { "PM_W", "PM_R" }, locking.GetBankRegions());

                locking.SetBarrierValue(true);
                chip.ReadRegister(768, ref value);
                Assert.Equal(3UL, value);
                Assert.True(locking.GetRegionLockStatus(1));

                Assert.Equal(WM_RESULT.WMR_SUCCESS, locking.UnLockRegion(0));
                chip.ReadRegister(768, ref value);
                Assert.Equal(2UL, value);
                Assert.False(locking.GetRegionLockStatus(0));
                Assert.True(locking.GetRegionLockStatus(1));

                // a violation the chip flagged is cleared
                chip.WriteRegister(770, 0xF);
                locking.Clear();
                chip.ReadRegister(770, ref value);
                Assert.Equal(0UL, value);

                // an MPU bank is lockable, and locked by its own bit whatever the other banks hold
                Assert.True(locking.BankIsLockable("PM_W", 1));
                chip.WriteRegister(769, 0x6);
                Assert.True(locking.GetLockStatus("PM_W", 1, true));
            }

            // a core whose MPU access lock is read from software polls; polling started again
            // stops with each EndPolling, so no poll comes after it
            chip = Chip(out definition, LockDevice.Replace("DSP1_PM_R_VIOL_STS", "DSP1_PM_R_LOCK_STS"));
            using (DSPLocking locking = new DSPLocking(new DataRegion(null, chip, definition), "DSP1"))
            {
                locking.UseNativeLockReread = true;
                for (int i = 0; i < 3; i++)
                {
                    Assert.Equal(WM_RESULT.WMR_SUCCESS, locking.BeginPolling());
                    System.Threading.Thread.Sleep(50);
                    locking.EndPolling();
                }
                int polls = locking.GetPollCount();
                System.Threading.Thread.Sleep(400);
                Assert.Equal(polls, locking.GetPollCount());
            }
        }

        [Fact]
        public void TheLockingPanelsLockButtonLocksTheRegions()
        {
            DataRegionDef definition;
            SimulatedDevice chip = Chip(out definition);
            ulong value = 0;
            string state = null;
            bool unlock = false;
            using (DSPLocking locking = new DSPLocking(new DataRegion(null, chip, definition), "DSP1"))
            using (Form form = new Form())
            {
                LockingControl panel = new LockingControl(locking);
                form.Controls.Add(panel);
                form.Shown += (s, e) =>
                {
                    ComboBox system = (ComboBox)panel.Controls.Find("systemComboBox", true)[0];
                    system.SelectedItem = DSPLocking.THIS_SYSTEM;
                    ((Button)panel.Controls.Find("lockButton", true)[0]).PerformClick();
                    // the panel reads the state back: locked, so only Unlock is offered
                    state = panel.Controls.Find("stateLabel", true)[0].Text;
                    unlock = panel.Controls.Find("unlockButton", true)[0].Enabled;
                    form.Close();
                };
                Application.Run(form);
            }
            chip.ReadRegister(768, ref value);
            Assert.Equal(3UL, value);
            Assert.Equal("State: Locked", state);
            Assert.True(unlock);
        }
    }
}
