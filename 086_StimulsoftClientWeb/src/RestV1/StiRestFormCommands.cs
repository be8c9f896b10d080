/*
 * Wraps form REST calls. GetSubmissionsInfo runs with the route key as FormKey after the header
 * JSON is applied, and SaveResponse passes the raw body through unparsed.
 */
using Newtonsoft.Json;
using Stimulsoft.Server;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Client.Web.RestV1
{
    internal static class StiRestFormCommands
    {
        internal static StiCommand GetSubmissionsInfo(string key, string headerData)
        {
            var command = new StiFormCommands.GetSubmissionsInfo();
            if (!string.IsNullOrEmpty(headerData)) JsonConvert.PopulateObject(headerData, command);

            // This is set after the header is applied, so the route key always wins, even when it
            // is null.
            command.FormKey = key;
            return StiCommandToServer.RunCommand(command);
        }

        internal static StiCommand SaveResponse(string key, string postData)
        {
            var command = new StiFormCommands.SaveResponse();
            // FormKey and PostData are set only when a body is present; an empty body runs the
            // command with neither of them set.
            if (!string.IsNullOrEmpty(postData))
            {
                command.PostData = postData;
                command.FormKey = key;
            }

            return StiCommandToServer.RunCommand(command);
        }
    }
}
