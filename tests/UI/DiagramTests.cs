using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Miratia.WISCE.Common.Transports;
using Miratia.WISCE.Core;
using Miratia.WISCE.Entities;
using Miratia.WISCE.Tests.Core;
using Miratia.WISCE.UI;
using Miratia.WISCE.UI.Views;
using Miratia.WISCE.UI.Views.Diagram;
using Miratia.WISCE.UI.WISCE.Commands;
using Xunit;

namespace Miratia.WISCE.Tests.UI
{
    public class DiagramTests
    {
        // the sample device's definition, panel and all, as the program ships it
        static readonly string SampleDevice = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
            "../../../../stubs/Device/Devices/MX100.xml"));

        static Canvas ShowDiagram(WISCEView view)
        {
            UICommandBase command = UICommands.Default.Get<ShowDiagramViewCommand>();
            command.Owner = view;
            command.Invoke();
            return Assert.IsType<Diagram>(view.OwnedForms.Last().Controls[0]).Canvas;
        }

        [Fact]
        public void TheDiagramOfTheCurrentDeviceShowsItsBlocksConnectedPortToPort()
        {
            using (WISCEView view = new WISCEView())
            {
                PanelCommandTests.Select(SampleDevice);
                Canvas canvas = ShowDiagram(view);
                Assert.Equal(new[] { "Clock", "Volume" }, canvas.Elements.OfType<BaseBlockView>().Where(b => b.Entity is BlockEntity && !(b is DiagramView)).Select(b => b.Text));
                ConnectionView connection = Assert.Single(canvas.Elements.OfType<ConnectionView>());
                Assert.Equal("Clock.Out", connection.Source.Entity.ParentBlock.Name + "." + connection.Source.Entity.Name);
                Assert.Equal("Volume.In", connection.Sink.Entity.ParentBlock.Name + "." + connection.Sink.Entity.Name);
                Assert.NotNull(connection.StartSegment);

                // Down in a diagram that fits its window leaves the diagram where it is
                Diagram diagram = Assert.IsType<Diagram>(view.OwnedForms.Last().Controls[0]);
                typeof(Diagram).GetMethod("DiagramControl_OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(diagram, new object[] { diagram, new KeyEventArgs(Keys.Down) });
                Assert.Equal(0, canvas.Location.Y);

                // a device without a panel has an empty diagram
                PanelCommandTests.Select(PanelCommandTests.CoreDevice);
                Assert.True(Assert.IsType<DiagramView>(Assert.Single(ShowDiagram(view).Elements)).IsEmpty);
            }
        }

        [Fact]
        public void TheSystemsViewNamesASystemAndShowsItsDeviceWithItsMapAndPanel()
        {
            ITransportDevice chip;
            SystemEntity system = new AppEntity(WISCECore.Data).CreateStandaloneSystem("Bench");
            system.SelectedDevice = DeviceEntity.Create(system, SystemTests.Region(out chip, SampleDevice));
            SystemNodeView node = new SystemNodeView(system);
            Assert.Equal("Bench", node.Text);
            Assert.Equal("Bench" + Environment.NewLine + "MX100", node.ToolTipText);
            Assert.Equal(new[] { "MX100", "Playback" }, node.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            system.Name = "Bench 2";
            Assert.Equal("Bench 2", node.Text);
        }

        [Fact]
        public void AWidgetOfThePanelWritesItsFieldToTheChip()
        {
            using (WISCEView view = new WISCEView())
            {
                ITransportDevice chip = PanelCommandTests.Select(SampleDevice);
                WidgetView widget = ShowDiagram(view).Elements.OfType<DiagramView>().Single().Children[0].Children.OfType<WidgetView>().Single();
                Assert.Equal(0xC0UL, widget.Widget.Value);
                widget.Widget.Value = 0x40;
                ulong value = 0;
                chip.ReadRegister(2, ref value);
                Assert.Equal(0x40UL, value);
                Assert.Equal("VOL = 64", widget.Text);
            }
        }
    }
}
