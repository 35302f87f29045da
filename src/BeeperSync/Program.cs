/*
 * Runs the main form's message loop with visual styles on, and traces any exception that escapes
 * it instead of rethrowing it.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;


namespace BeeperSync
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            try {
                Application.EnableVisualStyles();
                // Must come before the first window is created.
                Application.SetCompatibleTextRenderingDefault( false );
                Application.Run(new frmMain());
            }
            catch( Exception ex ) {
                Trace.WriteLine( ex.GetType() + " : " + ex.Message + "\r\n" + ex.StackTrace );
            }
        }
    }
}
