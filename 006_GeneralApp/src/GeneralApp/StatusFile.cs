using System;
using System.Text;
using System.Collections.Generic;
using System.IO;
using csUnit;

namespace GeneralApp
{
    /// <summary>
    /// Status-File handling class: writes status messages to a daily status-file per serial number
    /// Usage:
    /// StatusFile status = new StatusFile(path, sernr);
    /// 
    /// - use append to write a message to the status-file
    /// </summary>
    public class StatusFile : BasicLogFile
    {
        /// <summary>
        /// Becomes the prefix of the file name, so it must hold only characters valid in a file
        /// name.
        /// </summary>
        private String sernr;

        /// <summary>
        /// Parametrisierter Konstruktor
        /// </summary>
        /// <param name="sernr">serial number used in the file name</param>
        public StatusFile(String LOGSUBPATH, String sernr) : base(LOGSUBPATH, "STATUS")
        {
            this.sernr = sernr;

            // Each new instance discards any status already written today for this serial number
            // and starts with an empty file.
            if (File.Exists(this.filepathname(DateTime.Now)))
            {
                File.Delete(this.filepathname(DateTime.Now));
            }
            File.Create(this.filepathname(DateTime.Now)).Close();
        }

        /// <summary>
        /// Get name of log-file
        /// </summary>
        private string filename(DateTime dt)
        {
            // Format indexes are swapped: serial first, then date, e.g. "A1" on 11 Feb 2010 gives
            // "A1_Status_2010_02_11.txt".
            return String.Format("{1}_Status_{0:yyyy_MM_dd}.txt", dt, sernr);
        }

        /// <summary>
        /// Get name of log-file
        /// </summary>
        private string filepathname(DateTime dt)
        {
            return Path.Combine(this.logDirectory, this.filename(dt));
        }

        /// <summary>
        /// Get name of log-file
        /// </summary>
        public String get_filepathname()
        {
            return this.filepathname(DateTime.Now);
        }

        /// <summary>
        /// Get name of log-file
        /// </summary>
        public String get_filename()
        {
            return this.filename(DateTime.Now);
        }

        /// <summary>
        /// Add a log message to log-file
        /// </summary>
        /// <param name="message"></param>
        public void append(string message)
        {
            // Append mode creates the file if missing, so after midnight a new day file starts
            // without the constructor's reset. Exceptions are not caught and reach the caller.
            StreamWriter sw = new StreamWriter(get_filepathname(), true, Encoding.UTF8);
            sw.WriteLine(message);
            sw.Flush();
            sw.Close();
        }
    }

    [TestFixture]
    public class StatusFile_tests
    {
        [Test]
        public void constructor()
        {
            String dir = System.IO.Path.GetTempPath();
            String sernr = "sernr";
            StatusFile fl = new StatusFile(dir, sernr);
            List<StatusFile> lst = new List<StatusFile>();
            lst.Add(fl);
            csUnit.Assert.AreInstancesOfType(typeof(StatusFile), lst);
        }
    }
}
