/*
 * Declares kernel32 imports that load kmgio.dll at runtime, look up its exports by name and unload
 * it.
 */
using System;
using System.Runtime.InteropServices; //InteropNamespace for Dll-Functions
using System.Windows.Forms;


namespace C99ConnectApp
{
        public static class kernel32Methods
        {
            [DllImport("kernel32.dll")]
            public static extern nint LoadLibrary(string dllToLoad);

            [DllImport("kernel32.dll")]
            public static extern nint GetProcAddress(nint hModule, string procedureName);

            [DllImport("kernel32.dll")]
            public static extern bool FreeLibrary(nint hModule);
        }
}
