/*
 * Holds the state for one CMM: its parameters, ltdata, temperature data, maintenance dates and a
 * list of Collision objects. Collisions come from readkoll_fromFileText, which scans file text
 * line by line and adds one Collision per start/end block or per switching line, using the
 * CollVMax limit set by setparam. The list is re-sorted after parsing and before
 * CollList_AllRawtext builds its text. pgSQLExists and pgSQLInsert turn ltdata, the maintenance
 * dates and Status into PostgreSQL statement text, so ltdata must be assigned before either is
 * called. A small csUnit fixture and several enums follow the class.
 */
using System;
using System.Collections;
using GeneralApp;
using System.Reflection;
using System.Globalization;
using System.Text;
using csUnit;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using CollisionTools;

namespace FileData
{
    public class CMM
    {
        /// <summary>
        /// Serves both as the starting value of CollVMax and as its lower bound in setparam.
        /// </summary>
        private const int DEFAULTCOLLVMAX = 300;   
        private int CollVMax;
        private Hashtable Chartlabel;
        private double Status;
        public DateTime LastMaintenance;
        public Param param;
        public ltdata ltdata;
        public ArrayList CollList;
        public TemperaturData TemperaturData;
        public DateTime nextmaintenance;
        private FileLogger log;

        public Hashtable chartlabel
        {
            get { return Chartlabel; }
            set 
            {
                Chartlabel = value;
                // Every table assigned here is also pushed into TemperaturData, which the
                // constructor creates, so this setter depends on the constructor having run.
                TemperaturData.chartlabel = value;
            }
        }
        public double MaintenancesStatus
        {
            get { return Status; }
            set { Status = value; }
        }
        public int collvmax
        {
            get { return CollVMax; }
            set { CollVMax = value; }
        }

        public CMM(FileLogger Log)
        {
            log = Log;
            collvmax = DEFAULTCOLLVMAX;
            CollList = new ArrayList();
            // Chartlabel has not been assigned yet, so TemperaturData receives null here; a later
            // assignment to chartlabel forwards the real table.
            TemperaturData = new TemperaturData(chartlabel);
        }

        private void sortColllist()
        {
            // Both CollList_AllRawtext and readkoll_fromFileText call this, so the list is kept in
            // this comparer's order after either one.
            CollList.Sort(new CollisionTools.Collvergleicher_zeit());           
        }

        private static string SqlEscape(string value)
        {
            // Doubles each single quote so the value can sit inside a '...' SQL literal, e.g. a'b
            // becomes a''b; null stays null, and string.Format renders it as empty text.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// setzt die Parameter der CMM und die CollVmax an fro die KollColl
        /// </summary>
        /// <param name="newparam"></param>
        public void setparam(Param newparam)
        {
            param = newparam;
            if (param != null)
            {
                // A null maximum falls back to the default, and anything below 300 is raised, so
                // after setparam CollVMax is at least 300: 250 becomes 300, while 450 stays 450.
                CollVMax = param.vmax.max() ?? DEFAULTCOLLVMAX;
                if (CollVMax < DEFAULTCOLLVMAX)
                {
                    CollVMax = DEFAULTCOLLVMAX;
                }
            }
            else
            {
                CollVMax = DEFAULTCOLLVMAX;
            }
        }
        public void ClearCollList()
        {
            if (CollList != null)
            {
                CollList.Clear();
            }
        }

        /// <summary>
        /// wandelt alle KM-Decoder liste in eine String um
        /// </summary>
        /// <returns></returns>
        public string CollList_AllRawtext()
        {
            // Because the list is sorted first, the output has one raw-text line per collision in
            // comparer order.
            sortColllist();
            StringBuilder st = new StringBuilder();
            foreach (Collision c in CollList)
            {
                st.AppendLine(c.getrawtxt());
            }
            return st.ToString();
        }
        /// <summary>
        /// Überprüft ob ltdata nicht mit default instanziiert ist
        /// </summary>
        /// <returns></returns>
        public bool hasltdata()
        {
            if (ltdata == null) return false;
            else return true;
        }




        /// <summary>
        /// Erstellt Abfrage für PostGreSQL, ob die Seriennummer bereits existiert
        /// </summary>
        public string pgSQLExists()
        {
            // Throws if ltdata is null; check with hasltdata first.
            return string.Format("SELECT count (sernr) FROM clientdata where sernr = '{0}' ", SqlEscape(ltdata.sernr));

        }


        /// <summary>
        /// Erstellt Insert- oder Update-Statement für PostGreSQL
        /// </summary>
        /// <param name="Update">Anweisung Insert or Update</param>
        /// <returns></returns>
        public string pgSQLInsert(bool Update)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            // en-US forces a dot as the decimal separator, so numbers such as 12.500 form valid
            // SQL literals whatever the machine's culture is.
            CultureInfo ci_us = new CultureInfo("en-US");  //Punkt statt Komma

            d.Add("sernr", string.Format("'{0}'", SqlEscape(ltdata.sernr)));
            // Only an update writes tstamp; an insert leaves that column to the database.
            if (Update)
                d.Add("tstamp", string.Format("timestamp '{0}'", Tools.CreateXMLTimestamp(DateTime.Now)));

            

            // The reported period runs from LastMaintenance up to the moment the statement is
            // built.
            d.Add("von", string.Format("timestamp '{0}'", Tools.CreateXMLTimestamp(LastMaintenance)));
            d.Add("bis", string.Format("timestamp '{0}'", Tools.CreateXMLTimestamp(DateTime.Now)));

            // The sum of the three axis distances, e.g. 1.5 + 2 + 0.25 gives 3.750.
            d.Add("xyz", ((ltdata.DriveDistance[0] + ltdata.DriveDistance[1] + ltdata.DriveDistance[2])).ToString("F3", ci_us));
            d.Add("x", (ltdata.DriveDistance[0]).ToString("F3", ci_us));
            d.Add("y", (ltdata.DriveDistance[1]).ToString("F3", ci_us));
            d.Add("z", (ltdata.DriveDistance[2]).ToString("F3", ci_us));
            // When probings or wh is null, its column is left out, so an insert does not set it
            // and an update leaves the stored value untouched.
            if (ltdata.probings != null)
                d.Add("probings", ltdata.probings.Value.ToString());
            d.Add("status", Status.ToString("F3",ci_us));
            if (ltdata.wh != null)
                d.Add("wh", ltdata.wh.Value.ToString("F3", ci_us));
            d.Add("nextmaintenance", string.Format("timestamp '{0}'", Tools.CreateXMLTimestamp(nextmaintenance)));
            // Version_rftrans
            d.Add("version_rftrans", "'-'");
            d.Add("version_rftrans_s", "'-'");
            d.Add("version_gtempfiles", "'-'");
            Assembly myAssembly = Assembly.GetEntryAssembly();
            d.Add("version_client", string.Format("'{0}'", Tools.GetVersionDateTime(myAssembly.GetName().Version.ToString())));

            StringBuilder cols = new StringBuilder();
            StringBuilder values = new StringBuilder();
            StringBuilder update = new StringBuilder();
            cols.Append("(");
            values.Append("(");
            // Columns, values and SET pairs all come from the same enumeration, so the Nth column
            // always lines up with the Nth value.
            foreach (string key in d.Keys)
            {
                cols.Append(key + " ,");
                values.Append(d[key] + " ,");
                update.Append(string.Format(" {0} = {1} , ", key, d[key]));
            }
            // Each entry ends in " ," (or ", " for update), so removing two characters strips only
            // the final separator; sernr is always present, so the builders are never too short.
            cols.Remove(cols.Length - 2, 2);
            cols.Append(")");
            values.Remove(values.Length - 2, 2);
            values.Append(")");
            update.Remove(update.Length - 2, 2);
            string resstr = "";
            if (Update)
            {
                // Updates the row whose sernr matches, with the same escaping as the exists query.
                resstr = string.Format("UPDATE clientdata SET {0} WHERE  sernr = '{1}' ", update.ToString(), SqlEscape(ltdata.sernr));
            }
            else
            {
                resstr = string.Format("INSERT INTO clientdata {0}    VALUES {1}", cols.ToString(), values.ToString());
            }
            return resstr;
        }


        /// <summary>
        /// Kollisionsdaten müssen in this.CollList zu liegen kommen
        /// </summary>
        /// <param name="ftext"></param>
        /// <returns></returns>
        public int readkoll_fromFileText(string ftext, string sernr)
        {
            // A start line opens a block and an end line closes it, turning the collected lines
            // into one Collision; a switching line produces a Collision on its own.
            string startPattern = "d050.*Start"; //d050 
            string endPattern = "d050.*End"; //Ende
            string switchingPattern = "Kollision schaltend"; //Kollision
            char[] splitchar = { '\n' };
            int count = 0;
            bool KollStart = false;
            StringBuilder bld = new StringBuilder();
            foreach (string l in ftext.Split(splitchar))
            {
                if (Regex.IsMatch(l, startPattern, RegexOptions.IgnoreCase))
                {
                    count++;
                    KollStart = true;
                }
                // The start check comes before this append and the end check after it, so a block
                // includes both its start and end lines.
                if (KollStart) { bld.AppendLine(l); }
                if (Regex.IsMatch(l, endPattern, RegexOptions.IgnoreCase))
                {
                    KollStart = false;
                    try
                    {
                        Collision collision = new Collision(bld.ToString(), CollVMax, sernr);
                        CollList.Add(collision);
                    }
                    catch (Exception ex)
                    {
                        log.append(string.Format("Error on reading Collisiondata ErrMsg='{0}'", ex.Message), LogType.ERROR);
                    }
                    // The buffer is cleared even when construction failed, so the next block
                    // starts empty.
                    bld.Remove(0, bld.Length);
                }
                // A switching line inside an open block is both appended to that block and parsed
                // separately as its own Collision.
                if (Regex.IsMatch(l, switchingPattern, RegexOptions.IgnoreCase))
                {
                    count++;
                    try
                    {
                        Collision collision = new Collision(l, CollVMax, sernr);
                        CollList.Add(collision);
                    }
                    catch (Exception ex)
                    {
                        log.append(string.Format("Error on reading Collisiondata ErrMsg='{0}'", ex.Message), LogType.ERROR);
                    }
                }
            }
            sortColllist();
            // The count grows with each start or switching line, even when building the Collision
            // fails and only a log entry is made, so it can exceed the number added.
            return count; // es werden alle Kollisionen berücksichtigt, ohne den 200s Bug

        }



    }
    /// <summary>
    /// The test only checks that the constructor returns a CMM instance when given a file logger.
    /// </summary>
    [TestFixture]
    public class CMM_tests
    {
        // Beispieltest
        [Test]
        public void constructor()
        {
            FileLogger mylog = new FileLogger(LogType.FILE, Tools.datapath());
            CMM CMM = new CMM(mylog);
            List<CMM> actual = new List<CMM>();
            actual.Add(CMM);
            Assert.AreInstancesOfType(typeof(CMM), actual);
        }

    }
    /// <summary>
    /// Definiert das Parsing der Daten, mit der die gelernt Parameter belegt werden sollen
    /// Parsing type zeigt eindeutig auf, welches data-Umwandlungsschema verwendet werden soll
    /// </summary>
    public enum parsing_type
    {
        /// <summary>
        /// Members are numbered implicitly: ARRAY_Data 0, DOUBLE_Data 1, INT_Data 2, NULL 3.
        /// </summary>
        ARRAY_Data = 0,
        DOUBLE_Data,
        INT_Data,
        NULL
    }

    /// <summary>
    /// Numbering starts at 1, so default(Data_Selection_Type), which is 0, matches no named member.
    /// </summary>
    public enum Data_Selection_Type
    {
        PROBING = 1,       // nach Tasterwerten selektieren
        COLLISION = 2,     // nach Kollsionsdaten selektieren
        WORKINGHOURS = 3,  // + Verfahrdaten
        PROBINGSPERCOLLISION = 4,  //+ Probings per Colllision
    }

    /// <summary>
    /// Numbering is explicit from 1 to 7, so 0 is not a named reason.
    /// </summary>
    public enum CollReasonType
    {
        COMMAND = 1,
        SONST = 2,
        REMPEL = 3,
        ANTAST = 4,
        PULT = 5,
        REF = 6,
        PROBE = 7
    }

    public enum CollTypeType
    {
        PROBEHEAD = 1,
        RDS = 2
    }

    /// <summary>
    /// Each value equals its coordinate count, so casting to int gives 3 or 4 directly.
    /// </summary>
    public enum NumbOfCoordinatesType
    {
        THREE = 3,
        FOUR = 4
    }

}
