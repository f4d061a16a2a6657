/*
 * Fixed thresholds, limits and a name are exposed as static methods that return literals. The
 * csUnit fixture checks that the formula and firmware values stay within set ranges.
 */
using csUnit;

namespace GeneralApp
{
    public class Constants
    {
        public static double VelLimit2()
        {
            return 100;
        }

        public static double VelCritical()
        {
            return 70;
        }

        public static double DeflCritical()
        {
            return 2;
        }

        public static string AppMutex()
        {
            return "OBD_Maintenance_Wizard";
        }

        public static int FirmwareMin()
        {
            return 15;
        }

        public static int CMM_Probing_Average()
        {
            return 725205;
        }

        public static int CMM_Formula_S1()
        {
            return 6;
        }

        public static int CMM_Formula_S2()
        {
            return 18;
        }
    }

    [TestFixture]
    public class Constants_tests
    {
        [Test]
        public void CMM_Formula_S1()
        {
            int expr = Constants.CMM_Formula_S1();
            Assert.NotNull(expr);
            // S1 must lie strictly between 0 and 36; the current value is 6.
            Assert.Greater(expr, 0);
            Assert.Less(expr, 36);
        }

        [Test]
        public void CMM_Formula_S2()
        {
            int expr = Constants.CMM_Formula_S2();
            Assert.NotNull(expr);
            Assert.Greater(expr, 0);
            // S2 must lie strictly between 0 and 60; the current value is 18.
            Assert.Less(expr, 60);
            // S2 must stay above S1, so raising S1 to 18 or more without raising S2 fails this
            // test.
            Assert.Greater(expr, Constants.CMM_Formula_S1());
        }

        [Test]
        public void CMM_Probing_Average()
        {
            int expr = Constants.CMM_Probing_Average();
            Assert.NotNull(expr);
            // Only requires a positive value.
            Assert.Greater(expr, 0);
        }

        [Test]
        public void FirmwareMin()
        {
            int expr = Constants.FirmwareMin();
            Assert.NotNull(expr);
            // Any FirmwareMin of 15 or more passes; lowering it below 15 fails.
            Assert.Greater(expr, 14);
            Assert.True(expr <= Constants.FirmwareMin());
        }
    }
}
