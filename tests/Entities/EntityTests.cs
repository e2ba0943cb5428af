using System;
using System.IO;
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
    }
}
