/*
 * Starts the synchronisation form and passes it an unattended-run flag, which is also stored in
 * Setup.Settings.batchMode before the form is created.
 */
using System;
using System.Windows.Forms;

namespace MIGIS4MobileAuto
{
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            bool bAutoRun = false;
            foreach (string s in args)
            {
                // The match is a substring check in any case, so "-G", "--go" or "x-gy" all set
                // the flag.
                if (s.ToLower().IndexOf("-g") >= 0)
                    bAutoRun = true;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Setup.Settings.batchMode = bAutoRun;
            Application.Run(new frmWorkMIAuto(bAutoRun));
        }
    }
}
