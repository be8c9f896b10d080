/*
 * Central access point for the checks. RunCommand forwards a command to the configured core web
 * URL, passing the fixed value 30000 and true as further arguments. The two factories open
 * connections to CloudAddress, either anonymously or after logging in.
 */
using Stimulsoft.Client;
using Stimulsoft.Server.Connect;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Check
{
    public static class StiServer
    {
        public static StiCommand RunCommand(StiCommand command)
        {
            return StiCommandToWeb.RunCommand(StiServerConfig.Web.CoreUrl, command, 30000, true);
        }

        /// <summary>
        /// A public mutable static field, so any change to it affects every connection created
        /// afterwards.
        /// </summary>
        public static string CloudAddress = "https://reports.example";

        public static StiServerConnection CreateAnonymouslyConnection()
        {
            var result = new StiServerConnection(CloudAddress);
            return result;
        }

        public static StiServerConnection CreateConnection(string userName, string password)
        {
            var stiConnection = new StiServerConnection(CloudAddress);
            // Login runs before the connection is returned, so callers receive an already
            // logged-in connection.
            stiConnection.Login(userName, password);
            return stiConnection;
        }
    }
}
