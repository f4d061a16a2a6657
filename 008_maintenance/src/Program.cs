using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using GeneralApp;

namespace MaintenanceApp
{
    public static class Program
    {
        /// <summary>
        /// starts the OBD Maintenance Wizard once
        /// </summary>
        [STAThread]
        static void Main()
        {
            bool created;
            using (Mutex mutex = new Mutex(true, Constants.AppMutex(), out created))
            {
                if (!created) return;
                InstallDefaults();
                Application.EnableVisualStyles();
                Application.Run(new MainForm());
            }
        }

        /// <summary>
        /// copies each shipped default data file that Tools.datapath() lacks and signs it, as an installer would
        /// </summary>
        public static void InstallDefaults()
        {
            Directory.CreateDirectory(Tools.datapath());
            foreach (string file in Directory.GetFiles(Path.Combine(Tools.AppDirectory(), "defaults")))
            {
                string target = Path.Combine(Tools.datapath(), Path.GetFileName(file));
                if (File.Exists(target)) continue;
                File.Copy(file, target);
                new VerifyFile(target).sign();
            }
        }
    }
}
