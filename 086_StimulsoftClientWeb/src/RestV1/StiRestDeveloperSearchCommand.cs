/*
 * Runs a developer search: the header JSON fills the Search command, and its Value is
 * URL-unescaped before the command goes to the server.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Server;
using Stimulsoft.Server.Objects;
using System;

namespace Stimulsoft.Client.Web.RestV1
{
    internal static class StiRestDeveloperSearchCommand
    {
        internal static StiCommand Search(string key, string headerData)
        {
            var command = new StiDeveloperSearchCommands.Search();
            if (!string.IsNullOrEmpty(headerData)) JsonConvert.PopulateObject(headerData, command);

            // Value arrives percent-encoded, e.g. "a%20b" becomes "a b".
            command.Value = Uri.UnescapeDataString(command.Value);
            return StiCommandToServer.RunCommand(command);
        }
    }
}
