/*
 * Maps notification REST calls to server commands. Each command is filled from the header JSON
 * before StiCommandToServer runs it, and Delete can also narrow its target to a single route key.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Stimulsoft.Server;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Client.Web.RestV1
{
    internal static class StiRestNotificationCommands
    {
        internal static StiCommand Delete(string key, string headerData)
        {
            var command = new StiNotificationCommands.Delete();
            if (!string.IsNullOrEmpty(headerData)) JsonConvert.PopulateObject(headerData, command);
            // A non-null route key replaces any key list from the header with a one-element list,
            // so only that notification is targeted.
            if (key != null) command.NotificationKeys = new List<string> { key };

            return StiCommandToServer.RunCommand(command);
        }

        internal static StiCommand DeleteAll(string headerData)
        {
            // DeleteAll takes no route key; any scope it has comes from header fields.
            var command = new StiNotificationCommands.DeleteAll();
            if (!string.IsNullOrEmpty(headerData)) JsonConvert.PopulateObject(headerData, command);

            return StiCommandToServer.RunCommand(command);
        }

        internal static StiCommand FetchAll(string headerData)
        {
            var command = new StiNotificationCommands.FetchAll();
            if (!string.IsNullOrEmpty(headerData)) JsonConvert.PopulateObject(headerData, command);

            return StiCommandToServer.RunCommand(command);
        }
    }
}
