/*
 * Command-line entry for setup: a first argument of "commit" installs the toolbox tabs, any other
 * first argument uninstalls them, and no arguments does nothing.
 */
using System;

namespace Stimulsoft.Installer
{
    static class Program
    {
        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args != null && args.Length > 0)
            {
                string action = args[0];

                if (action == "commit")
                    Stimulsoft.Install.StimulsoftInstaller.Commit();
                else
                    Stimulsoft.Install.StimulsoftInstaller.Uninstall();
            }
        }
    }
}
