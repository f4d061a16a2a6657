using System.Collections;
using System.Collections.Generic;
using ChartDirector;

namespace Charts
{
    /// <summary>
    /// Base of the program's charts: the label texts, the viewer the chart is drawn into
    /// and the colours all charts share (name -> 0xRRGGBB, ChartDirector alpha in the top byte).
    /// </summary>
    public class C99Chart
    {
        /// <summary>
        /// label texts of the charts (for language change)
        /// </summary>
        public Hashtable Chartlabel;

        /// <summary>
        /// the viewer showing the chart
        /// </summary>
        public WinChartViewer winChartViewer;

        /// <summary>
        /// the colours of the charts
        /// </summary>
        public Dictionary<string, int> colors = new Dictionary<string, int>
        {
            { "BLACK", 0x000000 },
            { "WHITE", 0xffffff },
            { "GREEN", 0x99ff99 },
            { "MEDIUM_GREY", 0xc0c0c0 },
            { "DARKER_GREY", 0x808080 },
            { "BORDER", 0x888888 },
            { "METER_RED", 0xff3333 },
            { "BLACK_SEMITRANSPARENT", unchecked((int)0x80000000) },

            // Kollisionsgruende, wie in form_CollAusgabe (CollReasonType 1..7)
            { "KOLLFARBE_1", 0x804000 },    // COMMAND
            { "KOLLFARBE_2", 0x0000a0 },    // SONST
            { "KOLLFARBE_3", 0x800880 },    // REMPEL
            { "KOLLFARBE_4", 0x336666 },    // ANTAST
            { "KOLLFARBE_5", 0xff80c0 },    // PULT
            { "KOLLFARBE_6", 0x00fefe },    // REF
            { "KOLLFARBE_7", 0xbab732 },    // PROBE

            // Geschwindigkeitsklassen
            { "KOLLFARBE_LANGSAM", 0x00c000 },      // green
            { "KOLLFARBE_SCHNELL", 0xff8000 },      // orange
            { "KOLLFARBE_ZUSCHNELL", 0xff0000 }     // red
        };

        /// <summary>
        /// A null label table is replaced by an empty one, so label lookups in every chart return
        /// null instead of throwing. The viewer is kept as given, and each chart puts its finished
        /// image into it.
        /// </summary>
        public C99Chart(Hashtable Chartlabel, WinChartViewer viewer)
        {
            this.Chartlabel = Chartlabel ?? new Hashtable();
            this.winChartViewer = viewer;
        }
    }
}
