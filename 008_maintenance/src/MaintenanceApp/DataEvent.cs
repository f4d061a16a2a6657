using System;
using System.Collections.Generic;

namespace MaintenanceApp
{
    /// <summary>
    /// Helper Class to bundle data event tasks
    /// </summary>
    public class DataEvent
    {
        public string eventname;
        ///<value>timestamp</value>
        public DateTime datetime;
        public string ltdataraw;

        public string collraw;

        /// <summary>
        /// Until assigned, datetime holds the fixed default set here rather than DateTime.MinValue,
        /// so code that tests for an unset timestamp must compare against this value.
        /// </summary>
        public DataEvent()
        {
            datetime = new DateTime(2000, 1, 1);
        }//class constructor
    }//class dataevent

    //------------------------------ unit tests ------------------------------

    /// <summary>
    /// unit tests for dataevent
    /// </summary>
    [csUnit.TestFixture]
    public class DataEvent_tests
    {
        [csUnit.Test]
        public void constructor()
        {
            DataEvent dataevent = new DataEvent();

            ///Expected
            List<DataEvent> candidatedata = new List<DataEvent>();
            candidatedata.Add(dataevent);
            // Checks only that construction succeeds and yields a DataEvent; no field values are
            // asserted.
            csUnit.Assert.AreInstancesOfType(typeof(DataEvent), candidatedata);
        }//constructor
    }//unit tests
}//namespace
