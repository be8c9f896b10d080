using System;
using System.IO;

namespace Stimulsoft.Server.Check
{
    /// <summary>
    /// The server's Windows service is installed but does not run.
    /// </summary>
    public class StiWindowsServiceIsNotRunningCheck : StiServerCheck
    {
        public override string ShortMessage => "Windows service is not running.";

        public override string LongMessage => "The Windows service of Stimulsoft Server, which runs the server's tasks, e-mails and cleanup, is installed but not running.";

        public override StiCheckServerStatus ServerStatus => StiCheckServerStatus.Error;

        public override object ProcessCheck(object obj)
        {
            this.Element = obj;
            if (!(IsInstalled(ServiceName) && !IsRunning(ServiceName))) return null;

            var check = new StiWindowsServiceIsNotRunningCheck { Element = obj };
            check.Actions.Add(new StiStartServiceAction());
            return check;
        }

        /// <summary>
        /// The name of the server's Windows service.
        /// </summary>
        internal const string ServiceName = "Stimulsoft Server";

        /// <summary>
        /// Whether the system holds the service (false where the system has no Windows services).
        /// </summary>
        internal static bool IsInstalled(string serviceName)
        {
            return GetStatus(serviceName) != null;
        }

        internal static bool IsRunning(string serviceName)
        {
            return GetStatus(serviceName) == System.ServiceProcess.ServiceControllerStatus.Running;
        }

        private static System.ServiceProcess.ServiceControllerStatus? GetStatus(string serviceName)
        {
            try
            {
                foreach (var service in System.ServiceProcess.ServiceController.GetServices())
                {
                    if (string.Equals(service.ServiceName, serviceName, StringComparison.OrdinalIgnoreCase))
                        return service.Status;
                }
            }
            catch (Exception)
            {
                // No service manager here.
            }
            return null;
        }
    }
}
