using System;
using System.IO;
using System.Linq;
using Miratia.WISCE.Common;
using Miratia.WISCE.Core.Devices;
using Miratia.WISCE.Tests.Core;
using Miratia.WISCE.Core;
using Miratia.WISCE.Entities;
using Miratia.WISCE.Entities.Persistence;
using Xunit;

namespace Miratia.WISCE.Tests.Entities
{
    public class EntityTests
    {
        [Fact]
        public void AppEntityOverTheCoreListsASystemItAdds()
        {
            AppEntity app = new AppEntity(WISCECore.Data);
            SystemEntity system = app.CreateStandaloneSystem("Bench");
            Assert.Equal("Bench", system.Name);
            Assert.Contains(system, app.Systems);
            Assert.Contains(system.WMSystem, ((SystemManager)WISCECore.Data.Systems).Systems);
            app.CurrentEntity = system;
            Assert.Same(system, app.CurrentSystem);
        }

        [Fact]
        public void AUseCaseSavedAndLoadedBackKeepsItsValues()
        {
            string file = Path.GetTempFileName();
            WidgetEntity widget = new WidgetEntity { Value = 42, Id = Guid.NewGuid() };
            new UseCase().Save(file, widget);
            WidgetEntity loaded = new WidgetEntity();
            new UseCase().Load(file, loaded);
            Assert.Equal(42UL, loaded.Value);
            Assert.Equal(widget.Id, loaded.Id);
        }
    
        [Fact]
        public void APreferenceChangedIsReadBackByTheNextStart()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            try
            {
                UserPreferencesEntity preferences = new UserPreferencesEntity(new UserPreferences(true));
                preferences.HistoryLines = 250;
                preferences.RegisterFormat = DisplayFormat.DisplayBinary;
                preferences.FUSBSPIBaud = 5000;
                UserPreferencesEntity next = new UserPreferencesEntity(new UserPreferences(true));
                Assert.Equal(250, next.HistoryLines);
                Assert.Equal(DisplayFormat.DisplayBinary, next.RegisterFormat);
                Assert.Equal(5000u, next.FUSBSPIBaud);
                // preferences kept in memory only are not saved
                new UserPreferencesEntity(new UserPreferences(false)).HistoryLines = 7;
                Assert.Equal(250, new UserPreferencesEntity(new UserPreferences(true)).HistoryLines);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
            }
        }

        [Fact]
        public void ASavedSystemLoadsBackWithItsDevice()
        {
            WMDeviceLibrary.DeviceFolder = SystemTests.DeviceFolder();
            SystemManager systems = (SystemManager)WISCECore.Data.Systems;
            WMSystem system = systems.CreateStandaloneSystem("Bench", null);
            system.Connect();
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".wise");
            Assert.Equal(WM_RESULT.WMR_SUCCESS, systems.SaveSystem(system, file));
            Assert.Equal(WM_RESULT.WMR_SUCCESS, systems.LoadSystem(file));
            WMSystem back = systems.Systems.Last(s => s.SystemFile == file);
            Assert.Equal("Bench", back.Name);
            Assert.Equal("MX100", Assert.Single(back.Devices).Name);

            File.WriteAllText(file, "not a system");
            Assert.Equal(WM_RESULT.WMR_FAILURE, systems.LoadSystem(file));
        }
    }
}
