using System;
using System.IO;

namespace Stimulsoft.Server.Check
{
    /// <summary>
    /// The server's Windows service (the agent that runs its processors) is not installed.
    /// </summary>
    public class StiWindowsServiceIsNotInstalledCheck : StiServerCheck
    {
        public override string ShortMessage => "Windows service is not installed.";

        public override string LongMessage => "The Windows service of Stimulsoft Server, which runs the server's tasks, e-mails and cleanup, is not installed.";

        public override StiCheckServerStatus ServerStatus => StiCheckServerStatus.Error;

        public override object ProcessCheck(object obj)
        {
            this.Element = obj;
            if (StiWindowsServiceIsNotRunningCheck.IsInstalled(StiWindowsServiceIsNotRunningCheck.ServiceName)) return null;

            var check = new StiWindowsServiceIsNotInstalledCheck { Element = obj };
            check.Actions.Add(new StiInstallServiceAction());
            return check;
        }
    }
}
