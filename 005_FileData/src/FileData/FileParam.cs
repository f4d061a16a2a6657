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
        private string pat_F1_0 = "F001,0";
        private string pat_F1_5 = "F001,5";
        private string pat_F14_0 = "F014,0";
        private string pat_F14_5 = "F014,5";

        public Param(FileStream stream)
        {
            Vmax = new ParamValue();
            Acceleration = new ParamValue();
            StreamReader sr = new StreamReader(stream);
            byte[] b = new byte[stream.Length];
            string ParamStr = sr.ReadToEnd();
            this.rawtxt = ParamStr;
            foreach (string line in ParamStr.Split('\n'))
            {
                if (Regex.IsMatch(line, this.pat_F1_0, RegexOptions.IgnoreCase)==true)
                {
                    ParamValue pv = this.readparamline(line);
                    this.Vmax.x = pv.x / 100;
                    this.Vmax.y = pv.y / 100;
                    this.Vmax.z = pv.z / 100;
                    this.Vmax.r = pv.r / 100;
                    this.Vmax.s = pv.s / 100;

                }
                if (Regex.IsMatch(line, this.pat_F1_5, RegexOptions.IgnoreCase)==true)
                {
                    ParamValue pv = this.readparamline(line);
                    this.Vmax.a = pv.x / 100;
                    this.Vmax.b = pv.y / 100;
                    this.Vmax.c = pv.z / 100;
                    this.Vmax.d = pv.r / 100;
                    this.Vmax.e = pv.s / 100;

                }

                if (Regex.IsMatch(line, this.pat_F14_0, RegexOptions.IgnoreCase) == true)
                {
                    ParamValue pv = this.readparamline(line);
                    this.Acceleration.x = pv.x / 100;
                    this.Acceleration.y = pv.y / 100;
                    this.Acceleration.z = pv.z / 100;
                    this.Acceleration.r = pv.r / 100;
                    this.Acceleration.s = pv.s / 100;

                }

                if (Regex.IsMatch(line, this.pat_F14_5, RegexOptions.IgnoreCase) == true)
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

        private ParamValue readparamline(string line)
        {
            ParamValue erg = new ParamValue() ;
            string zw1 = line.Trim();
            char[] c = new char[] { '=' };
            char[] c1 = new char[] { ',' };
            zw1 = zw1.Split(c)[1];
            if (zw1.Split(c1).Length >= 1)
            {
                string zw2 = zw1.Split(c1)[0];
                zw2 = ltdata.RemoveDoubleSpaceCharacters(zw2);
                erg.x = ltdata.parsedouble(zw2);
            }
            if (zw1.Split(c1).Length >= 2)
            {
                string zw2 = zw1.Split(c1)[1];
                zw2 = ltdata.RemoveDoubleSpaceCharacters(zw2);
                erg.y = ltdata.parsedouble(zw2);
            }
            if (zw1.Split(c1).Length >= 3)
            {
                string zw2 = zw1.Split(c1)[2];
                zw2 = ltdata.RemoveDoubleSpaceCharacters(zw2);
                erg.z = ltdata.parsedouble(zw2);
            }
            if (zw1.Split(c1).Length >= 4)
            {
                string zw2 = zw1.Split(c1)[3];
                zw2 = ltdata.RemoveDoubleSpaceCharacters(zw2);
                erg.r = ltdata.parsedouble(zw2);
            }
            if (zw1.Split(c1).Length >= 5)
            {
                string zw2 = zw1.Split(c1)[4];
                zw2 = ltdata.RemoveDoubleSpaceCharacters(zw2);
                erg.s = ltdata.parsedouble(zw2);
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

        public Int32? max()
        {
            List<double?> vals = new List<double?>();
            vals.Add(x);
            vals.Add(y);
            vals.Add(z);
 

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
            string temppath = Path.Combine(Path.GetTempPath(), Path.GetTempFileName());
            TextWriter tw = new StreamWriter(temppath);
            tw.Write("blabla");
            tw.Close();
 
 
            FileStream fs = new FileStream(temppath, FileMode.Open);
            Param dl = new Param(fs);
            List<Param> panel = new List<Param>();
            panel.Add(dl);
            csUnit.Assert.AreInstancesOfType(typeof(Param), panel);

        }
    }

}
