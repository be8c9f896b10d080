using System;
using System.IO;

namespace Stimulsoft.Server.Check
{
    /// <summary>
    /// IIS is installed but its service (W3SVC) does not run.
    /// </summary>
    public class StiIisIsNotRunningCheck : StiServerCheck
    {
        public override string ShortMessage => "IIS is not running.";

        public override string LongMessage => "Internet Information Services (IIS), which hosts the web part of Stimulsoft Server, is installed but its service is not running.";

        public override StiCheckServerStatus ServerStatus => StiCheckServerStatus.Error;

        public override object ProcessCheck(object obj)
        {
            this.Element = obj;
            if (!(StiIisIsNotInstalledCheck.IsIisInstalled() && !StiWindowsServiceIsNotRunningCheck.IsRunning("W3SVC"))) return null;

            return new StiIisIsNotRunningCheck { Element = obj };
        }
    }
}
