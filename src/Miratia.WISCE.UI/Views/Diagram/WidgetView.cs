/*
 * Presents a WidgetEntity on the diagram canvas: the widget control (a slider over the widget's
 * field) stands on the canvas at the widget's location, with the widget's title drawn above it;
 * a new value of the control is written to the field.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Miratia.WISCE.Common;
using Miratia.WISCE.DTOs;
using Miratia.WISCE.Entities;
using Miratia.WISCE.Extensions;
using Miratia.WISCE.UI.Views.Diagram.Styling;
using Miratia.WISCE.UI.Views.Diagram.Widgets;

namespace Miratia.WISCE.UI.Views.Diagram
{
    /// <summary>
    /// Implements a visual representation of the widget to the system
    /// </summary>
	public class WidgetView : BaseEntityView<WidgetEntity>
    {
        private Canvas m_canvas;
        private WidgetBase m_widget;

        public WidgetView()
        {
            EntityChanged += OnEntityChanged;
        }

        /// <summary>
        /// Gets the instance of the canvas
        /// </summary>
        public override Canvas Canvas
        {
            get { return m_canvas; }
            set
            {
                m_canvas = value;
                OnCanvasChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The control that shows and changes the widget's value
        /// </summary>
        public WidgetBase Widget
        {
            get { return m_widget; }
        }

        /// <summary>
        /// Draws the widget using given graphics device, visual state
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="state"></param>
        /// <param name="drawingFlags"></param>
        protected override void Draw(Graphics graphics, VisualState state, DrawingFlags drawingFlags)
        {
            TextStyle text = Style.DefaultBlock.Text[VisualState.Normal];
            graphics.DrawString(Text, text.Font, text.Brush, Left, Top - text.Font.Height - 2);
        }

        private void UpdateImage()
        {
        }

        private void UpdateBounds()
        {
            DTOs.Panels.Location location = Entity.Location;
            Left = location == null ? 0 : (int)location.X.GetValueOrDefault();
            Top = location == null ? 0 : (int)location.Y.GetValueOrDefault();
            m_width = m_widget.Width;
            m_height = m_widget.Height;
            m_widget.Location = new Point(Left, Top);
        }

        private void UpdateText()
        {
            Text = Entity.Title + " = " + m_widget.Value;
        }

        private void OnEntityChanged(object sender, EventArgs e)
        {
            if (m_widget != null)
                m_widget.Dispose();
            m_widget = new SliderWidget { ViewModel = Entity, Container = this };
            m_widget.ValueChanged += OnValueChanged;
            UpdateBounds();
            UpdateText();
            OnCanvasChanged(this, EventArgs.Empty);
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            Entity.Value = m_widget.Value;
            Entity.Field.Value = m_widget.Value;
            UpdateText();
            if (Canvas != null)
                Canvas.Invalidate();
        }

        private void OnCanvasChanged(object sender, EventArgs e)
        {
            if (m_widget != null && m_canvas != null && m_widget.Parent != m_canvas)
                m_canvas.Controls.Add(m_widget);
        }
    }
}
