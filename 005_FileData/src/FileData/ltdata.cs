/*
 * Parses the text of a lifetime-counter file into counter fields, then compares or formats them.
 * The constructor walks the lines while tracking the current [section]. Outside a known section it
 * looks for the firmware and serial number. Inside one, each "name = value" line fills its field,
 * and an array may continue over the following lines until its declared count is read. diff
 * subtracts an older reading field by field, and getdatabyname and the ToString properties read
 * the fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace FileData
{
    /// <summary>
    /// Lifetime counters of the CMM (LT_DATA*.DAT):
    /// a [COMMENT] header (firmware, CMM type and serial number), then the sections
    /// [ARRAY_Data], [DOUBLE_Data] and [INT_Data] with lines "name = value(s)"
    /// </summary>
    public class ltdata : LogFileData
    {
        public string rawtext = "";
        public string firmware = "";
        /// <summary>
        /// Holds ten zeros until a cmm.driveDistance array line replaces it with an array sized by
        /// the count in brackets.
        /// </summary>
        public double[] DriveDistance = new double[10];   // cmm.driveDistance
        public double[] acceleration = new double[10];    // cmm.accelerationSum
        public double? wh;                                 // cmm.workingHours
        public double? drivesOn;                           // cmm.drivesOn
        public double? drivesOff;                          // cmm.drivesOff
        public int? probings;                              // ph.probingCount
        public int? collisions;                            // ph.collisionCount
        /// <summary>
        /// Used only to format the ToString properties; parsedouble parses numbers independently of
        /// the culture.
        /// </summary>
        private CultureInfo culture;

        public ltdata()
        {
            culture = CultureInfo.CurrentCulture;
        }

        /// <summary>
        /// reads the text of a LT_DATA file
        /// </summary>
        public ltdata(string text, Hashtable formulaList, CultureInfo culture)
        {
            this.culture = culture;
            rawtext = text;
            // A [name] line sets the section to the parsing_type value whose name it starts with,
            // or to NULL if none matches. Lines under NULL, such as those before the first header,
            // are only searched for firmware and serial number.
            parsing_type section = parsing_type.NULL;
            // Non-null while an array line still awaits values on later lines; arraycount holds
            // how many values have been read into it so far.
            double[] array = null;
            int arraycount = 0;
            foreach (string line in text.Split('\n'))
            {
                // Trim also drops the '\r' that Split('\n') leaves at the end of each line of CRLF
                // text.
                string l = line.Trim();
                if (l.StartsWith("["))
                {
                    section = parsing_type.NULL;
                    foreach (parsing_type pt in Enum.GetValues(typeof(parsing_type)))
                        if (l.StartsWith("[" + pt + "]")) section = pt;
                    continue;
                }
                if (section == parsing_type.NULL)
                {
                    Match fw = Regex.Match(l, @"NC-Kernel Rev\.\s+(V\s*\d+\.\d+)");
                    if (fw.Success) firmware = fw.Groups[1].Value;
                    // On a line starting with Date, the second token after the hh:mm:ss time is
                    // taken as the serial number.
                    Match sn = Regex.Match(l, @"^Date\s.*Time\s+\d+:\d+:\d+\s+\S+\s+(\S+)");
                    if (sn.Success) sernr = sn.Groups[1].Value;
                    continue;
                }
                // While an array is unfinished, every later line in a data section is read as its
                // values. Once the declared count is reached the array is closed, so the next line
                // is parsed as name = value.
                if (array != null)
                {
                    arraycount = readarrayvalues(l, array, arraycount);
                    if (arraycount >= array.Length) array = null;
                    continue;
                }
                // For example, "cmm.driveDistance[3] = 1.5 2.5" gives name cmm.driveDistance,
                // count "3" and value "1.5 2.5"; lines that don't match are skipped.
                Match m = Regex.Match(l, @"^([\w\.]+)(\[(\d+)\])?\s*=\s*(.*)$");
                if (!m.Success) continue;
                string name = m.Groups[1].Value;
                string value = m.Groups[4].Value;
                switch (section)
                {
                    case parsing_type.ARRAY_Data:
                        // An array line needs its [n]: without it, int.Parse gets "" and throws.
                        // Arrays with other names are read too, so their continuation lines are
                        // consumed and then dropped.
                        array = new double[int.Parse(m.Groups[3].Value)];
                        if (name == "cmm.driveDistance") DriveDistance = array;
                        if (name == "cmm.accelerationSum") acceleration = array;
                        arraycount = readarrayvalues(value, array, 0);
                        if (arraycount >= array.Length) array = null;
                        break;
                    case parsing_type.DOUBLE_Data:
                        if (name == "cmm.workingHours") wh = parsedouble(value);
                        if (name == "cmm.drivesOn") drivesOn = parsedouble(value);
                        if (name == "cmm.drivesOff") drivesOff = parsedouble(value);
                        break;
                    case parsing_type.INT_Data:
                        if (name == "ph.probingCount") probings = int.Parse(value);
                        if (name == "ph.collisionCount") collisions = int.Parse(value);
                        break;
                }
            }
        }

        /// <summary>
        /// Stores values from position count onward and returns the new count, which also includes
        /// values past the end that are dropped. Commas separate values here. For an array of 3,
        /// "1.0, 2.0" returns 2; then "3.0 4.0" stores 3.0 and returns 4.
        /// </summary>
        private static int readarrayvalues(string line, double[] array, int count)
        {
            foreach (string v in line.Split(new char[] { ',', ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (count < array.Length) array[count] = parsedouble(v);
                count++;
            }
            return count;
        }

        /// <summary>
        /// firmware main version, e.g. 20 for "V 20.08"
        /// </summary>
        public int firmware_number()
        {
            // "V 20.08" gives 20, the first run of digits; a firmware string without digits gives
            // 0.
            Match m = Regex.Match(firmware, @"\d+");
            return m.Success ? int.Parse(m.Value) : 0;
        }

        /// <summary>
        /// the counters of this file minus those of an older one
        /// </summary>
        public ltdata diff(ltdata older)
        {
            // Starts from ten-element zero arrays, so indexes past the shorter of the two input
            // arrays stay 0.
            ltdata d = new ltdata();
            d.culture = culture;
            d.sernr = sernr;
            d.firmware = firmware;
            for (int i = 0; i < DriveDistance.Length && i < older.DriveDistance.Length; i++)
                d.DriveDistance[i] = DriveDistance[i] - older.DriveDistance[i];
            for (int i = 0; i < acceleration.Length && i < older.acceleration.Length; i++)
                d.acceleration[i] = acceleration[i] - older.acceleration[i];
            // A null counter here stays null, while a null counter in older counts as 0. For
            // example, 1200.5 minus 1000 is 200.5, and 1200.5 minus null is 1200.5.
            d.wh = wh - (older.wh ?? 0);
            d.drivesOn = drivesOn - (older.drivesOn ?? 0);
            d.drivesOff = drivesOff - (older.drivesOff ?? 0);
            d.probings = probings - (older.probings ?? 0);
            d.collisions = collisions - (older.collisions ?? 0);
            return d;
        }

        /// <summary>
        /// value of a maintenance formula parameter
        /// </summary>
        public double getdatabyname(string name)
        {
            // Null counters read as 0; any other name throws.
            switch (name)
            {
                case "WORKINGHOURS": return wh ?? 0;
                case "COLLISIONS": return collisions ?? 0;
                case "PROBINGS": return probings ?? 0;
                case "DRIVEDISTANCE_X": return DriveDistance[0];
                case "DRIVEDISTANCE_Y": return DriveDistance[1];
                case "DRIVEDISTANCE_Z": return DriveDistance[2];
            }
            throw new Exception(string.Format("Parameter '{0}' is no allowed Parameter for getdatabyname. Check the Maintenance Formulas.", name));
        }

        /// <summary>
        /// collisions per thousand probings, 1.0 when there are no probings
        /// </summary>
        public double collision_probing_ratio_permill()
        {
            // For example, 3 collisions in 1500 probings give 2.0; null or zero probings return
            // 1.0 and skip the division.
            if ((probings ?? 0) == 0) return 1.0;
            return (collisions ?? 0) * 1000.0 / probings.Value;
        }

        private string tostring(double? value, string format)
        {
            return value.HasValue ? value.Value.ToString(format, culture) : "";
        }

        public string WhToString { get { return tostring(wh, "N1"); } }
        public string DrivesOnToString { get { return tostring(drivesOn, "N1"); } }
        public string DrivesOffToString { get { return tostring(drivesOff, "N1"); } }
        public string ProbingsToString { get { return tostring(probings, "N0"); } }
        public string Coll_countToString { get { return tostring(collisions, "N0"); } }
        public string[] DriveDistanceToString
        {
            get { return Array.ConvertAll(DriveDistance, d => tostring(d, "N1")); }
        }

        /// <summary>
        /// reads a number written with '.' or ',' as decimal separator, e.g. "12,534", ".534", "+.0028"
        /// </summary>
        public static double parsedouble(string s)
        {
            // Swaps each ',' for '.' and parses with the invariant culture, so "12,534" is 12.534.
            // A value with both group and decimal separators, like "1.234,5", fails to parse.
            return double.Parse(s.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// replaces each run of spaces by one space
        /// </summary>
        public static string RemoveDoubleSpaceCharacters(string s)
        {
            // Tabs are kept; "a   b" becomes "a b".
            return Regex.Replace(s, " {2,}", " ");
        }
    }
}
