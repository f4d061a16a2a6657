/*
 * Sequential layout keeps the three fields in their declared order in memory.
 */
using System.Runtime.InteropServices;

namespace MaintenanceApp {
    [StructLayout(LayoutKind.Sequential)]
    public struct Maintenance_Report_dataset {
        public string MaintenID;
        public double StatusValue;
        public System.DateTime nextMaintenance;
    }
}
