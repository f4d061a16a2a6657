using System;
using System.IO;
using csUnit;

namespace GeneralApp
{
    /// <summary>
    /// Static helpers for data and application paths, timestamp strings and the language setting
    /// read from the ini file.
    /// </summary>
    public class Tools
    {
        /// <summary>
        /// Data-path 
        /// </summary>
        private static readonly String DataPath = Path.DirectorySeparatorChar == '\\' ? @"c:\zenlelio\obd" : "zenlelio/obd";   // a path without "c:\" elsewhere: Mono reads XML files by URI
        private const String IniFileName = "Maintenance";
        private const String LogBookFileName = "CMMLogBook";

        /// <summary>
        /// CurrentUserName: Returns the current user name
        /// </summary>
        public static String CurrentUserName()
        {
            System.Security.Principal.WindowsIdentity ident = System.Security.Principal.WindowsIdentity.GetCurrent();
            return ident.Name;
        }

        /// <summary>
        /// Create XML formatted date and time string
        /// </summary>
        /// <param name="datetime"></param>
        /// <returns>format 'yyyy-MM-ddTHH:mm:ss'</returns>
        public static string CreateXMLTimestamp(DateTime datetime)
        {
            // Quoted separators are literal, so ':' and '-' do not follow the current culture; no
            // offset or fraction is written, e.g. "2010-02-11T12:23:55".
            string format = "yyyy'-'MM'-'dd'T'HH':'mm':'ss";
            return datetime.ToString(format);
        }

        /// <summary>
        /// Create postgres database formatted date and time string
        /// </summary>
        /// <param name="datetime"></param>
        /// <returns>format 'yyyy'-'MM'-'dd' 'HH':'mm':'ss'.'fff'</returns>
        public static string CreatePGTimestamp(DateTime datetime)
        {
            // Milliseconds are kept, e.g. 11 Feb 2010 12:23:55.123 gives "2010-02-11
            // 12:23:55.123".
            string format = "yyyy'-'MM'-'dd' 'HH':'mm':'ss'.'fff";
            return datetime.ToString(format);
        }

        /// <summary>
        /// Create postgres database formatted date string without time
        /// </summary>
        /// <param name="datetime"></param>
        /// <returns>format 'yyyy'-'MM'-'dd'</returns>
        public static string CreatePGTimestamp_DateOnly(DateTime datetime)
        {
            string format = "yyyy'-'MM'-'dd";
            return datetime.ToString(format);
        }

        /// <summary>
        /// Read XML formatted date and time string
        /// </summary>
        /// <param name="xmlTimestamp">XML formatted timestamp</param>
        /// <returns>'2010-01-01'</returns>
        public static DateTime ReadXMLTimestamp(string xmlTimestamp)
        {
            // On a null or unparsable string TryParse leaves DateTime.MinValue, so callers cannot
            // tell a failure from that date. A string with an offset is converted to local time.
            DateTime dt = new DateTime();  // default value = 1.1.0001
            DateTime.TryParse(xmlTimestamp, out dt);
            return dt;
        }

        /// <summary>
        /// Create a timestamp from assembly version
        /// </summary>
        /// <param name="assemblyversion"></param>
        public static string GetVersionDateTime(string assemblyversion)
        {
            char[] charSeparators = new char[] { '.' };
            // Build is taken as days since 1 Jan 2000 and revision as seconds since midnight
            // divided by two. Fewer than four parts throws IndexOutOfRangeException, a non-number
            // throws FormatException.
            string strdays = assemblyversion.Split(charSeparators)[2];
            string strsecondsavailable = assemblyversion.Split(charSeparators)[3];
            String strVersion;

            DateTime VersionTime = new DateTime(2000, 1, 1);
            VersionTime = VersionTime.AddDays(Double.Parse(strdays));
            // Example: "1.2.3650.21600" gives 2000-01-01 plus 3650 days = 2009-12-29 and 43200 s =
            // 12:00:00, so "1.2  :  2009-12-29 12:00:00" when no daylight saving applies.
            VersionTime = VersionTime.AddSeconds(Double.Parse(strsecondsavailable) * 2.0);

            // The computed time is moved one hour forward when it falls within the local daylight
            // saving period.
            if (TimeZone.IsDaylightSavingTime(VersionTime, TimeZone.CurrentTimeZone.GetDaylightChanges(VersionTime.Year)))
            {
                VersionTime = VersionTime.AddHours(1.0);
            }
            strVersion = String.Format("{0}.{1}  :  {2}-{3}-{4} {5}:{6}:{7}", assemblyversion.Split(charSeparators)[0], assemblyversion.Split(charSeparators)[1], VersionTime.Year.ToString("0000"), VersionTime.Month.ToString("00"), VersionTime.Day.ToString("00"), VersionTime.Hour.ToString("00"), VersionTime.Minute.ToString("00"), VersionTime.Second.ToString("00"));
            return strVersion;

        }

        public static String datapath()
        {
            return DataPath;
        }

        /// <summary>
        /// Name and path of the data-history file
        /// </summary>
        public static string xmlpath_DataHistory()
        {
            return Path.Combine(DataPath, String.Format("{0}.xml", "CMMDataHistory"));
        }

        public static String AppDirectory()
        {
            // Directory the application was loaded from, not the working directory; the XSD files
            // are looked up here, while the XML data lives under DataPath.
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>
        /// Name and path of the data-history XSD file
        /// </summary>
        public static string xsdpath_DataHistory()
        {
            return Path.Combine(AppDirectory(), String.Format("{0}.xsd", "CMMDataHistory"));
        }

        public static string inipath()
        {
            return Path.Combine(DataPath, String.Format("{0}.ini", IniFileName));
        }

        /// <summary>
        /// Name and path of the CMMLogBook file
        /// </summary>
        public static string xmlpath_LogBook()
        {
            return Path.Combine(DataPath, String.Format("{0}.xml", LogBookFileName));
        }

        /// <summary>
        /// Name and path of the CMMLogBook-XSD file
        /// </summary>
        public static string xsdpath_LogBook()
        {
            return Path.Combine(AppDirectory(), String.Format("{0}.xsd", LogBookFileName));
        }

        /// <summary>
        /// Name and path of the actual Maintenance_definition-file
        /// </summary>
        public static string xmlpath_Maintenance_definition()
        {
            return Path.Combine(DataPath, String.Format("{0}.xml", "Maintenance_definition"));
        }

        /// <summary>
        /// Name and path of the version of the Maintenance_definition-file the app shall use
        /// </summary>
        public static string xsdpath_Maintenance_definition()
        {
            return Path.Combine(AppDirectory(), String.Format("{0}.xsd", "Maintenance_definition"));
        }

        /// <summary>
        /// Get current Language (change it at Maintenance/Configuration/Language)
        /// </summary>
        /// <returns>language like "English"</returns>
        public static LanguageType CurrentLanguage()
        {
            // Enum.Parse is case-sensitive and throws unless the stored value is exactly the name
            // of a LanguageType member.
            string lang = new IniFile(Tools.inipath()).IniReadValue("culturalsettings", "language");
            return (LanguageType)Enum.Parse(typeof(LanguageType), lang);
        }
    }

    [TestFixture]
    public class Tools_tests
    {
        [Test]
        public void ReadXMLTimestamp_01()
        {
            DateTime dt_t = Tools.ReadXMLTimestamp("2010-02-11T12:23:55+01:00"); // local
            DateTime dt_e = new DateTime(2010, 2, 11, 12, 23, 55);  // this is supposed to be local time          
            Assert.Equals(dt_e, dt_t);
        }

        [Test]
        public void ReadXMLTimestamp_02()
        {
            DateTime dt_t = Tools.ReadXMLTimestamp("2010-02-11T12:23:55");
            DateTime dt_e = new DateTime(2010, 2, 11, 12, 23, 55);
            Assert.Equals(dt_e, dt_t);
        }

        [Test]
        public void CreateXMLTimestamp()
        {
            string dt_t = Tools.CreateXMLTimestamp(new DateTime(2010, 2, 11, 12, 23, 55));
            string dt_e = "2010-02-11T12:23:55";
            Assert.Equals(dt_e, dt_t);
        }

        [Test]
        public void CreatePGTimestamp()
        {
            string dt_t = Tools.CreatePGTimestamp(new DateTime(2010, 2, 11, 12, 23, 55, 123));
            string dt_e = "2010-02-11 12:23:55.123";
            Assert.Equals(dt_e, dt_t);
        }
    }
}
