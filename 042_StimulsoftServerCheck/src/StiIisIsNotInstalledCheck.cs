using System;
using System.IO;

namespace Stimulsoft.Server.Check
{
    /// <summary>
    /// The web server that hosts the server's site (IIS) is not installed: its worker process is not in the system folder.
    /// </summary>
    public class StiIisIsNotInstalledCheck : StiServerCheck
    {
        public override string ShortMessage => "IIS is not installed.";

        public override string LongMessage => "Internet Information Services (IIS), which hosts the web part of Stimulsoft Server, is not installed on this computer.";

        public override StiCheckServerStatus ServerStatus => StiCheckServerStatus.Error;

        public override object ProcessCheck(object obj)
        {
            this.Element = obj;
            if (IsIisInstalled()) return null;

            return new StiIisIsNotInstalledCheck { Element = obj };
        }

        internal static bool IsIisInstalled()
        {
            var system = Environment.GetFolderPath(Environment.SpecialFolder.System);
            return !string.IsNullOrEmpty(system) && File.Exists(Path.Combine(system, "inetsrv", "w3wp.exe"));
        }
    }
}
