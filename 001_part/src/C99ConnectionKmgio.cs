/*
 * Drives a measuring controller through kmgio.dll, which is loaded at runtime from the system
 * directory. Each public action loads the library, opens a connection and calls the DLL's exports
 * through delegates resolved with GetProcAddress. It sends text commands or a licence call,
 * reports the replies through RaiseCustomEvent (licence checks also use
 * RaiseCustomEventLicStatus), and then frees the library. The constructor builds the connection
 * string and runs the DLL version check once; most actions are skipped when that check failed.
 * ConnectionOpen must run before interface_writeRead, validateapplication, pDll or
 * ConnectionHandle are used, because it is the code that sets them.
 */
using System;
using System.Text;
using System.Runtime.InteropServices; //InteropNamespace for Dll-Functions
using System.IO;
using System.Windows.Forms;
using GeneralApp;
using System.Diagnostics;


namespace C99ConnectApp
{
    public class C99ConnectionKmgio
    {

        // Event delegate
        public event EventHandler<CustomEventArgs> RaiseCustomEvent;
        public event EventHandler<CustomEventArgsLicenceStatus> RaiseCustomEventLicStatus;

        /// <summary>
        /// Delegate signatures for the unmanaged exports use the cdecl convention, and string
        /// arguments are marshalled as ANSI char pointers.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int InterfaceOpen([MarshalAs(UnmanagedType.LPStr)] string connstring);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate string InterfaceWriteRead(int handle, [MarshalAs(UnmanagedType.LPStr)] string writeString);

        /// <summary>
        /// Returns a status code; Action_IsValidLicence treats 1 as an invalid licence and any
        /// other value as valid.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate ushort ValidateApplication( [MarshalAs(UnmanagedType.LPStr)] string Appname, [MarshalAs(UnmanagedType.LPStr)] string action);

        string conntxt;
        /// <summary>
        /// Returned by InterfaceOpen and passed to every InterfaceWriteRead call of the same
        /// action.
        /// </summary>
        int ConnectionHandle;
        private const string APPNAME = "MAINTEN";
        InterfaceWriteRead interface_writeRead;
        ValidateApplication validateapplication;


        /// <summary>
        /// Captured once in the constructor; ConnectionOpen, ConnectionClose and most actions do
        /// nothing when it is false.
        /// </summary>
        bool KMGIOVersionIsOK;

        public C99ConnectionKmgio(string ip)
        {
            // For an address argument ip the result is "TCP,ip,4712", meaning a TCP connection to
            // port 4712.
            conntxt = string.Format("TCP,{0},4712", ip);

            KMGIO_VersionCheck kmgio = new KMGIO_VersionCheck();
            KMGIOVersionIsOK = kmgio.IsOK();
        }
       
        /// <summary>
        /// Frees the module that ConnectionOpen loaded; both methods use the same version guard, so
        /// a library is freed only when one was loaded.
        /// </summary>
        private void ConnectionClose()
        {
            if (KMGIOVersionIsOK)
            {
                kernel32Methods.FreeLibrary(pDll);
            }
        }
        /// <summary>
        /// Module handle from LoadLibrary, replaced on every ConnectionOpen and read by
        /// ConnectionClose and LicenceInfo.
        /// </summary>
        nint pDll;

        /// <summary>
        /// Reloads the DLL and resolves the three exports on every call, so each action works on a
        /// freshly loaded module.
        /// </summary>
        private void ConnectionOpen()
        {
            if (KMGIOVersionIsOK)
            {
            string path = Path.Combine(Environment.SystemDirectory, "kmgio.dll");
            pDll = kernel32Methods.LoadLibrary(path);
            nint openAddr = kernel32Methods.GetProcAddress(pDll, "InterfaceOpen");
            nint writeReadAddr = kernel32Methods.GetProcAddress(pDll, "InterfaceWriteRead");
            
            InterfaceOpen interface_open = (InterfaceOpen)Marshal.GetDelegateForFunctionPointer(openAddr, typeof(InterfaceOpen));
            interface_writeRead = (InterfaceWriteRead)Marshal.GetDelegateForFunctionPointer(writeReadAddr, typeof(InterfaceWriteRead));

            nint validateapladdr = kernel32Methods.GetProcAddress(pDll, "ValidateApplication");
            validateapplication = (ValidateApplication)Marshal.GetDelegateForFunctionPointer(validateapladdr, typeof(ValidateApplication));
            
            // The handle is preset to -99 and then replaced by whatever InterfaceOpen returns for
            // conntxt.
            ConnectionHandle = -99;
            ConnectionHandle = interface_open(conntxt);
            }
        }

        public void Action_SetTime()
        {
            if (KMGIOVersionIsOK)
            {
                ConnectionOpen();

                System.DateTime dt = System.DateTime.Now;
                // Each field is padded to two digits, and the year is sent minus 2000, so it stays
                // two digits only for years 2000 to 2099.
                string comandString = string.Format("D35,{0:00},{1:00},{2:00},{3:00},{4:00},{5:00}"
                    , dt.Day, dt.Month, dt.Year - 2000, dt.Hour, dt.Minute, dt.Second);

                // The controller's reply text is passed unchanged into the event message.
                string allparamst = interface_writeRead(ConnectionHandle, comandString);
                
                OnRaiseCustomEvent(new CustomEventArgs(string.Format("C99 Clock set to:{0}", allparamst)));

                ConnectionClose();
            }
        }

        /// <summary>
        /// Unlike the other actions this has no version guard, and it resolves ValidateApplication
        /// into a local delegate instead of using the field.
        /// </summary>
        public void LicenceInfo()
        {
            string Action = "showLicInfo";
            ConnectionOpen();

            nint validateapladdr = kernel32Methods.GetProcAddress(pDll, "ValidateApplication");
            ValidateApplication validateapplication = (ValidateApplication)Marshal.GetDelegateForFunctionPointer(validateapladdr, typeof(ValidateApplication));
            validateapplication(APPNAME, Action);

            ConnectionClose();
        }

        public void Action_DeleteLicence()
        {
            if (KMGIOVersionIsOK)
            {
                string Action = "makeInvalid";
                ConnectionOpen();
                validateapplication(APPNAME, Action);
                ConnectionClose();
            }
        }

        public void Action_LicenceRenew()
        {
            if (KMGIOVersionIsOK)
            {
                // An empty action string is passed to ValidateApplication; validity is then
                // re-read through Action_IsValidLicence, which opens its own connection.
                string Action = "";
                ConnectionOpen();
                validateapplication(APPNAME, Action);
                ConnectionClose();
                Action_IsValidLicence();
            }
        }

        public void Action_IsValidLicence()
        {
            if (KMGIOVersionIsOK)
            {
                string Action = "hideMessage";
                ConnectionOpen();
                // The connection is closed before the result is evaluated, because only the
                // returned code is needed afterwards.
                ushort result = validateapplication(APPNAME, Action);
                ConnectionClose();
                bool isvalid;
                if (result == 1)
                {
                    isvalid = false;
                }
                else
                {
                    isvalid = true;
                }
                // Both events are raised: a readable text for the message log and a flag for
                // subscribers that track licence state.
                OnRaiseCustomEvent(new CustomEventArgs(string.Format("Licence is :'{0}'", isvalid)));
                OnRaiseCustomEventArgLicenceStatus(new CustomEventArgsLicenceStatus(isvalid));
            }
        }

        //Action_KMGIO_Info
        public void Action_KMGIO_Info()
        {
            // The file version details are reported even when the version check failed; only the
            // controller queries below depend on it.
            FileVersionInfo myFileVersionInfo;
            string path = Path.Combine(Environment.SystemDirectory, "kmgio.dll");
            myFileVersionInfo = FileVersionInfo.GetVersionInfo(path);
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(string.Format("Path:'{0}'", path));
            sb.AppendLine(string.Format("CompanyName:'{0}'", myFileVersionInfo.CompanyName));
            sb.AppendLine(string.Format("FileName:'{0}'", myFileVersionInfo.FileName));
            sb.AppendLine(string.Format("FileVersion:'{0}'", myFileVersionInfo.FileVersion));
            sb.AppendLine(string.Format("OriginalFilename:'{0}'", myFileVersionInfo.OriginalFilename));
            sb.AppendLine(string.Format("ProductName:'{0}'", myFileVersionInfo.ProductName));
            OnRaiseCustomEvent(new CustomEventArgs(sb.ToString()));

            if (KMGIOVersionIsOK)
            {
                ConnectionOpen();
                string ausgabe;
                // Each sfmt query is sent separately on the same handle, and each reply is raised
                // as its own event.
                ausgabe = interface_writeRead(ConnectionHandle, "sfmt(#cmmTypeNumber)");
                OnRaiseCustomEvent(new CustomEventArgs(ausgabe));

                ausgabe = interface_writeRead(ConnectionHandle, "sfmt(#operatingSystem)");
                OnRaiseCustomEvent(new CustomEventArgs(ausgabe));

                ausgabe = interface_writeRead(ConnectionHandle, "sfmt(#ncVersion)");
                OnRaiseCustomEvent(new CustomEventArgs(ausgabe));

                ConnectionClose();
            }
        }


        protected virtual void OnRaiseCustomEvent(CustomEventArgs e)
        {
            // Copying the event to a local keeps the null check and the call on the same
            // subscriber list.
            EventHandler<CustomEventArgs> handler = RaiseCustomEvent;


            // Event will be null if there are no subscribers
            if (handler != null)
            {
                // Format the string to send inside the CustomEventArgs parameter
                e.Message += string.Format(" at {0}", DateTime.Now.ToString());

                // Use the () operator to raise the event.
                handler(this, e);
            }
        }
        /// <summary>
        /// Unlike OnRaiseCustomEvent, this adds no timestamp, because the arguments carry only a
        /// flag.
        /// </summary>
        protected virtual void OnRaiseCustomEventArgLicenceStatus(CustomEventArgsLicenceStatus e)
        {
            EventHandler<CustomEventArgsLicenceStatus> handler = RaiseCustomEventLicStatus;


            // Event will be null if there are no subscribers
            if (handler != null)
            {
                // Use the () operator to raise the event.
                handler(this, e);
            }
        }
    }
}
