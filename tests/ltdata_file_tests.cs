// Tests of ltdata on a whole LT_DATA file (the made CMM's LOG/LT_DATA0.DAT): counters, header, display strings, diff, getdatabyname.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using csUnit;
using FileData;

[TestFixture]
public class ltdata_file_tests
{
    public static string LtDataText()
    {
        // Resolves the sample file three directories above the test's base directory, so the tests
        // depend on the build output sitting at that depth.
        return File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../cmm/BC/KMG/LOG/LT_DATA0.DAT"));
    }

    [Test]
    public void whole_file()
    {
        // The de-DE culture makes the ToString properties use a dot for thousands and a comma for
        // decimals, e.g. 6843.25417 shows as "6.843,3" with one decimal.
        ltdata lt = new ltdata(LtDataText(), new Hashtable(), new CultureInfo("de-DE"));
        Assert.Equals("123456", lt.sernr);
        Assert.Equals("V 20.08", lt.firmware);
        Assert.Equals(6843.25417, lt.wh);
        Assert.Equals(183604, lt.probings);
        Assert.Equals(41235.8125, lt.DriveDistance[0]);
        Assert.Equals(15874.125, lt.DriveDistance[2]);
        Assert.Equals(0.31907, lt.acceleration[9]);
        Assert.Equals("6.843,3", lt.WhToString);
        Assert.Equals("4.531,8", lt.DrivesOnToString);
        Assert.Equals("2.311,5", lt.DrivesOffToString);
        Assert.Equals("183.604", lt.ProbingsToString);
        Assert.Equals("87", lt.Coll_countToString);
        Assert.Equals("38.790,4", lt.DriveDistanceToString[1]);
    }

    [Test]
    public void diff_and_getdatabyname()
    {
        string text = LtDataText();
        ltdata now = new ltdata(text, new Hashtable(), CultureInfo.InvariantCulture);
        // Builds an older snapshot by editing the text: hours drop by 43, probings by 600,
        // collisions from 87 to 80 and X distance by 235; the padded "  87 " targets only the
        // collision field.
        ltdata older = new ltdata(text.Replace("6843.25417", "6800.25417").Replace("183604", "183004").Replace("  87 ", "  80 ")
            .Replace("41235.81250", "41000.81250"), new Hashtable(), CultureInfo.InvariantCulture);
        ltdata d = now.diff(older);
        // A tolerance is used because 6843.25417 minus 6800.25417 need not be exactly 43 in
        // floating point.
        Assert.Less(Math.Abs(d.getdatabyname("WORKINGHOURS") - 43.0), 1e-9);
        Assert.Equals(600.0, d.getdatabyname("PROBINGS"));
        Assert.Equals(7.0, d.getdatabyname("COLLISIONS"));
        Assert.Equals(235.0, d.getdatabyname("DRIVEDISTANCE_X"));
        Assert.Equals(0.0, d.getdatabyname("DRIVEDISTANCE_Y"));
        Assert.Equals(0.0, d.getdatabyname("DRIVEDISTANCE_Z"));
        // 7 collisions per 600 probings, scaled by 1000, gives about 11.67 per mille.
        Assert.Equals(7000.0 / 600.0, d.collision_probing_ratio_permill());
    }
}
