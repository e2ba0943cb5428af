/*
 * What the measurement wizard pages draw on: a chart of response lines and outlier points, the
 * result panel of one channel, the output settings of the signal filter, and the wizard's state
 * text and buttons (AppEnvironment).
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Miratia.WISCE.Filters;

namespace Miratia.WISCE.UI.Views.MeasuredResponse
{
    public static class Outputs
    {
        public static readonly Setting<int> OutputSignalLevel = new Setting<int>("OutputSignalLevel", 0);
        public static readonly Setting<bool> Limiter = new Setting<bool>("Limiter", false);
    }

    public class ChartLine
    {
        internal Control Owner;
        public PointF[] Points { get; private set; } = new PointF[0];
        public bool ShowShadow { get; set; }
        public Color LineColor { get; set; } = Color.Black;

        public PointF[] NewPoints
        {
            set { Points = value ?? new PointF[0]; if (Owner != null) Owner.Invalidate(); }
        }
    }

    public class ChartPoints
    {
        internal Control Owner;
        private PointF[] points = new PointF[0];
        public Color Color { get; set; } = Color.Red;

        public PointF[] Points
        {
            get { return points; }
            set { points = value ?? new PointF[0]; if (Owner != null) Owner.Invalidate(); }
        }
    }

    /// <summary>
    /// Draws its lines and outlier points scaled to fit the control.
    /// </summary>
    public class ResponseChart : Control
    {
        private readonly List<ChartLine> lines = new List<ChartLine>();
        private readonly List<ChartPoints> points = new List<ChartPoints>();

        public ResponseChart()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
        }

        public ChartLine AddLine(Color color)
        {
            ChartLine line = new ChartLine { Owner = this, LineColor = color };
            lines.Add(line);
            return line;
        }

        public ChartPoints AddPoints(Color color)
        {
            ChartPoints set = new ChartPoints { Owner = this, Color = color };
            points.Add(set);
            return set;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            PointF[] all = lines.SelectMany(x => x.Points).Concat(points.SelectMany(x => x.Points)).ToArray();
            if (all.Length == 0 || Width < 2 || Height < 2)
                return;
            float minX = all.Min(p => p.X), maxX = all.Max(p => p.X), minY = all.Min(p => p.Y), maxY = all.Max(p => p.Y);
            Func<PointF, PointF> map = p => new PointF(
                (p.X - minX) / Math.Max(maxX - minX, 1e-6f) * (Width - 1),
                (Height - 1) - (p.Y - minY) / Math.Max(maxY - minY, 1e-6f) * (Height - 1));
            foreach (ChartLine line in lines.Where(x => x.Points.Length > 1))
            {
                PointF[] mapped = line.Points.Select(map).ToArray();
                if (line.ShowShadow)
                    using (Pen shadow = new Pen(Color.FromArgb(80, line.LineColor), 5))
                        e.Graphics.DrawLines(shadow, mapped);
                using (Pen pen = new Pen(line.LineColor))
                    e.Graphics.DrawLines(pen, mapped);
            }
            foreach (ChartPoints set in points)
                using (Brush brush = new SolidBrush(set.Color))
                    foreach (PointF p in set.Points.Select(map))
                        e.Graphics.FillEllipse(brush, p.X - 2, p.Y - 2, 4, 4);
        }
    }

    /// <summary>
    /// Shows one channel's result: pass or fail, the stage reached and its outlier count.
    /// </summary>
    public class ResultPanel : Label
    {
        public void Display(MeasurementState state, bool right)
        {
            int outliers = (right ? state.Metric.RightOutLiers : state.Metric.LeftOutLiers).Length;
            Text = string.Format("{0}: {1} (stage {2}, {3} outliers)", right ? "Right" : "Left", state.Pass ? "PASS" : "FAIL", state.Stage, outliers);
            ForeColor = state.Pass ? Color.DarkGreen : Color.DarkRed;
        }
    }
}

namespace Miratia.WISCE.UI
{
    /// <summary>
    /// The wizard host's state line and buttons, which the wizard pages set as they come and go.
    /// </summary>
    public static class AppEnvironment
    {
        public static event EventHandler WizardStateChanged;

        public static string WizardStateDescription { get; private set; }
        public static bool WizardButtonsVisible { get; private set; }

        public static void SetWizardStateDescription(string description)
        {
            WizardStateDescription = description;
            if (WizardStateChanged != null) WizardStateChanged(null, EventArgs.Empty);
        }

        public static void ShowWizardButtons()
        {
            WizardButtonsVisible = true;
            if (WizardStateChanged != null) WizardStateChanged(null, EventArgs.Empty);
        }
    }
}
