using System;
using System.Windows.Forms;
using Textbausteine.Forms;

namespace Textbausteine
{
    static class Program
    {
        /// <summary>
        /// Opens the files named on the command line, else those open at the last exit. An
        /// unexpected error shows the error dialog, which ends or restarts the program.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.ThreadException += (s, e) => ZeigeFehler(e.Exception);
            AppDomain.CurrentDomain.UnhandledException += (s, e) => ZeigeFehler((Exception)e.ExceptionObject);
            Application.Run(new FrmMain(args));
        }

        private static void ZeigeFehler(Exception ex)
        {
            using (var dialog = new ShowError(ex.ToString()))
            {
                dialog.ShowDialog();
                if (dialog.Neustarten) Application.Restart();
                else Application.Exit();
            }
        }
    }
}
