/*
 * Reports the operating system's version string and version number, whether the system is 64-bit,
 * and the bit width of the running process.
 */
using System;

namespace GeneralApp
{
    /// <summary>
    /// Information about the running operating system
    /// </summary>
    public static class OSInfo
    {
        public static string Name
        {
            get { return Environment.OSVersion.VersionString; }
        }

        public static string Edition
        {
            get { return Environment.OSVersion.Version.ToString(); }
        }

        public static string Platform()
        {
            return Environment.Is64BitOperatingSystem ? "64 Bit" : "32 Bit";
        }

        /// <summary>
        /// A 32-bit process on a 64-bit system gives 32 here, while Platform() reports 64 Bit.
        /// </summary>
        public static int Bits
        {
            get { return IntPtr.Size * 8; }
        }
    }
}
