using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Collections.Generic;
using csUnit;

namespace GeneralApp
{
    /// <summary>
    /// Log-File handling class: appends log messages to a daily log-file
    /// Usage:
    /// FileLogger logger = new FileLogger(level, path);
    /// 
    /// - use append to write a message to the log-file (messages below the log-level are discarded)
    /// </summary>
    public class FileLogger : BasicLogFile
    {
        /// <summary>
        /// Messages are written when their level is at or above this value, since append compares
        /// with &gt;=.
        /// </summary>
        private LogType loglevel;       // > loglevel displayed

        /// <summary>
        /// Parametrisierter Konstruktor
        /// </summary>
        /// <param name="level">minimum log-level written</param>
        public FileLogger(LogType level, String LOGSUBPATH) : base(LOGSUBPATH, "LOG")
        {
            this.loglevel = level;
        }

        /// <summary>
        /// Get name of log-file
        /// </summary>
        private string filepathname(DateTime dt)
        {
            // One file per local calendar day, e.g. 11 Feb 2010 gives "2010_02_11.log".
            String strfilename = String.Format("{0:yyyy_MM_dd}.log", dt);
            return Path.Combine(this.logDirectory, strfilename);
        }

        /// <summary>
        /// Get name of log-file
        /// </summary>
        public String get_filepathname()
        {
            // Evaluated on every append, so messages after midnight go to the next day's file.
            return this.filepathname(DateTime.Now);
        }

        /// <summary>
        /// Add a log message to log-file
        /// </summary>
        /// <param name="message"></param>
        public void append(string message, LogType level)
        {
            if (level >= this.loglevel)
            {
                // Taken before the file check so the line carries the time of the call.
                DateTime dt = System.DateTime.Now;
                string filepathname = this.get_filepathname();

                // Only this overload writes the system and kmgio header into a new day file; the
                // StackFrame overload creates it empty.
                if (!File.Exists(filepathname))
                {
                    // Create file if it doesn't exist
                    StreamWriter sw = File.CreateText(filepathname);
                    // Creation and header are outside the try, so an IO error here propagates to
                    // the caller, while failures of the write below only reach the console.
                    sw.Write(BasicLogFile.sysinfo(true));
                    sw.Write(BasicLogFile.kmgioInfo(true));
                    sw.Close();
                }
                try
                {
                    StreamWriter sw = new StreamWriter(filepathname, true, Encoding.UTF8);
                    // The level is padded left-aligned to five characters so that messages start
                    // in the same column.
                    sw.WriteLine(String.Format("{0:HH:mm:ss,fff} {1,-5} {2}", dt, level, message));   // 'insert' mode, not overwrite
                    sw.Flush();
                    sw.Close();
                }
                catch (Exception e)
                {
                    // The exception is swallowed after printing and the message is not in the
                    // file.
                    Console.WriteLine(e.Message);
                }
            }
        }

        /// <summary>
        /// Add a log message to log-file
        /// </summary>
        /// <param name="message"></param>
        /// <param name="caller">Caller: File, Function, Line </param>
        public void append(string message, LogType level, StackFrame caller)
        {
            if (level < this.loglevel) return;
            DateTime dt = System.DateTime.Now;
            string filepathname = this.get_filepathname();

            if (!File.Exists(filepathname))
            {
                // Create file if it doesn't exist
                File.CreateText(filepathname).Close();
            }
            try
            {
                StreamWriter sw = File.AppendText(filepathname);
                // GetFileName and GetFileLineNumber give null and 0 when no debug symbols are
                // available.
                sw.WriteLine(String.Format("{0:HH:mm:ss,fff} {1,-5} Filename:    {2}", dt, level, caller.GetFileName()));	        // 'insert' mode, not overwrite
                // Nineteen spaces match "HH:mm:ss,fff", the five-character level and the two
                // separating spaces, so the fields line up under the first line.
                sw.WriteLine(String.Format("                   Functionname:   {0}", caller.GetMethod()));
                sw.WriteLine(String.Format("                   Line        :   {0}", caller.GetFileLineNumber()));
                sw.WriteLine(String.Format("                   Msg         :   {0}", message));
                sw.Flush();
                sw.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }

    [TestFixture]
    public class FileLogger_tests
    {
        [Test]
        public void constructor()
        {
            // The constructor creates C:\Zenlelio\OBD\LOG as a side effect.
            String dir = @"C:\Zenlelio\OBD";
            FileLogger fl = new FileLogger(LogType.ALL, dir);
            List<FileLogger> lst = new List<FileLogger>();
            lst.Add(fl);
            csUnit.Assert.AreInstancesOfType(typeof(FileLogger), lst);
        }

        [Test]
        public void get_filepathname()
        {
            String dir = Path.GetTempPath();
            FileLogger fl = new FileLogger(LogType.ALL, dir);
            string strexpect = String.Format("{0:yyyy_MM_dd}.log", DateTime.Now);
            string expect = Path.Combine(dir, "LOG");
            expect = Path.Combine(expect, strexpect);
            csUnit.Assert.Equals(expect, fl.get_filepathname());
        }
    }
}
