/*
 * Looks up task status over REST: only GET is accepted, header and body JSON fill the Status
 * command, and the route key always becomes TaskKey.
 */
using Newtonsoft.Json;
using Stimulsoft.Server;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Client.Web.RestV1
{
    internal static class StiRestTaskCommands
    {
        internal static StiCommand Get(HttpMethod method, string key, string headerData, string postData)
        {
            var command = new StiTaskCommands.Status();

            // GET method is needed
            if (method != HttpMethod.GET)
                return command.MakeWrongResult("GET method is required.");

            if (!string.IsNullOrEmpty(headerData)) JsonConvert.PopulateObject(headerData, command);
            if (!string.IsNullOrEmpty(postData)) JsonConvert.PopulateObject(postData, command);
            // This is assigned last, so the route key replaces any TaskKey from the JSON, even
            // when it is null.
            command.TaskKey = key;

            return StiCommandToServer.RunCommand(command);
        }
    }
}
