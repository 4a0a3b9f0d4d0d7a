/*
 * Starts the WinForms app and picks the window from the command line: file arguments open the
 * transfer window, and no arguments open the settings window.
 */
using System;
using System.Windows.Forms;

namespace MobileFileWriter
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // The first element of GetCommandLineArgs is the executable, so a length above 1 means
            // at least one file was passed.
            if (Environment.GetCommandLineArgs().Length > 1)
            {
                // main application
                Application.Run(new SendForm());
            }
            else
            {
                // window for configuration
                Application.Run(new SettingForm());
            }
        }
    }
}
