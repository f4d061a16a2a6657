/*
 * Shared enums, a delegate and structs for the maintenance application. DataHistoryDataType
 * selects which part of a data history entry GetLastData returns, for example TIMESTAMP.
 */
using System;

namespace MaintenanceApp
{
    #region Enums

    public enum Workflow_type
    {
        NONE,
        EMAIL
    }

    public enum Maintenanc_Domain_type
    {
        Zenlelio,
        Customer
    }

    public enum FormulaReturnType
    {
        Interval,
        Number,
        Action
    }

    #endregion


    #region Delegates

    public delegate void ChangedEventHandler(object sender, EventArgs e);

    #endregion


    #region Structs

    public struct historydata
    {
        public string MaintenID;
        public string Event;
        public string DateTime;
        public string SerialNumber;
        public string ltdata;
    }

    // Needed for the data history to check the collision value
    public enum DataHistoryDataType
    {
        /// <summary>
        /// Explicit values start at 1, so the default value 0 matches no member.
        /// </summary>
        LTDATA      = 1,
        COLLISION   = 2,
        TIMESTAMP   = 3
    }

    #endregion

}
