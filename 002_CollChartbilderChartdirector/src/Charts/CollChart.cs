using System.Collections;
using System.Drawing;
using ChartDirector;
using FileData;

namespace Charts
{
    /// <summary>
    /// Base of the collision charts: the list of collisions, the choice of one probe holder
    /// (or all of them) and the key of the seven collision reasons.
    /// </summary>
    public class CollChart : C99Chart
    {
        /// <summary>
        /// "no value" of a chart data point
        /// </summary>
        public const double NOVALUE = TemperaturData.CHARTNOVALUE;

        /// <summary>
        /// the image last drawn
        /// </summary>
        public Image ChartImage;

        protected ArrayList CollList;
        protected string all_txt;
        private ArrayList selCollList = new ArrayList();

        public CollChart(WinChartViewer viewer, ArrayList CollList, Hashtable Chartlabel, string all_txt)
            : base(Chartlabel, viewer)
        {
            // A null list becomes empty, so the selection made next simply finds nothing.
            this.CollList = CollList ?? new ArrayList();
            this.all_txt = all_txt;
            // Fills the selection before any drawing; by default it holds all collisions.
            this.set_phselection(all_txt);
        }

        /// <summary>
        /// chooses the collisions of one probe holder, or all of them
        /// </summary>
        /// <param name="phid">the probe holder id (Collision.PHID), or all_txt for all collisions</param>
        public void set_phselection(string phid)
        {
            this.selCollList = new ArrayList();
            foreach (Collision coll in this.CollList)
            {
                // Passing all_txt selects every collision whatever its PHID. Every element of
                // CollList must be a Collision, or the foreach cast throws.
                if (phid == this.all_txt || coll.PHID == phid)
                    this.selCollList.Add(coll);
            }
        }

        /// <summary>
        /// the collisions chosen by set_phselection
        /// </summary>
        public ArrayList getselCollList()
        {
            return this.selCollList;
        }

        /// <summary>
        /// adds the key of the seven collision reasons to the chart
        /// </summary>
        public void addlegendbox(int x, int y, MultiChart chart)
        {
            LegendBox legendBox = chart.addLegend(x, y, false, "normal", 8);
            legendBox.setBackground(Chart.Transparent, Chart.Transparent);
            // Keys 1..7 follow CollReasonType 1..7 and KOLLFARBE_1..7. A missing label gives an
            // empty key text.
            for (int i = 1; i <= 7; i++)
                legendBox.addKey(this.Chartlabel["COLLNAME_" + i] as string ?? "", this.colors["KOLLFARBE_" + i]);
        }
    }
}
