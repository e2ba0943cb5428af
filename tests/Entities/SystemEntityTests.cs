using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Miratia.WISCE.Core;
using Miratia.WISCE.Core.Devices;
using Miratia.WISCE.Entities;
using Miratia.WISCE.Tests.Core;
using Miratia.WISCE.UI;
using Miratia.WISCE.UI.Views.PopUps;
using Miratia.WISCE.UI.WISCE;
using Miratia.WISCE.UI.WISCE.Commands;
using Miratia.WISCE.UI.WISCE.PopUps;
using Xunit;
using static Miratia.WISCE.Tests.Program.MainWindowTests;

namespace Miratia.WISCE.Tests.Entities
{
    public class SystemEntityTests
    {
        // the stand-in's folder with two chips: the MX100 at 0x34 and a second one at 0x1A
        static string TwoDevices()
        {
            string folder = SystemTests.DeviceFolder();
            File.WriteAllText(Path.Combine(folder, "second.xml"), Miratia.WISCE.Tests.DTOs.DeviceFileTests.DeviceXml
                .Replace("MX100", "MX200").Replace("4660", "4661").Replace("0x34", "0x1A"));
            return folder;
        }

        [Fact]
        public void NewSystemFromTheFileMenuIsMadeFromThePickedTemplateAndShowsItsSettings()
        {
            WMDeviceLibrary.DeviceFolder = SystemTests.DeviceFolder();
            AppEntity app = AppEntity.Default;
            WISCEAppView view = new WISCEAppView(app);
            decimal shown = 0;
            System.Windows.Forms.Timer dialogs = new System.Windows.Forms.Timer { Interval = 100 };
            dialogs.Tick += (s, e) =>
            {
                NewSystemForm start = Application.OpenForms.OfType<NewSystemForm>().FirstOrDefault();
                SystemForm settings = Application.OpenForms.OfType<SystemForm>().FirstOrDefault();
                if (start != null)
                {
                    Field<RadioButton>(start, "rbSmartTemplate").Checked = true;
                    Field<Button>(start, "btnCreate").PerformClick();
                    start.Close();
                }
                else if (settings != null)
                {
                    shown = Field<NumericUpDown>(settings, "lowLevelTimeoutControl").Value;
                    settings.Close();
                }
            };
            view.Shown += (s, e) =>
            {
                dialogs.Start();
                ToolStripMenuItem file = view.MainMenuStrip.Items.Cast<ToolStripMenuItem>().First(i => i.Text == "&File");
                file.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "&New system").PerformClick();
                dialogs.Stop();
                view.Close();
            };
            Application.Run(view);
            Assert.Contains(app.Systems, system => system.Name == "Smart");
            Assert.Equal(1000m, shown);
        }

        [Fact]
        public void TheSystemFormShowsTheSystemsSettingsAndSaveWritesThemBack()
        {
            WMDeviceLibrary.DeviceFolder = SystemTests.DeviceFolder();
            SystemEntity system = AppEntity.Default.CreateStandaloneSystem("Bench");
            system.LowLevelPortTimeout = 250;
            // off-line, so the change is not put to the user first
            system.WMSystem.Close();
            using (SystemForm form = new SystemForm(system))
            {
                form.Show();
                NumericUpDown timeout = Field<NumericUpDown>(form, "lowLevelTimeoutControl");
                ComboBox baud = Field<ComboBox>(form, "baudList");
                Button save = Field<Button>(form, "submitButton");
                Assert.Equal(250m, timeout.Value);
                Assert.Equal(115200.0, baud.SelectedItem);
                Assert.Equal(100m, timeout.Minimum);

                // longer than any the system offers: no save
                timeout.Value = 9000;
                Assert.False(save.Enabled);
                timeout.Value = 2000;
                baud.SelectedItem = 38400.0;
                save.PerformClick();
            }
            Assert.Equal(2000, system.LowLevelPortTimeout);
            Assert.Equal(38400, system.Baud);
        }

        [Fact]
        public void CloseSystemRemovesThePickedSystemFromTheProgramAndTheCore()
        {
            WMDeviceLibrary.DeviceFolder = SystemTests.DeviceFolder();
            // without the start's detection in the background, which would reach these systems too
            AppEntity app = AppEntity.DefaultNoDetection;
            SystemEntity kept = app.CreateStandaloneSystem("Kept"), closed = app.CreateStandaloneSystem("Closed");
            app.CurrentEntity = closed;
            UICommands.Default.Get<CloseSystemCommand>().Invoke();
            Assert.DoesNotContain(closed, app.Systems);
            Assert.DoesNotContain(closed.WMSystem, ((SystemManager)WISCECore.Data.Systems).Systems);
            Assert.Contains(kept, app.Systems);
            Assert.Null(app.CurrentSystem);
        }

        [Fact]
        public void DetectDevicesRunsOnEachSystemPickedAndTellsOfItsDevices()
        {
            WMDeviceLibrary.DeviceFolder = TwoDevices();
            AppEntity app = AppEntity.DefaultNoDetection;
            SystemEntity first = app.CreateStandaloneSystem("First"), second = app.CreateStandaloneSystem("Second");
            DetectDevicesCommand detect = UICommands.Default.Get<DetectDevicesCommand>();
            bool told = false, done = false;
            app.DevicesChanged += (s, e) => told = true;
            detect.RunCompleted += (s, e) => done = true;
            foreach (SystemEntity system in new[] { first, second })
            {
                app.CurrentEntity = system;
                done = false;
                detect.Invoke();
                for (int i = 0; i < 100 && !(done && system.SelectedDevice != null); i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
            }
            Assert.Equal(2, first.WMSystem.Devices.Count);
            Assert.Equal(2, second.WMSystem.Devices.Count);
            Assert.Same(second.WMSystem.Devices[0], second.SelectedDevice.DataRegion);
            Assert.True(told);
        }

        [Fact]
        public void ASystemOpenedFromItsFileShowsItsDevicesInTheSystemsView()
        {
            WMDeviceLibrary.DeviceFolder = TwoDevices();
            AppEntity app = AppEntity.DefaultNoDetection;
            SystemEntity saved = app.CreateStandaloneSystem("Saved");
            saved.WMSystem.DetectDevices();
            string file = Path.GetTempFileName();
            Assert.Equal(Miratia.WM_RESULT.WMR_SUCCESS, app.SaveSystem(saved, file));

            WISCEAppView view = new WISCEAppView(app);
            SystemEntity opened = null;
            view.Shown += (s, e) =>
            {
                opened = app.LoadSystem(file);
                view.BeginInvoke((MethodInvoker)view.Close);
            };
            Application.Run(view);
            TreeNode node = Field<TreeView>(view, "systemsView").Nodes.Cast<TreeNode>().Single(n => n.Tag == opened);
            Assert.Equal(2, node.Nodes.Count);
            Assert.Same(opened.SelectedDevice, node.Nodes[0].Tag);
        }
    }
}
