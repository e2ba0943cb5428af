/*
 * Supplies a list box that paints selected items itself with configurable background and text
 * colours, leaves unselected items to the standard drawing, and clips painting to an area inset
 * from the border. The selection colours are read from the two colour properties at draw time, so
 * a change shows on the next redraw.
 */
namespace Miratia.WISCE.UI.Views.CustomControls
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Text;
    using System.Windows.Forms;

    public class DoubleBufferedListBox : ListBox
    {
        private Color selectedBackColor;
        private Color selectedTextColor;
        private System.ComponentModel.IContainer components;

        public DoubleBufferedListBox()
        {
            // Set the styles.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw |
                ControlStyles.AllPaintingInWmPaint, true);
            
        }

        /// <summary>
        /// Gets or sets the background colour of the selected items.
        /// </summary>
        public Color SelectedBackColor
        {
            get
            {
                return this.selectedBackColor;
            }

            set
            {
                this.selectedBackColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the text colour of the selected items.
        /// </summary>
        public Color SelectedTextColor
        {
            get
            {
                return this.selectedTextColor;
            }

            set
            {
                this.selectedTextColor = value;
            }
        }

        /// <summary>
        /// Runs for each item only when DrawMode is an owner-draw mode. A selected item gets its
        /// bounds filled in SelectedBackColor, its ToString text drawn at the top-left of those
        /// bounds in SelectedTextColor, and a focus rectangle. Every other item goes to the base
        /// method, which raises DrawItem for subscribers.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs eventArgs)
        {
            Graphics g = eventArgs.Graphics as Graphics;
            g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

            if ((eventArgs.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                // The using blocks create the brushes for each draw and dispose of them at once,
                // so the current colour values are always used.
                using (SolidBrush selectBackBrush =
                    new SolidBrush(this.selectedBackColor))
                {
                    eventArgs.Graphics.FillRectangle(selectBackBrush,
                        eventArgs.Bounds);
                }

                using (SolidBrush selectTextBrush =
                    new SolidBrush(this.selectedTextColor))
                {
                    eventArgs.Graphics.DrawString(
                        this.Items[eventArgs.Index].ToString(),
                        eventArgs.Font, selectTextBrush,
                        eventArgs.Bounds.Left, eventArgs.Bounds.Top);
                }

                eventArgs.DrawFocusRectangle();
            }
            else
            {
                base.OnDrawItem(eventArgs);
            }
        }

        protected override void OnPaint(PaintEventArgs eventArgs)
        {
            // Shrinks the clip by 2 pixels on every side before base painting, so anything drawn
            // in OnPaint and in Paint handlers stays inside it; for example, a 120 by 80 client
            // area becomes a clip at (2, 2) sized 116 by 76.
            using (GraphicsPath clipPath = new GraphicsPath())
            {
                Rectangle clientRectangle = this.ClientRectangle;

                clientRectangle.X += 2;
                clientRectangle.Y += 2;
                clientRectangle.Width -= 4;
                clientRectangle.Height -= 4;

                clipPath.AddRectangle(clientRectangle);

                eventArgs.Graphics.Clip = new Region(clipPath);
            }

            eventArgs.Graphics.TextRenderingHint =
                TextRenderingHint.ClearTypeGridFit;
            base.OnPaint(eventArgs);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be
        /// disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The container is released only on explicit disposal and only if it was created.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not
        /// modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
