/*
 * Event data carrying a read-only licence validity flag, fixed once by the constructor for
 * subscribers.
 */
using System;


namespace C99ConnectApp
{
    public class CustomEventArgsLicenceStatus : EventArgs
    {
        private bool is_valid;

        public CustomEventArgsLicenceStatus(bool status)
        {
            is_valid = status;
        }

        public bool IsValid
        {
            get { return this.is_valid; }
        }

    }
}
