/*
 * Renders a small angular gauge of a per-mille ratio straight into the viewer while constructing.
 * It shows a 0 to 1 ‰ scale on a 90-degree arc, a green zone up to 0.4, a red zone above it, the
 * value printed with two decimals, and a pointer. A csUnit fixture constructs it with the value
 * 12.
 */
using System.Collections;
using System;
using ChartDirector;
using System.Collections.Generic;
using csUnit;

namespace Charts
{
    public class Meter_promille_ratio : C99Chart
    {
        private Chartsize_pos Chartsize;

        public Meter_promille_ratio(WinChartViewer winChartViewer, Hashtable Chartlabel, System.Globalization.CultureInfo culture, double in_value) : base(Chartlabel, winChartViewer)
        {
            Chartsize.x = 157;
            Chartsize.y = 141;
            int meterRadius = 100;
            var meter = new AngularMeter(Chartsize.x, Chartsize.y, Chart.silverColor(), colors["BLACK"], -2);
            // Centre (15,126) near the bottom-left corner, radius 100, sweeping the 90 degrees
            // between angles 90 and 0.
            meter.setMeter(15, Chartsize.y - 15, meterRadius, 90, 0);

            // create title for Angular meter
            meter.addText(35, 75, this.Chartlabel["ppc_short"] as string, "Arial Bold", 10, Chart.TextColor, Chart.Center);

            double frac = 0.5;
            double frac2 = 1;
            // Eleven labels are spread evenly over 0 to 1, one per 0.1 step; "-" marks unlabelled
            // steps, and the 0.5 and 1.0 labels follow the culture, for example "0,5" in de-DE.
            string[] labels = new[] { "0‰", "-", "-", "-", "-", frac.ToString("0.0", culture), "-", "-", "-", "-", String.Format("{0}‰", frac2.ToString("0.0", culture))};

            meter.setScale2(0, 1, labels);
            meter.setLabelPos(false, 3);
            meter.setLabelStyle("Arial", 8.0);
            /* Add a low risk zone and a high risk zone to the meter */
            meter.addZone(0, 0.4, colors["GREEN"], colors["DARKER_GREY"]);
            meter.addZone(0.4, 1, colors["METER_RED"], colors["DARKER_GREY"]);

            // create value for Angular meter
            TextBox t1 = meter.addText(Chartsize.y - 30, 15, String.Format("{0}{1}", in_value.ToString("0.00", culture), "‰"), "arial.ttf", 8, colors["WHITE"]);
            t1.setBackground(colors["BLACK"], 0, -1);

            /* Add a pointer to the meter */
            meter.addPointer(in_value>1.1?1.1:in_value, colors["BLACK_SEMITRANSPARENT"]);

            /* output the chart */
            this.winChartViewer.Image = meter.makeImage();

        }       
    }

    [TestFixture]
    public class Meter_promille_ratio_tests
    {
        [Test]
        public void constructor()
        {
            var winChartViewer = new ChartDirector.WinChartViewer();
            var Chartlabel = new Hashtable {  };
            var culture = new System.Globalization.CultureInfo("de-DE");
            double value = 12;

            var sut = new Meter_promille_ratio(winChartViewer, Chartlabel, culture, value);

            Assert.AreInstancesOfType<Meter_promille_ratio>(typeof(Meter_promille_ratio), new List<Meter_promille_ratio>{ sut });
        }
    }
}
