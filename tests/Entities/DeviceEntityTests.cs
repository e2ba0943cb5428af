using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Miratia.WISCE.Common;
using Miratia.WISCE.Common.Transports;
using Miratia.WISCE.Core;
using Miratia.WISCE.Core.Devices;
using Miratia.WISCE.Entities;
using Miratia.WISCE.Tests.Core;
using Miratia.WISCE.Tests.UI;
using Miratia.WISCE.UI.Views.PopUps;
using Miratia.WISCE.UI.WISCE.Commands;
using Xunit;

namespace Miratia.WISCE.Tests.Entities
{
    public class DeviceEntityTests
    {
        [Fact]
        public void ResettingTheCurrentDeviceResetsItsChipAndReadsTheDefaultsBack()
        {
            ITransportDevice chip;
            AppEntity.Default.CurrentEntity = DeviceEntity.Create(null, SystemTests.Region(out chip));
            DeviceEntity device = AppEntity.Default.CurrentDevice;
            DataRegion region = (DataRegion)device.DataRegion;
            region.WriteValueToElement("R256 Clock", 0x41);
            bool redrawn = false;
            device.PropertyChanged += (s, e) => redrawn = e.PropertyName == "DataRegion";

            device.Reset();
            ulong onChip = 1;
            chip.ReadRegister(256, ref onChip);
            Assert.Equal(0UL, onChip);
            Assert.Equal(0UL, region.GetElement("R256 Clock").UserValue);
            Assert.True(redrawn);
        }

        [Fact]
        public void CompareDevicesOffersTheOtherDeviceOfTheSystemAndComparesAgain()
        {
            string folder = SystemTests.DeviceFolder();
            File.WriteAllText(Path.Combine(folder, "second.xml"), DrcTests.DeviceXml);
            WMDeviceLibrary.DeviceFolder = folder;
            // a system of its own, out of the core's list, so no detection of another test reaches it
            SystemEntity system = new LocalSystemEntity(new WMSystem(WM_TRANSPORT_TYPE.WM_PORT_STANDALONE, CONTROL_INTERFACE.CTRL_UNKNOWN, null));
            system.WMSystem.Connect();
            system.SelectedDevice = DeviceEntity.Create(system, system.WMSystem.Devices[0]);
            Assert.Equal("MX100 (SMBUS - 0x34)", system.SelectedDevice.FullTitle);

            // the command shows its choice of devices and then its results: OK to both
            CompareDeviceCommand command = new CompareDeviceCommand { CurrentSystem = system };
            string offered = null;
            int runs = 0;
            command.RunCompleted += (s, e) => runs++;
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        CompareDevicesSelectionForm selection = form as CompareDevicesSelectionForm;
                        if (selection != null)
                            offered = string.Join(",", selection.Controls.OfType<ComboBox>().Single().Items.Cast<string>());
                        if (form.Text == "Compare Devices")
                            form.DialogResult = DialogResult.OK;
                    }
                };
                timer.Start();
                for (int run = 1; run <= 2; run++)
                {
                    command.Invoke();
                    for (Stopwatch watch = Stopwatch.StartNew(); runs < run && watch.ElapsedMilliseconds < 10000; )
                        Application.DoEvents();
                    Assert.Equal(run, runs);
                }
            }
            Assert.Equal("36 MX200", offered);
            Assert.Null(command.Results.Single(r => r.Name == "R0 Software Reset").Difference.SecondValue);
            Assert.Null(command.Results.Single(r => r.Name == "R16 DRC Control").Difference.FirstValue);
        }
    }
}
