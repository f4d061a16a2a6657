/*
 * Event data carrying a text message; Message is settable so OnRaiseCustomEvent can append a
 * timestamp.
 */
using System;


namespace C99ConnectApp
{
    public class CustomEventArgs : EventArgs
    {
        private string msg;

        public CustomEventArgs(string s)
        {
            msg = s;
        }
        public string Message
        {
            get { return msg; }
            set { msg = value; }
        }
    }
}
