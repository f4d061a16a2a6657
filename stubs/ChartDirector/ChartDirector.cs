// Stand-in for ChartDirector, a commercial chart renderer that no registry serves.
// Not a renderer: it holds the classes and members the charts call, and makeImage() returns
// a blank bitmap of the chart's size, shown by WinChartViewer.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ChartDirector
{
    public class WinChartViewer : Control, ISupportInitialize
    {
        private Image image;

        public Image Image
        {
            get { return image; }
            set { image = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (image != null) e.Graphics.DrawImage(image, 0, 0);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class Chart
    {
        public const int Transparent = unchecked((int)0xff000000);
        public const int TextColor = unchecked((int)0xffff0001);
        public const int DataColor = 0x8;
        public const int Stack = 2;
        public const double TouchBar = -1.7e-100;
        public const int SquareShape = 1;
        public const int BottomLeft = 1;
        public const int Center = 5;

        public static double chartTime(int y, int m, int d)
        {
            return (new DateTime(y, m, d) - new DateTime(1, 1, 1)).TotalSeconds;
        }

        public static int silverColor() { return 0xc0c0c0; }
    }

    public class BaseChart
    {
        protected int width;
        protected int height;

        /// <summary>
        /// Width and height are the only state a chart keeps in this stub, and the only values
        /// makeImage reads; every setter and add method below drops its arguments, whereas
        /// ChartDirector draws titles, layers, zones and data into the image.
        /// </summary>
        public BaseChart(int width, int height) { this.width = width; this.height = height; }

        public void setBorder(int color) { }
        /// <summary>
        /// Each call hands back a new TextBox that the chart does not keep, so styling it changes
        /// nothing here; in ChartDirector the returned box is the title itself, and setting its
        /// background or alignment changes how the title is drawn.
        /// </summary>
        public TextBox addTitle(string text, string font, double fontSize) { return new TextBox(); }
        public TextBox addTitle(string text, string font) { return new TextBox(); }
        public TextBox addText(int x, int y, string text, string font, double fontSize, int fontColor) { return new TextBox(); }
        public TextBox addText(int x, int y, string text, string font, double fontSize, int fontColor, int alignment) { return new TextBox(); }
        public LegendBox addLegend(int x, int y, bool vertical, string font, double fontSize) { return new LegendBox(); }

        public Image makeImage() { return new Bitmap(width, height); }
    }

    public class XYChart : BaseChart
    {
        private readonly Axis x = new Axis(), y = new Axis();

        public XYChart(int width, int height) : base(width, height) { }

        public PlotArea setPlotArea(int x, int y, int width, int height) { return new PlotArea(); }
        public PlotArea setPlotArea(int x, int y, int width, int height, int bgColor, int altBgColor, int edgeColor, int hGridColor, int vGridColor) { return new PlotArea(); }
        public Axis xAxis() { return x; }
        public Axis yAxis() { return y; }
        public void swapXY(bool b) { }
        public BarLayer addBarLayer2(int dataCombineMethod) { return new BarLayer(); }
        public BarLayer addBarLayer(double[] data, int color) { return new BarLayer(); }
        public ScatterLayer addScatterLayer(double[] xData, double[] yData, string name, int symbol, int symbolSize, int fillColor, int edgeColor) { return new ScatterLayer(); }
    }

    public class PieChart : BaseChart
    {
        public PieChart(int width, int height) : base(width, height) { }

        public void setPieSize(int x, int y, int r) { }
        public void setLabelLayout(int layoutMethod) { }
        public void setData(double[] data) { }
        public void setColors2(int paletteEntry, int[] colors) { }
    }

    public class MultiChart : BaseChart
    {
        public MultiChart(int width, int height) : base(width, height) { }

        public void addChart(int x, int y, BaseChart chart) { }
    }

    public class AngularMeter : BaseChart
    {
        public AngularMeter(int width, int height, int bgColor, int edgeColor, int raisedEffect) : base(width, height) { }

        public void setMeter(int cx, int cy, int radius, double startAngle, double endAngle) { }
        public void setScale2(double lowerLimit, double upperLimit, string[] labels) { }
        public void setLabelPos(bool inside, int distance) { }
        public TextBox setLabelStyle(string font, double fontSize) { return new TextBox(); }
        public void addZone(double startValue, double endValue, int fillColor, int edgeColor) { }
        public void addPointer(double value, int color) { }
    }

    public class PlotArea
    {
        public void setGridWidth(int hGridMajorWidth, int vGridMajorWidth, int hGridMinorWidth, int vGridMinorWidth) { }
        public void setGridColor(int hGridColor, int vGridColor, int minorHGridColor, int minorVGridColor) { }
    }

    public class Axis
    {
        public TextBox setLabelStyle(string font, double fontSize) { return new TextBox(); }
        public TextBox setLabelStyle(string font) { return new TextBox(); }
        public TextBox setTitle(string text, string font, double fontSize) { return new TextBox(); }
        public void setWidth(int width) { }
        public void setLinearScale(double lowerLimit, double upperLimit, double majorTickInc, double minorTickInc) { }
        public void setLinearScale(double lowerLimit, double upperLimit, double majorTickInc) { }
        public void addZone(double startValue, double endValue, int color) { }
    }

    public class BarLayer
    {
        public void setBarGap(double barGap) { }
        public void setBorderColor(int color) { }
        public void addDataSet(double[] data, int color, string name) { }
        public void setXData(double[] xData) { }
    }

    public class ScatterLayer { }

    public class LegendBox : TextBox
    {
        public void setWidth(int width) { }
        public void addKey(string text, int color) { }
    }

    public class TextBox
    {
        public void setAlignment(int alignment) { }
        public void setBackground(int color, int edgeColor) { }
        public void setBackground(int color, int edgeColor, int raisedEffect) { }
    }
}
