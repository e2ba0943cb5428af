// Stand-in for ChartDirector for .NET (netchartdir.dll, Advanced Software Engineering), a chart
// renderer that NuGet does not serve. Plain stand-in: it holds the chart set-up and data that
// The UI components' WISCEChart, MultiFieldChart and AxisZoomChartControl hand it and shows an empty viewer
// control; it renders nothing. Only the members those callers use are here.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ChartDirector
{
    public static class Chart
    {
        public const int Transparent = unchecked((int)0xff000000);
    }

    public enum WinChartMouseUsage { Default, ScrollOnDrag, ZoomIn, ZoomOut }

    public class WinViewPortEventArgs : EventArgs { }

    public class Axis
    {
        public bool IsLogScale { get; private set; }
        public double Min { get; private set; }
        public double Max { get; private set; }
        public int LineColor { get; private set; }
        public int LabelColor { get; private set; }
        public int Width { get; private set; }
        public string[] Labels { get; private set; }
        public void setLogScale(double min, double max) { IsLogScale = true; Min = min; Max = max; }
        public void setLinearScale(double min, double max) { IsLogScale = false; Min = min; Max = max; }
        public void setColors(int axisColor, int labelColor) { LineColor = axisColor; LabelColor = labelColor; }
        public void setWidth(int width) { Width = width; }
        public void setLabels(string[] labels) { Labels = labels; }
    }

    public class PlotArea
    {
        public int X, Y, Width, Height, BgColor, HGridColor, VGridColor;
        public void setGridColor(int hGridColor, int vGridColor) { HGridColor = hGridColor; VGridColor = vGridColor; }
    }

    public class LineLayer
    {
        public LineLayer(double[] data, int color, string name) { Data = data; Color = color; Name = name; }
        public double[] Data { get; private set; }
        public double[] XData { get; private set; }
        public int Color { get; private set; }
        public string Name { get; private set; }
        public int LineWidth { get; private set; }
        public void setXData(double[] xData) { XData = xData; }
        public void setLineWidth(int width) { LineWidth = width; }
    }

    public class XYChart
    {
        private readonly Axis x = new Axis(), y = new Axis();
        private readonly PlotArea plotArea = new PlotArea();
        public XYChart(int width, int height) { setSize(width, height); Layers = new List<LineLayer>(); }
        public int Width { get; private set; }
        public int Height { get; private set; }
        public string DefaultFont { get; private set; }
        public int BgColor { get; private set; }
        public int EdgeColor { get; private set; }
        public int TransparentColor { get; private set; }
        public List<LineLayer> Layers { get; private set; }
        public void setSize(int width, int height) { Width = width; Height = height; }
        public void setDefaultFonts(string font) { DefaultFont = font; }
        public void setColor(int bgColor, int edgeColor) { BgColor = bgColor; EdgeColor = edgeColor; }
        public void setTransparentColor(int color) { TransparentColor = color; }
        public PlotArea setPlotArea(int x, int y, int width, int height, int bgColor)
        {
            plotArea.X = x; plotArea.Y = y; plotArea.Width = width; plotArea.Height = height; plotArea.BgColor = bgColor;
            return plotArea;
        }
        public PlotArea getPlotArea() { return plotArea; }
        public Axis xAxis() { return x; }
        public Axis yAxis() { return y; }
        public LineLayer addLineLayer(double[] data, int color, string name = "")
        {
            LineLayer layer = new LineLayer(data, color, name);
            Layers.Add(layer);
            return layer;
        }
    }

    public class WinChartViewer : Control
    {
        private XYChart chart;
        public XYChart Chart { get { return chart; } set { chart = value; Invalidate(); } }
        public WinChartMouseUsage MouseUsage { get; set; }
        public double MouseWheelZoomRatio { get; set; }
        public void updateDisplay() { Invalidate(); }
    }
}
