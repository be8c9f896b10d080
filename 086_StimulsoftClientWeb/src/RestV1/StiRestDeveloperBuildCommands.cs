/*
 * Builds a developer-build Get command, copies any header JSON fields onto it, and runs it through
 * StiCommandToServer, returning the resulting command.
 */
using Newtonsoft.Json;
using Stimulsoft.Server;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Client.Web.RestV1
{
    internal static class StiRestDeveloperBuildCommands
    {
        internal static StiCommand Get(string headerData)
        {
            var command = new StiDeveloperBuildCommands.Get();
            if (!string.IsNullOrEmpty(headerData)) JsonConvert.PopulateObject(headerData, command);

            return StiCommandToServer.RunCommand(command);
        }
    }
}
