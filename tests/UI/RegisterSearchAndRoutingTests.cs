using System.Linq;
using Miratia.WISCE.Common.Transports;
using Miratia.WISCE.Core;
using Miratia.WISCE.Entities;
using Miratia.WISCE.Tests.Core;
using Miratia.WISCE.UI.Views.Diagram;
using Miratia.WISCE.UI.Views.Diagram.Routing;
using Xunit;

namespace Miratia.WISCE.Tests.UI
{
    public class RegisterSearchAndRoutingTests
    {
        [Fact]
        public void FindingABitFieldByNameGoesForwardAndBackwardWithoutWrapping()
        {
            ITransportDevice chip;
            DeviceEntity device = DeviceEntity.Create(null, SystemTests.Region(out chip));
            RegisterMapEntity map = device.ActiveMap;
            device.SearchText = "clk";
            device.SearchOrientation = SearchDirection.FromStart;
            Assert.True(device.Search());
            Assert.Equal("CLK_ENA", map.SelectedElement.Name);
            device.SearchOrientation = SearchDirection.FromSelectedCellDown;
            Assert.True(device.Search());
            Assert.Equal("CLK_SRC", map.SelectedElement.Name);
            Assert.False(device.Search());
            device.SearchOrientation = SearchDirection.FromSelectedCellUp;
            Assert.True(device.Search());
            Assert.Equal("CLK_ENA", map.SelectedElement.Name);

            Assert.True(device.Goto("0x100"));
            Assert.Equal("R256 Clock", map.SelectedElement.Name);
            Assert.False(device.Goto("0x5"));
        }

        [Fact]
        public void TheRouterFindsAPathBetweenTwoPortsAroundTheirBlock()
        {
            Canvas canvas = new Canvas();
            BaseBlockView block = new BaseBlockView { Left = 100, Top = 100, m_width = 80, m_height = 60, Canvas = canvas };
            PortView output = new PortView { Left = 180, Top = 120, m_width = 10, m_height = 10 };
            PortView input = new PortView { Left = 90, Top = 140, m_width = 10, m_height = 10 };
            block.Children.Add(output);
            block.Children.Add(input);
            ConnectionView connection = new ConnectionView();
            typeof(ConnectionView).GetProperty("Source").SetValue(connection, output);
            typeof(ConnectionView).GetProperty("Sink").SetValue(connection, input);
            // a neighbouring block, to the right, takes a second route from the output
            BaseBlockView neighbour = new BaseBlockView { Left = 300, Top = 100, m_width = 80, m_height = 60, Canvas = canvas, Parent = new DiagramView() };
            PortView neighbourInput = new PortView { Left = 290, Top = 120, m_width = 10, m_height = 10 };
            neighbour.Children.Add(neighbourInput);
            ConnectionView toNeighbour = new ConnectionView();
            typeof(ConnectionView).GetProperty("Source").SetValue(toNeighbour, output);
            typeof(ConnectionView).GetProperty("Sink").SetValue(toNeighbour, neighbourInput);
            canvas.Elements.Add(block);
            canvas.Elements.Add(neighbour);
            canvas.Elements.Add(connection);
            canvas.Elements.Add(toNeighbour);
            new Router(block);

            Segment first = connection.StartSegment, last = first;
            Assert.Equal(output.RouterNode.Point, first.Start);
            bool passesAbove = false;
            for (Segment segment = first; segment != null; last = segment, segment = segment.Next)
            {
                Assert.True(segment.Start.X == segment.End.X || segment.Start.Y == segment.End.Y);
                if (segment.Next != null)
                    Assert.Equal(segment.End, segment.Next.Start);
                passesAbove |= segment.Start.Y < 100 && segment.End.Y < 100;
            }
            Assert.Equal(input.RouterNode.Point, last.End);
            Assert.True(passesAbove);
            // that route ends in the lane left of the neighbour, past the lanes of the block's own port
            Assert.InRange(neighbourInput.RouterNode.X, 200, 289);
        }
    }
}
