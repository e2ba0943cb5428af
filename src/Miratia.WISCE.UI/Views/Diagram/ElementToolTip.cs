/*
 * Shows a one-shot tooltip for a diagram element after the pointer rests on it. The constructor
 * subscribes to the element's MouseHover and MouseLeave events. A hover starts a timer, and the
 * first tick shows the tooltip and stops the timer, so each hover produces at most one tooltip.
 * Leaving the element hides the tooltip and cancels any pending tick. Dispose detaches all three
 * handlers, then disposes the timer and the tooltip.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Miratia.WISCE.DTOs.Diagramming;

namespace Miratia.WISCE.UI.Views.Diagram
{
    public class ElementToolTip : IDisposable
    {
        private System.Windows.Forms.Timer m_timer;
        private System.Windows.Forms.ToolTip m_tooltip;

        private Element m_element;
        private string m_text;

        private int m_width;
        private int m_height;

        public ElementToolTip(Element element)
        {
            m_timer = new Timer();
            m_timer.Enabled = false;
            // Delay in milliseconds between the hover event and the tooltip appearing; Timeout
            // reads and writes this same value.
            m_timer.Interval = 200;
            m_timer.Tick += new System.EventHandler(this.OnTimerTick);

            m_tooltip = new ToolTip();
            m_tooltip.BackColor = System.Drawing.SystemColors.Info;
            m_tooltip.ForeColor = System.Drawing.SystemColors.InfoText;

            m_element = element;
            element.MouseHover += new EventHandler(this.OnElementMouseHover);
            element.MouseLeave += new EventHandler(this.OnElementMouseLeave);
        }

        public string Text
        {
            get { return m_text; }
            set { m_text = value; }
        }

        public int Timeout
        {
            get { return m_timer.Interval; }
            set { m_timer.Interval = value; }
        }

        protected virtual void ShowToolTip()
        {
            m_tooltip.ToolTipTitle = m_element.Text;
            // Anchors the tooltip at the element's bottom-left corner, converted from diagram to
            // client coordinates, with the element's text as title and a display time of 2500 ms.
            m_tooltip.Show(Text, m_element.DiagramControl, m_element.DiagramControl.DiagramPointToClient(new Point(m_element.Left, m_element.Bottom)), 2500);
        }

        protected virtual void HideToolTip()
        {
            m_tooltip.Hide(m_element.DiagramControl);
        }

        private void StartTimer()
        {
            m_timer.Enabled = true;
        }

        private void StopTimer()
        {
            m_timer.Enabled = false;
        }

        private void OnElementMouseHover(object o, EventArgs e)
        {
            StartTimer();
        }

        private void OnElementMouseLeave(object o, EventArgs e)
        {
            HideToolTip();
            StopTimer();
        }

        public void Dispose()
        {
            // Removing a newly created delegate still detaches the handler, because delegates
            // compare equal by target and method.
            m_element.MouseHover -= new EventHandler(OnElementMouseHover);
            m_element.MouseLeave -= new EventHandler(OnElementMouseLeave);
            m_timer.Tick -= new System.EventHandler(this.OnTimerTick);
            m_timer.Enabled = false;
            m_timer.Dispose();
            m_tooltip.Dispose();
        }

        private void OnTimerTick(object o, EventArgs e)
        {
            ShowToolTip();
            StopTimer();
        }
    }
}
