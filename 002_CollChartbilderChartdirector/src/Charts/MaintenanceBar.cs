using System;
using System.Collections;
using System.Globalization;
using ChartDirector;

namespace Charts
{
    /// <summary>
    /// Status bar of a maintenance: how much of the maintenance interval is used (0…100 %, may exceed 100),
    /// with the monitoring label above and the date of the next maintenance below.
    /// </summary>
    public class MaintenanceBar : C99Chart
    {
        private const int WIDTH = 590;
        private const int HEIGHT = 95;
        private const int BAR_X = 10;
        private const int BAR_Y = 25;
        private const int BAR_W = 440;
        private const int BAR_H = 22;

        /// <summary>
        /// Thresholds in percent: below 80 the bar is green, from 80 to under 100 it is orange, and
        /// from 100 on it is red.
        /// </summary>
        private const double LIMIT_ATTENTION = 80;  // ab hier orange
        private const double LIMIT_DUE = 100;       // ab hier rot

        private CultureInfo culture;
        private double value;
        private DateTime last;
        private DateTime next;
        private string nextaction;

        /// <param name="value">used part of the maintenance interval in %</param>
        /// <param name="last">date of the last maintenance</param>
        /// <param name="next">date of the next maintenance</param>
        /// <param name="nextaction">text behind the bar</param>
        public MaintenanceBar(WinChartViewer viewer, Hashtable Chartlabel, CultureInfo culture, double value, DateTime last, DateTime next, string nextaction)
            : base(Chartlabel, viewer)
        {
            // A null culture falls back to the current culture for the number and date texts.
            this.culture = culture ?? CultureInfo.CurrentCulture;
            this.value = value;
            this.last = last;
            this.next = next;
            this.nextaction = nextaction;
        }

        /// <summary>
        /// draws the bar with the new value into the viewer
        /// </summary>
        /// <param name="value">used part of the maintenance interval in %</param>
        public void setvalue(double value)
        {
            this.value = value;

            var c = new XYChart(WIDTH, HEIGHT);
            // Swapping makes the value (y) axis horizontal.
            c.swapXY(true);     // horizontal bar
            c.setPlotArea(BAR_X, BAR_Y, BAR_W, BAR_H, colors["WHITE"], colors["WHITE"], colors["BORDER"], colors["MEDIUM_GREY"], colors["MEDIUM_GREY"]);
            c.addTitle(this.label("Maintenance_Maintenance_monitoring"), "normal", 9);

            int barcolor = value >= LIMIT_DUE ? colors["METER_RED"]
                         : value >= LIMIT_ATTENTION ? colors["KOLLFARBE_SCHNELL"]
                         : colors["GREEN"];
            c.addBarLayer(new[] { value }, barcolor);

            // The scale ends at 100 unless the value exceeds it; then it is rounded up to the next
            // multiple of 25. For example, 101 gives 125 and 130 gives 150.
            double upper = value > 100 ? Math.Ceiling(value / 25) * 25 : 100;
            c.yAxis().setLinearScale(0, upper, 25);
            c.yAxis().setLabelStyle("normal", 8);

            // Shown rounded to whole percent, so 79.6 is displayed as "80 %".
            c.addText(BAR_X + BAR_W + 10, BAR_Y, value.ToString("0", this.culture) + " %", "normal", 9, colors["BLACK"]);
            if (!string.IsNullOrEmpty(this.nextaction))
                c.addText(BAR_X + BAR_W + 10, BAR_Y + 15, this.nextaction, "normal", 8, colors["BLACK"]);
            c.addText(BAR_X, HEIGHT - 20, this.label("Maintenance_Maintenance_next"), "normal", 8, colors["BLACK"]);

            // The constructor draws nothing; the bar appears only after setvalue.
            this.winChartViewer.Image = c.makeImage();
        }

        /// <summary>
        /// the label text formatted with last ({0}) and next ({1}) date; "" if the label is missing
        /// </summary>
        private string label(string key)
        {
            // A missing label gives "", so the result is "". Braces in a label other than {0} and
            // {1} make string.Format throw FormatException.
            string text = this.Chartlabel[key] as string ?? "";
            return string.Format(this.culture, text, this.last.ToString("d", this.culture), this.next.ToString("d", this.culture));
        }
    }
}
