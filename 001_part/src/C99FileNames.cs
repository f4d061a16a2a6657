/*
 * Builds the relative paths of the controller's data files under BC/KMG with Path.Combine, and
 * supplies wildcard patterns for error and temperature files. The methods are layered: cmm is the
 * root, logpath and paramspath extend it, and the file and folder methods extend those, so
 * changing one base method moves everything beneath it. The test fixture checks the Windows
 * backslash forms of these paths. Every path test is ignored because Path.Combine uses another
 * separator on other platforms; only the two filter tests run.
 */
using System;
using GeneralApp;using csUnit;
using System.IO;

namespace C99ConnectApp
{
    public static class C99FileNames
    {

        public static string cmm()
        {
            // Root of all other paths; no drive or leading separator, so results are relative to
            // whatever base the caller combines them with.
            return Path.Combine("BC", "KMG");
        }

        public static string config_kmg()
        {
            return Path.Combine(cmm(), "CONFIG.KMG");
        }

        public static string logpath()
        {
            return Path.Combine(cmm(), "LOG");
        }

        public static string paramspath()
        {
            return Path.Combine(cmm(), "PARAMS");
        }

        public static string ltdata_0()
        {
            // LT_DATA0 to LT_DATA2 share the LOG folder and differ only in the digit.
            return Path.Combine(logpath(), "LT_DATA0.DAT");
        }
        
        public static string ltdata_1()
        {
            return Path.Combine(logpath(), "LT_DATA1.DAT");
        }

        public static string ltdata_2()
        {
            return Path.Combine(logpath(), "LT_DATA2.DAT");
        }
        
        public static string param_kmg()
        {
            return Path.Combine(paramspath(), "PARAM.KMG");
        }

        public static string errorpath()
        {
            // ERROR and THERMAL are subfolders of LOG, one level deeper than the LT_DATA files.
            return Path.Combine(logpath(), "ERROR");
        }

        public static string temperaturepath()
        {
            return Path.Combine(logpath(), "THERMAL");
        }

        public static string errorfileFilter()
        {
            // As a file search pattern, this matches names starting with E000 followed by up to
            // five further characters and any extension, since ? matches zero or one character in
            // .NET.
            return "E000?????.*";
        }

        public static string temperaturefileFilter()
        {
            // Same shape as errorfileFilter but with the T prefix for temperature files.
            return "T000?????.*";
        }
    }

    [TestFixture]
    public class C99FileNames_tests
    {
        [Ignore("Windows only: expects backslash paths, Path.Combine joins with / elsewhere")]
        [Test]
        public void config_kmg()
        {
            // The expected string is the Windows form, BC\KMG\CONFIG.KMG, built from cmm plus the
            // file name.
            Assert.Equals(@"BC\KMG\CONFIG.KMG", C99FileNames.config_kmg());
        }

        [Ignore("Windows only: expects backslash paths, Path.Combine joins with / elsewhere")]
        [Test]
        public void logpath()
        {
            Assert.Equals(@"BC\KMG\LOG", C99FileNames.logpath());
        }

        [Ignore("Windows only: expects backslash paths, Path.Combine joins with / elsewhere")]
        [Test]
        public void paramspath()
        {
            Assert.Equals(@"BC\KMG\PARAMS", C99FileNames.paramspath());
        }

        [Ignore("Windows only: expects backslash paths, Path.Combine joins with / elsewhere")]
        [Test]
        public void ltdata_0()
        {
            Assert.Equals(@"BC\KMG\LOG\LT_DATA0.DAT", C99FileNames.ltdata_0());
        }
     
        [Ignore("Windows only: expects backslash paths, Path.Combine joins with / elsewhere")]
        [Test]
        public void ltdata_1()
        {
            Assert.Equals(@"BC\KMG\LOG\LT_DATA1.DAT", C99FileNames.ltdata_1());
        }
     
        [Ignore("Windows only: expects backslash paths, Path.Combine joins with / elsewhere")]
        [Test]
        public void ltdata_2()
        {
            Assert.Equals(@"BC\KMG\LOG\LT_DATA2.DAT", C99FileNames.ltdata_2());
        }
        
        [Ignore("Windows only: expects backslash paths, Path.Combine joins with / elsewhere")]
        [Test]
        public void param_kmg()
        {
            Assert.Equals(@"BC\KMG\PARAMS\PARAM.KMG", C99FileNames.param_kmg());
        }

        [Ignore("Windows only: expects backslash paths, Path.Combine joins with / elsewhere")]
        [Test]
        public void errorpath()
        {
            Assert.Equals(@"BC\KMG\LOG\ERROR", C99FileNames.errorpath());
        }

        [Ignore("Windows only: expects backslash paths, Path.Combine joins with / elsewhere")]
        [Test]
        public void temperaturepath()
        {
            Assert.Equals(@"BC\KMG\LOG\THERMAL", C99FileNames.temperaturepath());
        }

        /// <summary>
        /// The filter tests carry no Ignore attribute because the patterns contain no path
        /// separators and do not depend on the platform.
        /// </summary>
        [Test]
        public void errorfileFilter()
        {
            Assert.Equals(@"E000?????.*", C99FileNames.errorfileFilter());
        }

        [Test]
        public void temperaturefileFilter()
        {
            Assert.Equals(@"T000?????.*", C99FileNames.temperaturefileFilter());
        }
    }
}
