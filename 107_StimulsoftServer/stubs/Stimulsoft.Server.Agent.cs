// Stand-in: the server's Windows service agent (Stimulsoft.Server.Agent), a host program that no part holds. The
// checks' actions ask it to install and start the service; here there is no Windows service, so both refuse.
using System;
using System.Threading.Tasks;

namespace Stimulsoft.Server.Agent
{
    internal static class StiServerController
    {
        public static Task InstallServiceAsync()
        {
            return Task.FromException(new NotSupportedException("The server's Windows service cannot be installed here."));
        }

        public static Task StartServiceAsync()
        {
            return Task.FromException(new NotSupportedException("The server's Windows service cannot be started here."));
        }
    }
}
