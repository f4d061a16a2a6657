/*
 * Builds one composite collision dashboard image from the collisions picked by a text selection.
 * It holds a stacked daily bar chart of counts per collision reason, a pie of reason shares, a pie
 * of three speed bands with its own legend, and a scatter of two per-collision maxima grouped by
 * reason. The constructor stores the x-axis maximum and then calls DrawChartPHSelect. That method
 * sets the selection on the base class, fetches the selected list, builds the four sub-charts,
 * places them on a MultiChart with a shared legend and puts the rendered image into the viewer.
 * Reason values 1 to 7 are used as array indices, and reason n is always drawn with KOLLFARBE_n
 * and COLLNAME_n.
 */
using System.Collections;
using ChartDirector;
using CollisionTools;
using GeneralApp;
using System;
using System.Collections.Generic;
using csUnit;
using System.Drawing;
using FileData;

namespace Charts
{
    /// <summary>
    /// Derives from CollChart, whose members (colors, Chartlabel, NOVALUE, winChartViewer, the
    /// selection methods and addlegendbox) supply every colour, label and data item used here.
    /// </summary>
    public class CollChart_general : CollChart
    {
        /// <summary>
        /// Upper end of the scatter chart's x axis; it is read only while DrawChartPHSelect runs,
        /// so a new value takes effect on the next redraw.
        /// </summary>
        public int kollvmax
        {
            get { return this.KOLLVMAX; }
            set { this.KOLLVMAX = value; }
        }

        /// <summary>
        /// The field initializer runs before the base constructor, so 300 holds until the derived
        /// constructor overwrites it with collvmax.
        /// </summary>
        private int KOLLVMAX = 300;

        public CollChart_general(WinChartViewer winChartViewer, ArrayList CollList, Hashtable Chartlabel, string all_txt, int collvmax)
            : base(winChartViewer, CollList, Chartlabel, all_txt)
        {
            // Must come before the draw call, because the scatter x scale reads kollvmax; the base
            // constructor has already run and never sees collvmax.
            this.kollvmax = collvmax;
            this.ChartImage = this.DrawChartPHSelect(all_txt);  // draw the chart
            winChartViewer.Image = this.ChartImage;
        }

        /// <summary>
        /// Sets the selection text, then builds every sub-chart from scratch, so it can be called
        /// again to redraw for another selection; the new image replaces the viewer's image and is
        /// also returned.
        /// </summary>
        public Image DrawChartPHSelect(string dsplPH)
        {
            this.set_phselection(dsplPH);
            var selCollList = this.getselCollList();

            // Layout in pixels: the time chart spans x 10 to 730 and y 10 to 190; below it at y
            // 210 sit the classification pie (x 10 to 190), the speed pie (190 to 360) and the
            // scatter (370 to 730), all inside the 743 by 462 canvas, with the shared legend at y
            // 400.
            var CHARTSIZE_ALL = new Chartsize_pos { x = 743, y = 462 };

            var pos_CHARTSIZE_TIME = new Chartsize_pos { x = 10, y = 10 };
            var CHARTSIZE_TIME = new Chartsize_pos { x = 720, y = 180 };

            var pos_CHARTSIZE_CLASSIFICATION = new Chartsize_pos { x = 10, y = 210 };
            var CHARTSIZE_CLASSIFICATION = new Chartsize_pos { x = 180, y = 180 };

            var pos_CHARTSIZE_SPEED = new Chartsize_pos { x = 190, y = 210 };
            var CHARTSIZE_SPEED = new Chartsize_pos { x = 170, y = 180 };

            var pos_CHARTSIZE_SPEED_SCATTER = new Chartsize_pos { x = 370, y = 210 };
            var CHARTSIZE_SPEED_SCATTER = new Chartsize_pos { x = 360, y = 180 };


            var pos_legend = new Chartsize_pos { x = 10, y = 400 };



            const int PLOT1_W = 30; // Plot Area Break-down
            const int PLOT0_W = 30; // Plot Area Richtungen/ Polar

            /* Create a XYChart object for the daily collision counts */
            var t_chart = new XYChart(CHARTSIZE_TIME.x, CHARTSIZE_TIME.y);

            /* Add a stacked bar layer with touching bars and transparent borders */

            // time -> Plot Area Break-down
            PlotArea plotArea = t_chart.setPlotArea(PLOT1_W, 20, CHARTSIZE_TIME.x - (PLOT1_W + 10), CHARTSIZE_TIME.y - (10 + 30));
            // The plot area set above starts at (30,20) and measures 720 − 40 = 680 by 180 − 40 =
            // 140 pixels, leaving room for the y labels and the date axis.
            plotArea.setGridWidth(3, 3, 2, 2);
            t_chart.yAxis().setLabelStyle("normal", 8);
            // Stacked layer: the seven data sets added below pile up per day, so each bar's height
            // is that day's total collision count.
            var barLayer1 = t_chart.addBarLayer2(Chart.Stack);
            barLayer1.setBarGap(Chart.TouchBar);
            barLayer1.setBorderColor(Chart.Transparent);

            // Chartansicht Zeit?
            if (0 < selCollList.Count)
            {
                // Elements 0 and Count − 1 are then read as earliest and latest start, so this
                // comparer must order by start ascending; every later loop over the list sees this
                // order.
                selCollList.Sort(new Collvergleicher_zeit());

                DateTime start = ((FileData.Collision)selCollList[0]).start;


                DateTime ende = ((FileData.Collision)selCollList[selCollList.Count - 1]).start;
                Hashtable Collision_tage = new Hashtable();
                TimeSpan diff = new TimeSpan(ende.Ticks - start.Ticks);
                TimeSpan one_day = new TimeSpan(1, 0, 0, 0);
                DateTime day = start;
                // Days drops the remainder, so Days + 2 slots cover every calendar date touched:
                // start 10 Jan 22:00 and last 12 Jan 08:00 give 1 day 10 h, Days = 1, and dates 10
                // to 12 need 3 slots; when the time of day does not wrap, one trailing empty day
                // is added.
                double[] ts = new double[diff.Days + 2];
                int i_day;

                for (i_day = 0; i_day <= diff.Days + 1; i_day++)
                {
                    // Keys are midnight dates exactly one day apart, so Add never meets a
                    // duplicate key; each value holds seven counters, one per reason.
                    Collision_tage.Add(day.Date, new[] { 0, 0, 0, 0, 0, 0, 0 });
                    ts[i_day] = Chart.chartTime(day.Date.Year, day.Date.Month, day.Date.Day);
                    day += one_day;
                }

                // Every start date lies between the first and last day, so the lookup always finds
                // a counter array; reason value n increments slot n − 1, and a value outside 1 to
                // 7 would throw IndexOutOfRangeException.
                foreach (FileData.Collision selectedColl in selCollList)
                    ((int[])Collision_tage[selectedColl.start.Date])[((int)selectedColl.CollReason) - 1]++;

                // Hashtable keeps no key order, so these arrays are filled by walking the dates
                // again from start, keeping index i aligned with the date in ts[i].
                var x0 = new double[Collision_tage.Count]; // => Col. 0
                var x1 = new double[Collision_tage.Count]; // => Col. 1
                var x2 = new double[Collision_tage.Count]; // => Col. 2
                var x3 = new double[Collision_tage.Count]; // => Col. 3
                var x4 = new double[Collision_tage.Count]; // => Col. 4
                var x5 = new double[Collision_tage.Count]; // => Col. 5
                var x6 = new double[Collision_tage.Count]; // => Col. 6

                day = start;
                for (i_day = 0; i_day <= diff.Days + 1; i_day++)
                {
                    x0[i_day] = ((int[])Collision_tage[day.Date])[0]; // Col. 0
                    x1[i_day] = ((int[])Collision_tage[day.Date])[1]; // Col. 1
                    x2[i_day] = ((int[])Collision_tage[day.Date])[2]; // Col. 2
                    x3[i_day] = ((int[])Collision_tage[day.Date])[3]; // Col. 3
                    x4[i_day] = ((int[])Collision_tage[day.Date])[4]; // Col. 4
                    x5[i_day] = ((int[])Collision_tage[day.Date])[5]; // Col. 5
                    x6[i_day] = ((int[])Collision_tage[day.Date])[6]; // Col. 6
                    day += one_day;
                }

                // Series n matches reason n, with colour KOLLFARBE_n and legend label COLLNAME_n,
                // the same pairing the pies and the scatter use.
                barLayer1.addDataSet(x0, this.colors["KOLLFARBE_1"], (string)this.Chartlabel["COLLNAME_1"]);
                barLayer1.addDataSet(x1, this.colors["KOLLFARBE_2"], (string)this.Chartlabel["COLLNAME_2"]);
                barLayer1.addDataSet(x2, this.colors["KOLLFARBE_3"], (string)this.Chartlabel["COLLNAME_3"]);
                barLayer1.addDataSet(x3, this.colors["KOLLFARBE_4"], (string)this.Chartlabel["COLLNAME_4"]);
                barLayer1.addDataSet(x4, this.colors["KOLLFARBE_5"], (string)this.Chartlabel["COLLNAME_5"]);
                barLayer1.addDataSet(x5, this.colors["KOLLFARBE_6"], (string)this.Chartlabel["COLLNAME_6"]);
                barLayer1.addDataSet(x6, this.colors["KOLLFARBE_7"], (string)this.Chartlabel["COLLNAME_7"]);

                // Bars are placed at the chartTime dates in ts; with an empty selection this whole
                // block is skipped and the time chart gets no data.
                barLayer1.setXData(ts);
            }

            var c_classification = new PieChart(CHARTSIZE_CLASSIFICATION.x, CHARTSIZE_CLASSIFICATION.y); // chart_Kollision_Attribut 
            c_classification.setBorder(this.colors["BORDER"]);
            // Pie centre (90,80) with radius 30 inside the 180 by 180 chart.
            c_classification.setPieSize(90, 80, 30);
            c_classification.addTitle((string)this.Chartlabel["Classification"], "normal", 10);
            c_classification.setLabelLayout(0);

            double[] reasonCounts = new double[7];
            foreach (FileData.Collision coll in selCollList)
                reasonCounts[(int)coll.CollReason - 1]++;

            double[] reasonData = new double[7];
            // A zero count is passed as NOVALUE instead of 0; the array stays at seven entries so
            // slice i still matches colour i.
            for (int i = 0; i < 7; i++) reasonData[i] = reasonCounts[i] == 0 ? NOVALUE : reasonCounts[i];

            c_classification.setData(reasonData);

            int[] pie_Attribut = new[] {  colors["KOLLFARBE_1"], 
                                          colors["KOLLFARBE_2"], 
                                          colors["KOLLFARBE_3"], 
                                          colors["KOLLFARBE_4"], 
                                          colors["KOLLFARBE_5"], 
                                          colors["KOLLFARBE_6"], 
                                          colors["KOLLFARBE_7"] };

            // setColors2 starting at Chart.DataColor replaces the data palette, so slice i takes
            // pie_Attribut[i].
            c_classification.setColors2(Chart.DataColor, pie_Attribut);

            var p_speed = new PieChart(CHARTSIZE_SPEED.x, CHARTSIZE_SPEED.y);
            p_speed.setBorder(this.colors["BORDER"]);
            p_speed.setPieSize(90, 80, 30);
            p_speed.addTitle((string)this.Chartlabel["Speed"], "normal", 10);
            p_speed.setLabelLayout(0);


            int slow = 0;
            int fast = 0;
            int too_fast = 0;
            foreach (FileData.Collision coll in selCollList)
            {
                // Geschw_in_Gruppe places the collision in band 1, 2 or 3 against the two speed
                // limits; null or any other result falls to default and is counted nowhere, so
                // this pie can total fewer than the selection.
                int? cat_of_speed = coll.Geschw_in_Gruppe(Constants.VelCritical(), Constants.VelLimit2());
                switch (cat_of_speed)
                {
                    case 1: slow++; break;
                    case 2: fast++; break;
                    case 3: too_fast++; break;
                    default: break;
                }
            }

            double slows = slow == 0 ? NOVALUE : slow;
            double fasts = fast == 0 ? NOVALUE : fast;
            double too_fasts = too_fast == 0 ? NOVALUE : too_fast;

            double[] speedData = new[] { slows, fasts, too_fasts };

            int[] pie_Speed = new[] { 
                colors["KOLLFARBE_LANGSAM"],    // green
                colors["KOLLFARBE_SCHNELL"],    // orange => attention
                colors["KOLLFARBE_ZUSCHNELL"] }; // red => danger

            p_speed.setData(speedData);
            p_speed.setColors2(Chart.DataColor, pie_Speed);

            // The legend keys are added by hand so their text can carry the speed thresholds.
            LegendBox legendBox = p_speed.addLegend(0, 175, true, "normal", 8);
            legendBox.setAlignment(Chart.BottomLeft);
            legendBox.setBackground(colors["WHITE"], colors["WHITE"]);
            legendBox.setWidth(185);
            // Each label is a format string: v_60 uses {0}, v_60_100 uses {0} and {1}, v_100 uses
            // {0}; the limits are cast to int, so 60.9 would show as 60. A missing label gives a
            // null format and string.Format throws.
            legendBox.addKey(string.Format(Chartlabel["v_60"] as string, (int)Constants.VelCritical()), pie_Speed[0]);
            legendBox.addKey(string.Format(Chartlabel["v_60_100"] as string, (int)Constants.VelCritical(), (int)Constants.VelLimit2()), pie_Speed[1]);
            legendBox.addKey(string.Format(Chartlabel["v_100"] as string, (int)Constants.VelLimit2()), pie_Speed[2]);

            const int DIA_POINT_SIZE = 5;

            XYChart geschw_ausl = new XYChart(CHARTSIZE_SPEED_SCATTER.x, CHARTSIZE_SPEED_SCATTER.y);
            geschw_ausl.setBorder(this.colors["BORDER"]);
            // The plot starts at (30,20) and measures 360 − 40 = 320 by 180 − 40 = 140 pixels;
            // PLOT0_W is used both as the left margin and in the height.
            PlotArea plotArea1 = geschw_ausl.setPlotArea(PLOT0_W, 20, CHARTSIZE_SPEED_SCATTER.x - (PLOT0_W + 10), CHARTSIZE_SPEED_SCATTER.y - (PLOT0_W + 10), colors["WHITE"], colors["WHITE"], colors["MEDIUM_GREY"], colors["MEDIUM_GREY"], colors["BLACK"]);
            plotArea1.setGridWidth(3, 3, 2, 2);
            plotArea1.setGridColor(colors["MEDIUM_GREY"], colors["MEDIUM_GREY"], colors["MEDIUM_GREY"], colors["MEDIUM_GREY"]);
            geschw_ausl.addTitle(this.Chartlabel["Speed_deflection"] as string, "normal", 10);
            geschw_ausl.yAxis().setTitle(this.Chartlabel["sd_y-axis"] as string, "normal", 9);
            geschw_ausl.xAxis().setTitle(this.Chartlabel["sd_x-axis"] as string, "normal", 9);
            geschw_ausl.yAxis().setLabelStyle("normal");
            geschw_ausl.xAxis().setLabelStyle("normal");
            geschw_ausl.xAxis().setWidth(3);
            geschw_ausl.yAxis().setWidth(3);
            double[] GESCHW_AUSL_OK = new[] { 111.0, 13.5 }; // provisorisch

            // One pair of lists per reason: suffix 0 holds COMMAND up to suffix 6 for PROBE,
            // matching the reason values 1 to 7 noted below.
            var collision_v0 = new ArrayList();
            var collision_tk0 = new ArrayList();
            var collision_v1 = new ArrayList();
            var collision_tk1 = new ArrayList();
            var collision_v2 = new ArrayList();
            var collision_tk2 = new ArrayList();
            var collision_v3 = new ArrayList();
            var collision_tk3 = new ArrayList();
            var collision_v4 = new ArrayList();
            var collision_tk4 = new ArrayList();
            var collision_v5 = new ArrayList();
            var collision_tk5 = new ArrayList();
            var collision_v6 = new ArrayList();
            var collision_tk6 = new ArrayList();

            foreach (FileData.Collision coll in selCollList)
            {
                // Either maximum may be null; each value is added to its list only when present.
                var v = coll.geschw_Ausl_V_Max();
                var tk = coll.geschw_Ausl_TK_Max();

                if (coll.CollReason == CollReasonType.COMMAND)  // 1
                {
                    if (v != null) collision_v0.Add(v);
                    if (tk != null) collision_tk0.Add(tk);
                }
                if (coll.CollReason == CollReasonType.SONST)    // 2
                {
                    if (v != null) collision_v1.Add(v);
                    if (tk != null) collision_tk1.Add(tk);
                }
                if (coll.CollReason == CollReasonType.REMPEL) // 3
                {
                    if (v != null) collision_v2.Add(v);
                    if (tk != null) collision_tk2.Add(tk);
                }
                if (coll.CollReason == CollReasonType.ANTAST) // 4
                {
                    if (v != null) collision_v3.Add(v);
                    if (tk != null) collision_tk3.Add(tk);
                }
                if (coll.CollReason == CollReasonType.PULT) // 5
                {
                    if (v != null) collision_v4.Add(v);
                    if (tk != null) collision_tk4.Add(tk);
                }
                if (coll.CollReason == CollReasonType.REF) // 6
                {
                    if (v != null) collision_v5.Add(v);
                    if (tk != null) collision_tk5.Add(tk);
                }
                if (coll.CollReason == CollReasonType.PROBE)  // 7
                {
                    if (v != null) collision_v6.Add(v);
                    if (tk != null) collision_tk6.Add(tk);
                }
            }

            // ToArray(typeof(double)) needs every stored item to be a boxed double, otherwise it
            // throws InvalidCastException. Layers are added in reverse reason order, PROBE first
            // and COMMAND last.
            geschw_ausl.addScatterLayer(
                (double[])collision_v6.ToArray(typeof(double)),
                (double[])collision_tk6.ToArray(typeof(double)),
                (string)this.Chartlabel["COLLNAME_7"],
                Chart.SquareShape, DIA_POINT_SIZE,
                colors["KOLLFARBE_7"],
                colors["KOLLFARBE_7"]);

            geschw_ausl.addScatterLayer(
                (double[])collision_v5.ToArray(typeof(double)),
                (double[])collision_tk5.ToArray(typeof(double)),
                (string)this.Chartlabel["COLLNAME_6"],
                Chart.SquareShape, DIA_POINT_SIZE,
                colors["KOLLFARBE_6"],
                colors["KOLLFARBE_6"]);

            geschw_ausl.addScatterLayer(
                (double[])collision_v4.ToArray(typeof(double)),
                (double[])collision_tk4.ToArray(typeof(double)),
                (string)this.Chartlabel["COLLNAME_5"],
                Chart.SquareShape, DIA_POINT_SIZE,
                colors["KOLLFARBE_5"],
                colors["KOLLFARBE_5"]);

            geschw_ausl.addScatterLayer(
                (double[])collision_v3.ToArray(typeof(double)),
                (double[])collision_tk3.ToArray(typeof(double)),
                (string)this.Chartlabel["COLLNAME_4"],
                Chart.SquareShape, DIA_POINT_SIZE,
                colors["KOLLFARBE_4"],
                colors["KOLLFARBE_4"]);

            geschw_ausl.addScatterLayer(
                (double[])collision_v2.ToArray(typeof(double)),
                (double[])collision_tk2.ToArray(typeof(double)),
                (string)this.Chartlabel["COLLNAME_3"],
                Chart.SquareShape, DIA_POINT_SIZE,
                colors["KOLLFARBE_3"],
                colors["KOLLFARBE_3"]);

            geschw_ausl.addScatterLayer(
                (double[])collision_v1.ToArray(typeof(double)),
                (double[])collision_tk1.ToArray(typeof(double)),
                (string)this.Chartlabel["COLLNAME_2"],
                Chart.SquareShape, DIA_POINT_SIZE,
                colors["KOLLFARBE_2"],
                colors["KOLLFARBE_2"]);

            geschw_ausl.addScatterLayer(
                (double[])collision_v0.ToArray(typeof(double)),
                (double[])collision_tk0.ToArray(typeof(double)),
                (string)this.Chartlabel["COLLNAME_1"],
                Chart.SquareShape, DIA_POINT_SIZE,
                colors["KOLLFARBE_1"],
                colors["KOLLFARBE_1"]);



            // X runs from 0 to kollvmax with major ticks every 50 and minor ticks every 10, so 300
            // gives labels 0, 50, …, 300; y runs from 0 to 4 in steps of 0.5.
            geschw_ausl.xAxis().setLinearScale(0, kollvmax, 50, 10);
            geschw_ausl.yAxis().setLinearScale(0, 4, 0.5);
            // Background bands: green along y from 0 to GESCHW_AUSL_OK[1], and white along x from
            // GESCHW_AUSL_OK[0] to 9999.
            geschw_ausl.yAxis().addZone(0, GESCHW_AUSL_OK[1], colors["GREEN"]);
            geschw_ausl.xAxis().addZone(GESCHW_AUSL_OK[0], 9999, colors["WHITE"]);



            /* Combine the charts into a MultiChart */




            var c_multi = new MultiChart(CHARTSIZE_ALL.x, CHARTSIZE_ALL.y);

            // The canvas gets its own border and the overall title; each sub-chart keeps the
            // border it set.
            c_multi.setBorder(this.colors["BORDER"]);
            c_multi.addTitle((string)this.Chartlabel["Title"], "normal");

            /* Add the four charts at the respective locations */
            c_multi.addChart(pos_CHARTSIZE_TIME.x, pos_CHARTSIZE_TIME.y, t_chart);
            c_multi.addChart(pos_CHARTSIZE_CLASSIFICATION.x, pos_CHARTSIZE_CLASSIFICATION.y, c_classification);
            c_multi.addChart(pos_CHARTSIZE_SPEED.x, pos_CHARTSIZE_SPEED.y, p_speed);
            c_multi.addChart(pos_CHARTSIZE_SPEED_SCATTER.x, pos_CHARTSIZE_SPEED_SCATTER.y, geschw_ausl);

            // The shared legend goes at (10,400) on the canvas, below the three lower charts,
            // which end at y 390.
            this.addlegendbox(pos_legend.x, pos_legend.y, c_multi);

            // makeImage renders every added chart in one image; it goes into the viewer and is
            // returned for the caller to keep as ChartImage.
            this.winChartViewer.Image = c_multi.makeImage();
            return this.winChartViewer.Image;
        }
    }

    /// <summary>
    /// Builds the chart with an empty list and only the three speed legend labels, the ones passed
    /// to string.Format as formats; the other labels are read through casts that accept null. The
    /// assertion checks that the object is a CollChart.
    /// </summary>
    [TestFixture]
    public class CollChart_general_tests
    {
        [Test]
        public void constructor()
        {
            var winChartViewer = new ChartDirector.WinChartViewer();
            var CollList = new ArrayList();
            var Chartlabel = new Hashtable { 
                {"v_60", " V< {0}"}, 
                {"v_60_100", "   {0}  {1} "}, 
                {"v_100", "   {0}  "} 
            };
            string all_txt = "";

            int collvmax = 300;

            var sut = new CollChart_general(winChartViewer, CollList, Chartlabel, all_txt, collvmax);

            Assert.AreInstancesOfType<CollChart>(typeof(CollChart_general), new List<CollChart> { sut });
        }
    }

    /// <summary>
    /// Plain x/y pair used both for chart sizes and for placement offsets on the MultiChart.
    /// </summary>
    internal struct Chartsize_pos
    {
        public int x;
        public int y;
    }


}
