/*
 * Presents a WidgetEntity on the diagram canvas through a Draw override and a Canvas property that
 * any holder may reassign. Private helpers for its image, bounds and text sit beside handlers for
 * changes to the entity, its value and the canvas.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Miratia.WISCE.Common;
using Miratia.WISCE.DTOs;
using Miratia.WISCE.Entities;
using Miratia.WISCE.Extensions;

namespace Miratia.WISCE.UI.Views.Diagram
{
    /// <summary>
    /// Implements a visual representation of the widget to the system
    /// </summary>
	public class WidgetView : BaseEntityView<WidgetEntity>
    {
        /// <summary>
        /// Gets the instance of the canvas
        /// </summary>
        public override Canvas Canvas { get; set; }

        /// <summary>
        /// Draws the widget using given graphics device, visual state
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="state"></param>
        /// <param name="drawingFlags"></param>
        protected override void Draw(Graphics graphics, VisualState state, DrawingFlags drawingFlags)
        {
        }

        private void UpdateImage()
        {
        }

        private void UpdateBounds()
        {
        }

        private void UpdateText()
        {
        }

        private void OnEntityChanged(object sender, EventArgs e)
        {
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
        }

        private void OnCanvasChanged(object sender, EventArgs e)
        {
        }
    }
}
