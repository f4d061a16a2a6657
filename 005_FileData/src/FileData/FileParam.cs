/*
 * Reads a parameter text file into two ParamValue sets, Vmax and Acceleration, and keeps the whole
 * text in rawtxt. The constructor checks each line for four fixed markers. Each matching line goes
 * through readparamline, which turns the text after '=' into up to five numbers, and the
 * constructor then divides each number by 100 before storing it. The "0" markers fill x, y, z, r
 * and s, and the "5" markers fill a, b, c, d and e of the same target, so each set can take ten
 * values from two lines.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;

namespace FileData
{
    public class Param : LogFileData
    {
        public ParamValue vmax { get { return Vmax;  } set { Vmax = value; } }
        public ParamValue acceleration { get { return Acceleration; } set { Acceleration = value; } }
        public const int DefaultKollVMax = 300;


        private ParamValue Vmax;
        private ParamValue Acceleration;
        public string rawtxt = "";
        /// <summary>
        /// Each marker is used as a regular expression matched anywhere in a line, ignoring case.
        /// None of them contains a regex metacharacter, so each one matches only its literal text.
        /// </summary>
        private string pat_F1_0 = "F001,0";
        private string pat_F1_5 = "F001,5";
        private string pat_F14_0 = "F014,0";
        private string pat_F14_5 = "F014,5";

        public Param(FileStream stream)
        {
            // A ParamValue starts with every field null, and in C# null divided by 100 stays null,
            // so a value the file never supplies stays null.
            Vmax = new ParamValue();
            Acceleration = new ParamValue();
            StreamReader sr = new StreamReader(stream);
            string ParamStr = sr.ReadToEnd();
            this.rawtxt = ParamStr;
            // Splitting on '\n' alone leaves a trailing '\r' on CRLF lines, and readparamline
            // trims it before parsing.
            foreach (string line in ParamStr.Split('\n'))
            {
                if (Regex.IsMatch(line, this.pat_F1_0, RegexOptions.IgnoreCase))
                {
                    ParamValue pv = this.readparamline(line);
                    // Each number is scaled down by 100. For example, the line "F001,0 = 30000,
                    // 25000" gives Vmax.x = 300 and Vmax.y = 250, while z, r and s stay null. A
                    // later line with the same marker overwrites all five fields, including with
                    // null.
                    this.Vmax.x = pv.x / 100;
                    this.Vmax.y = pv.y / 100;
                    this.Vmax.z = pv.z / 100;
                    this.Vmax.r = pv.r / 100;
                    this.Vmax.s = pv.s / 100;

                }
                if (Regex.IsMatch(line, this.pat_F1_5, RegexOptions.IgnoreCase))
                {
                    ParamValue pv = this.readparamline(line);
                    this.Vmax.a = pv.x / 100;
                    this.Vmax.b = pv.y / 100;
                    this.Vmax.c = pv.z / 100;
                    this.Vmax.d = pv.r / 100;
                    this.Vmax.e = pv.s / 100;

                }

                if (Regex.IsMatch(line, this.pat_F14_0, RegexOptions.IgnoreCase))
                {
                    ParamValue pv = this.readparamline(line);
                    this.Acceleration.x = pv.x / 100;
                    this.Acceleration.y = pv.y / 100;
                    this.Acceleration.z = pv.z / 100;
                    this.Acceleration.r = pv.r / 100;
                    this.Acceleration.s = pv.s / 100;

                }

                if (Regex.IsMatch(line, this.pat_F14_5, RegexOptions.IgnoreCase))
                {
                    ParamValue pv = this.readparamline(line);
                    this.Acceleration.a = pv.x / 100;
                    this.Acceleration.b = pv.y / 100;
                    this.Acceleration.c = pv.z / 100;
                    this.Acceleration.d = pv.r / 100;
                    this.Acceleration.e = pv.s / 100;
                }
 


            }
                

    }

        /// <summary>
        /// Takes the text after the first '=' and reads up to five comma-separated fields, in
        /// order, into x, y, z, r and s. Fields after the fifth are ignored and missing fields stay
        /// null. Malformed numbers are handled however ltdata.parsedouble handles them.
        /// </summary>
        private ParamValue readparamline(string line)
        {
            ParamValue erg = new ParamValue() ;
            string values = line.Trim();
            char[] equalsSign = new char[] { '=' };
            char[] comma = new char[] { ',' };
            // A matching line without '=' throws IndexOutOfRangeException here, and any text after
            // a second '=' is dropped.
            values = values.Split(equalsSign)[1];
            if (values.Split(comma).Length >= 1)
            {
                string field = values.Split(comma)[0];
                field = ltdata.RemoveDoubleSpaceCharacters(field);
                erg.x = ltdata.parsedouble(field);
            }
            if (values.Split(comma).Length >= 2)
            {
                string field = values.Split(comma)[1];
                field = ltdata.RemoveDoubleSpaceCharacters(field);
                erg.y = ltdata.parsedouble(field);
            }
            if (values.Split(comma).Length >= 3)
            {
                string field = values.Split(comma)[2];
                field = ltdata.RemoveDoubleSpaceCharacters(field);
                erg.z = ltdata.parsedouble(field);
            }
            if (values.Split(comma).Length >= 4)
            {
                string field = values.Split(comma)[3];
                field = ltdata.RemoveDoubleSpaceCharacters(field);
                erg.r = ltdata.parsedouble(field);
            }
            if (values.Split(comma).Length >= 5)
            {
                string field = values.Split(comma)[4];
                field = ltdata.RemoveDoubleSpaceCharacters(field);
                erg.s = ltdata.parsedouble(field);
            }


            return erg;
        }

    }

    public class ParamValue
    {
        public double? x;
        public double? y;
        public double? z;
        public double? r;
        public double? s;
        public double? a;
        public double? b;
        public double? c;
        public double? d;
        public double? e;

        public ParamValue()
        {
 
        }

        /// <summary>
        /// Returns the largest of x, y and z rounded to an integer; a to e take no part. If x is
        /// null the result is null, because both comparisons need a value already in erg. A null y
        /// or z is skipped: x = 12.4, y = null, z = 15.6 gives 16.
        /// </summary>
        public Int32? max()
        {
 

            double? erg = this.x;


            if (this.x.HasValue & this.y.HasValue)
            {
                if (this.x.Value < this.y.Value)
                {
                    erg = this.y;
                }
            }
            if (erg.HasValue & this.z.HasValue)
            {
                if (erg.Value < this.z.Value)
                {
                    erg = this.z;
                }
            }

            if (erg.HasValue)
            {
                // Math.Round on a decimal rounds halves to the even neighbour, so 2.5 gives 2 and
                // 3.5 gives 4.
                return ((int)(Math.Round((decimal)erg.Value, 0)));
            }
            else return ((int?) this.x);
        }
    }

    [csUnit.TestFixture]
    public class ParamValue_tests
    {
        [csUnit.Test]
        public void constructor()
        {
            ParamValue pv = new ParamValue();
            List<ParamValue> panel = new List<ParamValue>();
            panel.Add(pv);
            csUnit.Assert.AreInstancesOfType(typeof(ParamValue), panel);
        }
    }
    [csUnit.TestFixture]
    public class Param_tests
    {
        [csUnit.Test]
        public void constructor()
        {
            // The file holds none of the markers, so this only shows that a Param builds from such
            // a file with every value left null.
            string temppath = Path.GetTempFileName();
            TextWriter tw = new StreamWriter(temppath);
            tw.Write("blabla");
            tw.Close();
 
 
            FileStream fs = new FileStream(temppath, FileMode.Open);
            Param dl = new Param(fs);
            List<Param> panel = new List<Param>();
            panel.Add(dl);
            csUnit.Assert.AreInstancesOfType(typeof(Param), panel);
            fs.Close();
            File.Delete(temppath);
        }
    }

}
