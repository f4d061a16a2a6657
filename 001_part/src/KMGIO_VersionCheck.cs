/*
 * Reads the file version of kmgio.dll from the system directory when constructed. IsOK compares
 * the major version with the minimum of 20; when it is older, IsOK writes three error lines to a
 * file log and returns false.
 */
using System;
using System.Runtime.InteropServices; //InteropNamespace for Dll-Functions
using System.IO;
using System.Diagnostics;
using GeneralApp;

namespace C99ConnectApp
{
    public class KMGIO_VersionCheck
    {
        FileVersionInfo kmgioVersionInfo;

        public int Minversion
        {
            get { return minversion; }
        }
        private int minversion = 20;

        public KMGIO_VersionCheck()
        {
            string path = Path.Combine(Environment.SystemDirectory, "kmgio.dll");
            // GetVersionInfo throws FileNotFoundException if the DLL is missing, so construction
            // fails instead of IsOK returning false.
            kmgioVersionInfo = FileVersionInfo.GetVersionInfo(path);
        }

        public string ausgabe()
        {
            // Shows major and minor parts only, for example Version number:21.3 for a file version
            // 21.3.x.y.
            return string.Format("FileName: '{0}'  Version number:{1}.{2}"
                    , kmgioVersionInfo.FileName
                    , kmgioVersionInfo.FileMajorPart
                    , kmgioVersionInfo.FileMinorPart
                    );
        }

        public bool IsOK()
        {
            // Only the major part counts: 19.9 fails, while 20.0 and above pass.
            if (kmgioVersionInfo.FileMajorPart < minversion)
            {
                var filelogger = new FileLogger(LogType.Error, Tools.datapath());
                filelogger.append("Old Version of 'KMGIO.dll' ", LogType.Error);
                filelogger.append(ausgabe(), LogType.Error);
                filelogger.append(string.Format("at least Version {0} needed", minversion), LogType.Error);
                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
