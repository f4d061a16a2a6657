using System;
using System.Windows.Forms;

namespace MaintenanceApp
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
        }
    }
}
