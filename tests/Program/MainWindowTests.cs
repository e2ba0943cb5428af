using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Miratia.WISCE.Core.Devices;
using Miratia.WISCE.Entities;
using Miratia.WISCE.Tests.Core;
using Miratia.WISCE.UI.Views.Registers;
using Miratia.WISCE.UI.WISCE;
using Xunit;

namespace Miratia.WISCE.Tests.Program
{
    public class MainWindowTests
    {
        [Fact]
        public void TheMainWindowRunsACommandFromItsMenu()
        {
            // behind the licence check: the window is made as Program.Main makes it
            WMDeviceLibrary.DeviceFolder = SystemTests.DeviceFolder();
            WISCEAppView view = new WISCEAppView(AppEntity.Default);
            bool cleared = false;
            AppEntity.Default.History.HistoryCleared += (s, e) => cleared = true;
            view.Shown += (s, e) =>
            {
                ToolStripMenuItem history = view.MainMenuStrip.Items.Cast<ToolStripMenuItem>().First(i => i.Text == "&History");
                history.ShowDropDown();
                history.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "&Clear history").PerformClick();
                view.Close();
            };
            Application.Run(view);
            Assert.True(cleared);
        }

        [Fact]
        public void DetectionGivesTheProgramACurrentDeviceThatGotoSelectsARegisterOf()
        {
            WMDeviceLibrary.DeviceFolder = SystemTests.DeviceFolder();
            AppEntity app = AppEntity.Default;
            app.DetectSystems(true);
            // other tests leave systems in the one core: take a detected stand-in as the tree's click does
            System.Func<SystemEntity> detected = () => app.Systems.ToList().LastOrDefault(s => s.SelectedDevice != null && s.SelectedDevice.DataRegion.Registers.Cast<Miratia.WISCE.Common.ICore.IDataElement>().Any(r => r.Address == 0x100));
            for (int i = 0; i < 100 && detected() == null; i++)
                Thread.Sleep(100);
            app.CurrentEntity = detected();
            Assert.NotNull(app.CurrentDevice);

            using (RegisterMapGotoForm form = new RegisterMapGotoForm(app))
            {
                form.Show();
                Field<TextBox>(form, "tbAddress").Text = "0x100";
                Field<Button>(form, "btnGoto").PerformClick();
            }
            Assert.Equal("R256 Clock", app.CurrentDevice.ActiveMap.SelectedElement.Name);
        }

        internal static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(owner);
        }
    }
}
