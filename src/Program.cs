/*
 * Passes the first command-line argument, split at commas, into FrmUpdater's static fields and
 * runs the updater window.
 */
using System;
using System.Windows.Forms;
using Avatar;

namespace Avatar
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args != null)
            {
                if (args.Length >= 1)
                {
                    // E.g. "app.exe,u" gives RestartSoft "app.exe" and DownUrl "u"; without a
                    // comma DownUrl is null, so Load disables the download.
                    string[] s = args[0].Split(new char[] { ',' });
                    FrmUpdater.RestartSoft = s[0].Trim();
                    FrmUpdater.DownUrl = s.Length > 1 ? s[1].Trim() : null;
                }
                
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmUpdater());
        }
    }
}
