/*
 * Shows a panel as a block-style diagram element derived from BaseBlockView: a frame round the
 * panel's blocks, each block with its input ports on its left edge and its output ports on its
 * right, the connections between the ports routed round the blocks, and the panel's widgets.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Miratia.WISCE.Common;
using Miratia.WISCE.DTOs;
using Miratia.WISCE.Entities;
using Miratia.WISCE.UI.Views.Diagram.Routing;
using Miratia.WISCE.UI.Views.Diagram.Styling;

namespace Miratia.WISCE.UI.Views.Diagram
{
	public class PanelView : BaseBlockView
    {
        const int MARGIN = 20;
        const int BLOCK_WIDTH = 100;
        const int BLOCK_HEIGHT = 60;
        const int BLOCK_SPACING = 80;
        const int PORT_SIZE = 10;

        public PanelView()
        {
            EntityChanged += OnEntityChanged;
        }

        /// <summary>
        /// Places the views of the panel's blocks in a row (with their ports), its connections and
        /// its widgets on the canvas, then routes the connections round the blocks.
        /// </summary>
        private void UpdateLayout()
        {
            Canvas canvas = Canvas;
            // the blocks stand on the diagram's surface, whose origin is the canvas's
            canvas.Elements.RemoveAll(element => element.Parent == Parent || element is ConnectionView);
            Children.Clear();
            if (Entity == null)
                return;

            Text = Entity.ToString();
            Left = MARGIN;
            Top = MARGIN;
            Dictionary<PortEntity, PortView> ports = new Dictionary<PortEntity, PortView>();
            List<BaseBlockView> blocks = new List<BaseBlockView>();
            int left = Left + MARGIN + PORT_SIZE;
            foreach (BlockEntity block in Entity.Blocks)
            {
                BaseBlockView view = new BaseBlockView { Entity = block, Text = block.ToString(), Parent = Parent,
                    Left = left, Top = Top + 2 * MARGIN, m_width = BLOCK_WIDTH, m_height = BLOCK_HEIGHT };
                left += BLOCK_WIDTH + BLOCK_SPACING;
                foreach (bool output in new[] { false, true })
                {
                    List<PortEntity> side = block.Ports.Where(port => port.IsOutput == output).ToList();
                    for (int i = 0; i < side.Count; i++)
                    {
                        PortView port = new PortView { Entity = side[i], Text = side[i].Name, Flow = output ? FlowType.Output : FlowType.Input,
                            Left = output ? view.Right : view.Left - PORT_SIZE, Top = view.Top + BLOCK_HEIGHT * (i + 1) / (side.Count + 1) - PORT_SIZE / 2,
                            m_width = PORT_SIZE, m_height = PORT_SIZE };
                        port.ConnectionPoint = new Point(port.Left + PORT_SIZE / 2, port.Top + PORT_SIZE / 2);
                        view.Children.Add(port);
                        ports[side[i]] = port;
                    }
                }
                blocks.Add(view);
                canvas.Elements.Add(view);
            }
            foreach (ConnectionEntity connection in Entity.Connections)
                canvas.Elements.Add(new ConnectionView(connection, ports[connection.Source], ports[connection.Sink]));
            foreach (WidgetEntity widget in Entity.Widgets)
                Children.Add(new WidgetView { Canvas = canvas, Entity = widget });

            Rectangle area = blocks.Select(block => block.Area).Concat(Children.Select(widget => widget.Area))
                .Aggregate(new Rectangle(Left, Top, 0, 0), Rectangle.Union);
            m_width = area.Right + MARGIN - Left;
            m_height = area.Bottom + MARGIN - Top;
            foreach (BaseBlockView block in blocks)
                new Router(block);
            canvas.Invalidate();
        }

        private void OnEntityChanged(object sender, EventArgs e)
        {
            UpdateLayout();
        }

        /// <summary>
        /// Draws the panel's frame with its title at the top.
        /// </summary>
        protected override void Draw(Graphics graphics, VisualState state, DrawingFlags flags)
        {
            graphics.FillRectangle(Style.DefaultPanel.Fill[VisualState.Normal].GetBrush(Area), Area);
            graphics.DrawRectangle(Style.DefaultDiagram.Draw[VisualState.Decorate].Pen, Area);
            TextStyle text = Style.DefaultBlock.Text[VisualState.Normal];
            graphics.DrawString(Text, text.Font, text.Brush, new Rectangle(Left, Top, m_width, MARGIN), text.Format);
        }
    }
}
