// Tests of the chart classes of part 002 (Charts): CollChart_general's choice of a probe holder's collisions, and MaintenanceBar's image.
using System;
using System.Collections;
using System.Globalization;
using ChartDirector;
using csUnit;
using FileData;

namespace Charts
{
    /// <summary>
    /// Builds collisions from made-up error-file lines and checks that CollChart_general narrows
    /// its selection to one probe holder or to all, drawing a chart of fixed size into its viewer,
    /// and that MaintenanceBar puts an image into its viewer.
    /// </summary>
    [TestFixture]
    public class Charts_tests
    {
        /// <summary>
        /// a collision parsed from the lines an error file holds for it
        /// </summary>
        private static Collision collision(string timestamp, string phid, string trigger, double v)
        {
            // Every line carries the same timestamp; between collisions only the holder id, the
            // trigger text and the first velocity component vary, and that component is written
            // with the invariant culture so its decimal point stays a point.
            string rawtxt = string.Join("\n", new[] {
                timestamp + " d050 Collision",
                timestamp + " d051 ID:" + phid + " SensorId:4711",
                timestamp + " d053 Access - " + trigger,
                timestamp + " d054 Pos 100.0, 200.0, 300.0, 0.0",
                timestamp + " d055 Vel " + v.ToString(CultureInfo.InvariantCulture) + ", 3.0, 1.0, 0.0",
                timestamp + " d056 Defl 0.5, 0.2, 0.1",
                timestamp + " d057 Status 000000000000" });
            return new Collision(rawtxt, 300, "120766");
        }

        [Test]
        public void CollChart_general_selects_probe_holder()
        {
            // Two collisions of PH1 and three of PH2, so the selections below must count 2, 3 and
            // all 5.
            var CollList = new ArrayList {
                collision("15.03.10,10:20:30,123456", "PH1", "command execution", 12.5),
                collision("16.03.10,08:00:00,000000", "PH1", "joystick execution", 80),
                collision("16.03.10,09:00:00,000000", "PH2", "probe changer", 150),
                collision("18.03.10,11:00:00,000000", "PH2", "probing deflection", 20),
                collision("19.03.10,12:00:00,000000", "PH2", "command execution", 0) };
            var Chartlabel = new Hashtable { { "v_60", "v < {0}" }, { "v_60_100", "{0} <= v < {1}" }, { "v_100", "v >= {0}" } };
            var viewer = new WinChartViewer();

            var sut = new CollChart_general(viewer, CollList, Chartlabel, "all", 300);

            sut.DrawChartPHSelect("PH1");
            Assert.Equals(2, sut.getselCollList().Count);
            sut.DrawChartPHSelect("PH2");
            Assert.Equals(3, sut.getselCollList().Count);
            sut.DrawChartPHSelect("all");
            Assert.Equals(5, sut.getselCollList().Count);
            // The image sizes are checked after the last selection, "all".
            Assert.Equals(743, viewer.Image.Width);
            Assert.Equals(462, viewer.Image.Height);
        }

        [Test]
        public void MaintenanceBar_sets_image()
        {
            var viewer = new WinChartViewer();
            var Chartlabel = new Hashtable { { "Maintenance_Maintenance_next", "Next check on {1}" } };

            // Only the Image being set is checked; the de-DE culture and the label with its {1}
            // placeholder are handed in, but their output is not examined.
            var sut = new MaintenanceBar(viewer, Chartlabel, new CultureInfo("de-DE"), 120, new DateTime(2010, 3, 1), new DateTime(2011, 3, 1), "");
            sut.setvalue(120);

            Assert.NotNull(viewer.Image);
        }
    }
}
