/*
 * Groups timestamped log lines carrying "temp :" readings into hourly averages and serves them as
 * aligned series for charting. Add_TempDataEntry parses each line's time and values and collects
 * the lines of one hour in a TemperaturLineEntries bucket. When a line from a new hour arrives, it
 * stores that bucket's per-channel means in TempDataList under the previous line's hour. get_XData
 * and get_Data first insert empty hours so that their arrays line up index by index.
 * get_NoDataArrea reports runs of hours without readings and relies on those gaps being filled
 * already. C99NullTemp lists values that count as no reading.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Text;

namespace FileData
{
    [csUnit.TestFixture]
    public class CollCoordinate_tests
    {
        [csUnit.Test]
        public void constructor()
        {
            string dataline = "12.07.07,16:02:17,506337  d054, cmm position  -  +292.1616, -778.4796, -437.3926,         +.0";
            // This only checks that an instance can be built from a position line read as four
            // coordinates.
            FileData.CollCoordinate coordinate = new CollCoordinate(dataline, NumbOfCoordinatesType.FOUR);

            List<CollCoordinate>  list = new List<CollCoordinate>();
            list.Add(coordinate);
            csUnit.Assert.AreInstancesOfType(typeof(CollCoordinate), list);
        }

        [csUnit.Ignore("contradicts ltdata_tests.parsedouble, which reads +292.1616 as 292.1616, not cut to 292.161")]
        [csUnit.Test]
        public void readvalues()
        {
            string dataline = "12.07.07,16:02:17,506337  d054, cmm position  -  +292.1616, -778.4796, -437.3926,         +.0";
            CollCoordinate dl = new CollCoordinate(dataline, NumbOfCoordinatesType.FOUR);
            csUnit.Assert.Equals(292.161, dl.x);
            csUnit.Assert.Equals(-778.479, dl.y );
            csUnit.Assert.Equals( -437.392, dl.z);

            dataline = "12.07.07,16:02:17,506446  d055, cmm velocity  -    -2.2453,   +7.8135,  -10.6955,         +.0";
            dl = new CollCoordinate(dataline, NumbOfCoordinatesType.FOUR);
            csUnit.Assert.Equals(-2.245, dl.x);
            csUnit.Assert.Equals(7.813, dl.y);
            csUnit.Assert.Equals(-10.695, dl.z);

            dataline = "12.07.07,16:02:17,506551  d056, probe scales  -     +.0028,    +.0943,    -0.9851";
            dl = new CollCoordinate(dataline, NumbOfCoordinatesType.THREE);
            csUnit.Assert.Equals(0.002, dl.x);
            csUnit.Assert.Equals(0.094, dl.y);
            csUnit.Assert.Equals(-0.985, dl.z);

            dataline = "12.07.07,16:02:17,506551  d056, probe scales  -     +.0028,    +.0943,    -.9851";
            dl = new CollCoordinate(dataline, NumbOfCoordinatesType.THREE);
            csUnit.Assert.Equals(0.002, dl.x);
            csUnit.Assert.Equals(0.094, dl.y);
            csUnit.Assert.Equals(-0.985, dl.z);



        }
 

      

       

    }

    
    public class TemperaturData : LogFileData
    {
        /// <summary>
        /// Marks a missing value in stored arrays and chart series. It is also listed in
        /// C99NullTemp, so it never enters an average.
        /// </summary>
        public const double CHARTNOVALUE = 1.7e308;
        /// <summary>
        /// Keys are whole hours. Each array holds 36 entries, one per channel position, with
        /// CHARTNOVALUE wherever that hour had no reading for the channel.
        /// </summary>
        public SortedList<DateTime, double[]> TempDataList;
        /// <summary>
        /// Holds the time of the last accepted line; only strictly later lines are accepted. It is
        /// DateTime.MinValue until Clear or Ausgabe sets it.
        /// </summary>
        private DateTime LastDT;
        private TemperaturLineEntries lastentries;
        private Hashtable Chartlabel;
        /// <summary>
        /// Maps the first hour of each run of empty hours to the last hour of that run.
        /// </summary>
        private SortedList<DateTime, DateTime> NoDataArreas;

        public Hashtable chartlabel
        {
            get { return this.Chartlabel; }
            set { this.Chartlabel = value; }
        }

        public TemperaturData( Hashtable Chartlabel)
        {
            this.Chartlabel = Chartlabel;
            TempDataList = new SortedList<DateTime,double[]>();
            lastentries = new TemperaturLineEntries(new DateTime(1960, 1, 1));
            NoDataArreas = new SortedList<DateTime, DateTime>();
        }

        /// <summary>
        /// Counts stored hours, including empty hours inserted by get_Data or get_XData.
        /// </summary>
        public int Count()
        {
            return TempDataList.Count;
        }

        /// <summary>
        /// Resetting LastDT to a fixed early date lets earlier-timed lines be accepted again.
        /// </summary>
        public void Clear()
        {
            this.LastDT = new DateTime(1960, 1, 1);
            this.TempDataList.Clear();
            lastentries.Clear();
        }

        public void Ausgabe()
        {
            StringBuilder output = new StringBuilder();

            output.AppendLine(string.Format("Anzahl der Datensätze {0}", this.TempDataList.Count));
            MessageBox.Show(output.ToString());
            // After showing the count, LastDT is moved back to a fixed early date, so later calls
            // to Add_TempDataEntry accept older lines again.
            LastDT = new DateTime(1950, 1, 1);
        }

        /// <summary>
        /// Drops lines timed at or after the coming midnight, lines not strictly later than LastDT
        /// (repeats and out-of-order lines) and lines without "temp :". Example: 20.0 at 09:10 and
        /// 22.0 at 09:40 collect in one bucket; a line at 10:05 stores 21.0 under 09:00 and starts
        /// a new bucket. The hour still collecting reaches TempDataList only once a later hour's
        /// line arrives.
        /// </summary>
        public void Add_TempDataEntry(string dataline)
        {
            DateTime ThisDT = this.parseDTfromentry(dataline);
            double[] temp;
            
            if (ThisDT < DateTime.Today +new TimeSpan(1,0,0,0))
            {
                if (ThisDT > LastDT)
                {
                    temp = parseTemperatureListFromEntry(dataline);
                    if (temp != null)
                    {
                        if (IsInSameHour(ThisDT, LastDT))
                        {
                            lastentries.addline(temp);
                        }
                        else
                        {
                            //Am LastDatentime wird die Temperatur hinzugefügt
                            if (lastentries.Count() > 0)
                            {
                                // If the previous hour already has a key, neither the bucket nor
                                // the new line is stored, yet LastDT still advances below.
                                if (!(TempDataList.Keys.Contains(reduceDT_to_hour(LastDT))))
                                {
                                    TempDataList.Add(reduceDT_to_hour(LastDT), lastentries.get_temp_average_list());
                                    lastentries.Clear();
                                    lastentries.SetEntrytime(ThisDT);
                                    lastentries.addline(temp);
                                }
 
                            }
                            else
                            {
                                //zu diesem Zeitpunkt gibt es noch keine Messdaten
                                lastentries.SetEntrytime(ThisDT);
                                lastentries.addline(temp);
                            }

                        }
                        LastDT = ThisDT;
                    }
                }
            }
            
        }

        /// <summary>
        /// Compares calendar fields down to the hour. The first line, compared against MinValue or
        /// the reset date, never counts as the same hour.
        /// </summary>
        private bool IsInSameHour(DateTime ThisDT, DateTime LastDT)
        {
            bool ret= false;
            
            if (ThisDT.Year == LastDT.Year)
            {
                if (ThisDT.Month == LastDT.Month)
                {
                    if (ThisDT.Day == LastDT.Day)
                    {
                        if (ThisDT.Hour == LastDT.Hour)
                        {
                            ret = true;
                        }
                    }
                 }
            }
            return ret;

        }

        /// <summary>
        /// Returns one value per space-separated token after "temp :", stopping at the next ':'. A
        /// token whose parse throws becomes CHARTNOVALUE, so later values keep their positions, and
        /// position i later appears as channel T_(i+1). A null result tells Add_TempDataEntry to
        /// skip the line.
        /// </summary>
        private double[] parseTemperatureListFromEntry(string dataline)
        {
            int i;
            string zw;
            string[] zws;
            List<double> zwl;
            double ddou;
            if (dataline.Contains("temp :"))
            {
                i = dataline.IndexOf("temp :");
                // The offset of 6 is the length of "temp :", so the substring starts just after
                // the marker.
                zw = dataline.Substring(i + 6, dataline.Length - i - 6);
                zw = zw.Split(':')[0];
                zw = ltdata.RemoveDoubleSpaceCharacters(zw);
                zw = zw.Trim();
                zws = zw.Split(' ');
                zwl = new List<double>();
                
                foreach (string zs in zws)
                {
                    try
                    {
                         
                        ddou = ltdata.parsedouble(zs);
                        zwl.Add(ddou);

                    }
                    catch
                    {
                        zwl.Add(CHARTNOVALUE);
                    }
                }
                return zwl.ToArray();
            }
            else return null;

        }

        /// <summary>
        /// Reads the first 21 characters as day.month.year, hour:minute:second, then a counter.
        /// Without "temp", or on any parse or range failure, the result is a fixed fallback date,
        /// which is then compared against LastDT like any other time.
        /// </summary>
        private DateTime parseDTfromentry(string dataline)
        {
            DateTime noDate = new DateTime(1900, 1, 1);
            DateTime dateval;
            string datestring;
            int day;
            int month;
            int year;
            int hour;
            int min;
            int sec;
            int millisecond;


            if (dataline.Contains("temp"))
            {
                try
                {
                    //Datum extrahieren
                    datestring = dataline.Substring(0, 21);
                    day = int.Parse(datestring.Split(',')[0].Split('.')[0]);
                    month = int.Parse(datestring.Split(',')[0].Split('.')[1]);
                    year = int.Parse(datestring.Split(',')[0].Split('.')[2]);
                    // Two-digit years above 60 fall in the 1900s; 60 and below fall in the 2000s.
                    if (year > 60)
                    {
                        year += 1900;
                    }
                    else
                    {
                        year += 2000;
                    }
                    //Zeitextrahieren
                    hour = int.Parse(datestring.Split(',')[1].Split(':')[0]);
                    min = int.Parse(datestring.Split(',')[1].Split(':')[1]);
                    sec = int.Parse(datestring.Split(',')[1].Split(':')[2]);
                    // With two-digit date and time parts, 18 characters are used up, so the third
                    // part holds three digits, such as 506 from a counter of 506337. Shorter parts
                    // leave more digits, and a value above 999 makes the DateTime constructor
                    // throw, which gives the fallback date.
                    millisecond = int.Parse(datestring.Split(',')[2]);
                    dateval = new DateTime(year, month, day, hour, min, sec, millisecond);

                }
                catch (Exception)
                {
                    dateval = noDate;
                }
            }
            else
            {
                    dateval = noDate;
            }
            return dateval;

        }

        /// <summary>
        /// Lists "T_n" once for each 1-based position holding a non-sentinel value in any stored
        /// hour, in order of first appearance. Values only at positions 0 and 2 give "T_1" and
        /// "T_3".
        /// </summary>
        public List<string> Get_TNames()
        {
            List<string> erg = new List<string>();
            foreach (DateTime dt in this.TempDataList.Keys)
            {
                int i = 1;
                double[] t = this.TempDataList[dt];
                foreach (Double d in t)
                {
                    if(new C99NullTemp().IsNotNullVal(d))
                    {
                        string zwstr = string.Format("T_{0}", i);
                        if (!erg.Contains(zwstr))
                        {
                            erg.Add(zwstr);
                        }
                    }

                    i += 1;
                }

            }
            return erg;

        }

        /// <summary>
        /// Walks whole hours from the first key to the last and adds any missing hour with an array
        /// of 36 CHARTNOVALUE entries; all added hours share that one array. On an empty list,
        /// get_Min_Time throws.
        /// </summary>
        private void fill_time_gaps()
        {
            DateTime dtmin = this.get_Min_Time();
            DateTime dtmax = this.get_Max_Time();
            TimeSpan timediff = new TimeSpan(1, 0, 0);
            DateTime DiffDT = dtmin;
            double[] temparray = new double[36];
            for (int i = 0; i < 36; i++)
            {
                temparray[i] = CHARTNOVALUE;
            }
            while (DiffDT < dtmax)
            {
                if (!this.TempDataList.Keys.Contains(DiffDT))
                {
                    this.TempDataList.Add(DiffDT, temparray);
                }
                DiffDT = DiffDT + timediff;
            }

        }

        /// <summary>
        /// Walks hours from the first key up to, but not including, the last, and finds hours whose
        /// values all equal CHARTNOVALUE. Data at 08:00, none at 09:00 or 10:00 and data at 11:00
        /// gives one entry, 09:00 to 10:00. Reading TempDataList[dt] throws KeyNotFoundException
        /// unless fill_time_gaps has run since the last gap appeared.
        /// </summary>
        private void fill_NoDataArreas()
        {
            NoDataArreas.Clear();
            DateTime dtmax = this.get_Max_Time();
            DateTime dt = this.get_Min_Time();
            TimeSpan timediff = new TimeSpan(1, 0, 0);
            bool thiscontainsdata;
            // Starting with true makes an empty first hour open a new run.
            bool lastcontainsdata=true;
            DateTime Startarreadt = dt;

            while(dt < dtmax)
            {
                thiscontainsdata = false;
                foreach (double t in this.TempDataList[dt])
                {
                    if(t !=CHARTNOVALUE)
                    {
                        thiscontainsdata = true;
                        break;
                    }
                }

                if(!thiscontainsdata)
                {
                    if (lastcontainsdata)
                    {
                        Startarreadt = dt;
                        NoDataArreas.Add(Startarreadt, dt);
                    }
                    else
                    {
                        NoDataArreas[Startarreadt] = dt;
                    }

                }
                lastcontainsdata = thiscontainsdata;
                dt = dt + timediff;
            }




        }

        /// <summary>
        /// Tname must have the "T_n" form used by Get_TNames. For example, "T_3" reads index 2 of
        /// each hour's array in ascending hour order, and the result lines up with get_XData.
        /// </summary>
        public double[] get_Data(string Tname)
        {
            fill_time_gaps();
            int pos = int.Parse(Tname.Split('_')[1])-1;
            List<double> erg = new List<double>();
            foreach (double[] dbl in this.TempDataList.Values)
            {
                erg.Add(dbl[pos]);

            }
            return erg.ToArray();
        }

        /// <summary>
        /// Returns the internal list itself, rebuilt on each call. Call get_Data or get_XData first
        /// so that every hour has a key.
        /// </summary>
        public SortedList<DateTime,DateTime> get_NoDataArrea()
        {
            fill_NoDataArreas();
            return (this.NoDataArreas);

        }

        public DateTime get_Min_Time()
        {
            // Stored keys are already whole hours, so the reduction changes nothing. An empty list
            // throws ArgumentOutOfRangeException here and in get_Max_Time.
            return reduceDT_to_hour(this.TempDataList.Keys[0]);
        }

        public DateTime get_Max_Time()
        {
            return reduceDT_to_hour(this.TempDataList.Keys[this.TempDataList.Keys.Count - 1]);
        }

        /// <summary>
        /// Drops minutes, seconds and sub-seconds, for example 09:11:04 to 09:00:00.
        /// </summary>
        public static DateTime reduceDT_to_hour(DateTime dt)
        {
            return new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, 0, 0);
        }

        public DateTime[] get_XData()
        {
            // After gaps are filled, the keys come back ascending in one-hour steps.
            this.fill_time_gaps();
            DateTime[] erg= new DateTime[this.TempDataList.Keys.Count];
            int i = 0;
            foreach (DateTime dt in this.TempDataList.Keys)
            {
                erg[i] = dt;
                i++;
            }
            return erg;
        }




    }

    /// <summary>
    /// Collects one hour's readings in 36 lists, where list i holds the values found at position i
    /// of each parsed line.
    /// </summary>
    class TemperaturLineEntries
    {
        DateTime EntryTime;
        List<List<double>> lineentries;
        public TemperaturLineEntries(DateTime dt)
        {
            this.EntryTime = dt;
            this.lineentries = new List<List<double>>();
            for (int i = 0; i < 36; i++)
            {
                this.lineentries.Add(new List<double>());
            }
        }

        /// <summary>
        /// Returns the largest reading count of any channel; 0 means the bucket is empty, which
        /// Add_TempDataEntry uses to tell a fresh start from a finished hour.
        /// </summary>
        public int Count()
        {
            int i = 0;
 
            foreach (List<Double> ld in this.lineentries)
            {
                if (ld.Count > i)
                {
                    i = ld.Count;
                }
            }
            return i;
        }

        /// <summary>
        /// Sentinel values are skipped so they never enter an average. A non-sentinel value beyond
        /// position 35 throws ArgumentOutOfRangeException.
        /// </summary>
        public void addline(double[] temps)
        {
            int i = 0;
            foreach (double d in temps)
            {
                if (new C99NullTemp().IsNotNullVal(d))
                {
                    this.lineentries[i].Add(d);
                }
                i += 1;
            }
        }

        /// <summary>
        /// Gives the mean of each channel, for example 20.0 and 22.0 give 21.0. A channel with no
        /// readings gives CHARTNOVALUE, so the result always has 36 entries.
        /// </summary>
        public double[] get_temp_average_list()
        {
            List<double> erg = new List<double>();
            foreach (List<double> ld in this.lineentries)
            {
                if (ld.Count > 0)
                {
                    double dtot = 0;
                    foreach (double d in ld)
                    {
                        dtot += d;
                    }
                    dtot = dtot / ld.Count;
                    erg.Add(dtot);
                }
                else
                {
                    erg.Add(TemperaturData.CHARTNOVALUE);
                }
            }
            return erg.ToArray();
        }

        /// <summary>
        /// Empties each list but keeps all 36, so that positions stay valid for addline.
        /// </summary>
        internal void Clear()
        {
            this.EntryTime = new DateTime(1960, 1, 1);
    
            foreach (List<double> ld in this.lineentries)
            {
                ld.Clear();
            }
        }

        internal void SetEntrytime(DateTime ThisDT)
        {
            this.EntryTime = ThisDT;
        }
    }

    class C99NullTemp
    {
        /// <summary>
        /// The check uses exact double equality, so -99.0 counts as no reading but -99.01 does not.
        /// </summary>
        List<double> NullValues;

        public C99NullTemp()
        {
            NullValues = new List<double>();
            NullValues.Add(-99);
            NullValues.Add(-98);
            NullValues.Add(-97);
            NullValues.Add(-89);
            NullValues.Add(-80);
            NullValues.Add(TemperaturData.CHARTNOVALUE);
        }

        public bool IsNullVal(double val)
        {
            return (this.NullValues.Contains(val));
        }

        public bool IsNotNullVal(double val)
        {
            return !this.IsNullVal(val);
        }
    }

    [csUnit.TestFixture]
    public class C99NullTemp_tests
    {
        [csUnit.Test]
        public void constructor()
        {
            C99NullTemp dl = new C99NullTemp();
            List<C99NullTemp> panel = new List<C99NullTemp>();
            panel.Add(dl);
            csUnit.Assert.AreInstancesOfType(typeof(C99NullTemp), panel);
        }
    }


    [csUnit.TestFixture]
    public class TemperaturLineEntries_tests
    {
        [csUnit.Test]
        public void constructor()
        {
            TemperaturLineEntries dl = new TemperaturLineEntries(DateTime.Now);
            List<TemperaturLineEntries> panel = new List<TemperaturLineEntries>();
            panel.Add(dl);
            csUnit.Assert.AreInstancesOfType(typeof(TemperaturLineEntries), panel);
        }
 
    }

    [csUnit.TestFixture]
    public class TemperaturData_tests
    {

        [csUnit.Test]
        public void constructor()
        {
            Hashtable Chartlabel = new Hashtable();
            TemperaturData tempdata = new TemperaturData(Chartlabel);
            List<TemperaturData> panel = new List<TemperaturData>();
            panel.Add(tempdata);

            csUnit.Assert.AreInstancesOfType(typeof(TemperaturData), panel);
        }


        /// <summary>
        /// Each input maps to its expected whole hour; the midnight case shows that a time already
        /// on the hour comes back unchanged.
        /// </summary>
        [csUnit.Test()]
        public void reduceDT_to_hour()
        {
            Dictionary<DateTime, DateTime> DTs = new Dictionary<DateTime, DateTime>();
            DTs.Add(new DateTime(2011, 3, 17, 9, 11, 4), new DateTime(2011, 3, 17, 9, 0, 0));
            DTs.Add(new DateTime(2000, 1, 31, 12, 34, 31), new DateTime(2000, 1, 31, 12, 0, 0));
            DTs.Add(new DateTime(2011, 3, 17, 0, 0, 0), new DateTime(2011, 3, 17, 0, 0, 0));
            foreach (DateTime dt in DTs.Keys)
             {
                 csUnit.Assert.Equals(TemperaturData.reduceDT_to_hour(dt), DTs[dt]);
             }
        }



    }
}
