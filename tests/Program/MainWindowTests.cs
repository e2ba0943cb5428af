using System.Linq;
using System.Windows.Forms;
using Miratia.WISCE.Core.Devices;
using Miratia.WISCE.Entities;
using Miratia.WISCE.Tests.Core;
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
    }
}
