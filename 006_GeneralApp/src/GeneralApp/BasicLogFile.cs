/*
 * Builds the directory that derived log classes write into, and supplies two static helpers that
 * return multi-line text blocks for a log header. sysinfo describes the running program, user,
 * machine and operating system, and kmgioInfo describes the version resource of one DLL in the
 * system directory. Their flags add a fixed run of spaces to each line so the block lines up under
 * timestamped log lines. FileLogger writes both blocks, in that order, when it creates a new daily
 * file.
 */
using System;
using System.Reflection;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace GeneralApp
{
    public abstract class BasicLogFile
    {
        /// <summary>
        /// Set once by the constructor; derived classes combine it with their own file names.
        /// </summary>
        public string logDirectory;

        /// <summary>
        /// Parametrisierter Konstruktor
        /// </summary>
        /// <param name="LOGSUBPATH">b.b. "C:/Zenlelio/OBD"</param>
        /// <param name="LogSubDirname">b.b. "STATUS"</param>
        public BasicLogFile(string LOGSUBPATH, string LogSubDirname)
        {
            this.logDirectory = Path.Combine(LOGSUBPATH, LogSubDirname);

            // CreateDirectory also builds any missing parent folders, so a base path that does not
            // exist yet is created in full.
            if (!Directory.Exists(this.logDirectory))
            {
                Directory.CreateDirectory(logDirectory);
            }
        }

        /// <summary>
        /// Gathers system information
        /// Benutzername, pc Name, Betriebssystem, ...
        /// </summary>
        public static String sysinfo(bool writetime)
        {
            // GetEntryAssembly can return null, so every line that uses the assembly is guarded
            // and is left out in that case.
            Assembly assembly = Assembly.GetEntryAssembly();
            StringBuilder strb = new StringBuilder();
            String tabs = "";
            if (writetime)
            {
                DateTime dt = DateTime.Now;
                if (assembly != null)
                    strb.AppendLine(String.Format("{0:HH:mm:ss,fff} Program:{1}", dt, assembly.ToString()));

                // These 13 spaces match the width of the "HH:mm:ss,fff " prefix on the first line,
                // so the later lines line up under the text that follows the timestamp.
                tabs = "             ";
            }
            else
            {
                // tabs is still empty on this branch, so the whole block is written without an
                // indent and without a time.
                if (assembly != null)
                    strb.AppendLine(String.Format("{0}Program:{1}", tabs, assembly.ToString()));
            }
            if (assembly != null)
                strb.AppendLine(String.Format("{0}revision:{1}", tabs, assembly.GetName().Version));

            strb.AppendLine(String.Format("{0}App Directory:{1}", tabs, Tools.AppDirectory()));
            strb.AppendLine(String.Format("{0}username:{1}", tabs, Environment.UserName));
            strb.AppendLine(String.Format("{0}WorkingSet:{1}", tabs, Environment.WorkingSet));
            strb.AppendLine(String.Format("{0}ComputerName:{1}", tabs, Environment.MachineName));
            if (assembly != null)
            {
                // GetVersionDateTime reads the third version field as days after 2000-01-01 and
                // the fourth as two-second units. For example, 1.2.10.1800 gives "1.2  :
                // 2000-01-11 01:00:00", with one hour added if that moment falls in daylight
                // saving time.
                string version = Tools.GetVersionDateTime(assembly.GetName().Version.ToString());
                strb.AppendLine(String.Format("{0}Version:{1}", tabs, version));
            }

            // The separator starts the operating system section; its values come from OSInfo.
            strb.AppendLine(String.Format("{0}------------------------------", tabs));
            strb.AppendLine(String.Format("{0}Operation System Information", tabs));
            strb.AppendLine(String.Format("{0}Name:   {1}", tabs, OSInfo.Name));
            strb.AppendLine(String.Format("{0}Edition:{1}", tabs, OSInfo.Edition));
            strb.AppendLine(String.Format("{0}Platform:{1}", tabs, OSInfo.Platform()));
            strb.AppendLine(String.Format("{0}App Bits:   {1}", tabs, OSInfo.Bits));

            return strb.ToString();
        }

        /// <summary>
        /// Gathers version information of the kmgio.dll in the system directory
        /// </summary>
        public static String kmgioInfo(bool AddTab)
        {
            StringBuilder strb = new StringBuilder();
            String tabs = "";
            // Same indent as sysinfo, so this block lines up with it when both go into one file
            // header.
            if (AddTab)
                tabs = "             ";

            string filename = Path.Combine(Environment.SystemDirectory, "kmgio.dll");

            strb.AppendLine(String.Format("{0}------------------------------", tabs));
            // If the DLL is missing, a single notice line goes between the two separators and no
            // exception is thrown.
            if (File.Exists(filename))
            {
                // Version fields that are not set in the resource show as empty quotes.
                FileVersionInfo fileinfo = FileVersionInfo.GetVersionInfo(filename);
                strb.AppendLine(String.Format("{0}Path:'{1}'", tabs, filename));
                strb.AppendLine(String.Format("{0}CompanyName:'{1}'", tabs, fileinfo.CompanyName));
                strb.AppendLine(String.Format("{0}FileName:'{1}'", tabs, fileinfo.FileName));
                strb.AppendLine(String.Format("{0}FileVersion:'{1}'", tabs, fileinfo.FileVersion));
                strb.AppendLine(String.Format("{0}OriginalFilename:'{1}'", tabs, fileinfo.OriginalFilename));
                strb.AppendLine(String.Format("{0}ProductName:'{1}'", tabs, fileinfo.ProductName));
            }
            else
            {
                strb.AppendLine(String.Format("{0}No KMGIO.Dll File does not exist:'{1}'", tabs, filename));
            }
            strb.AppendLine(String.Format("{0}------------------------------", tabs));
            return strb.ToString();
        }
    }
}
