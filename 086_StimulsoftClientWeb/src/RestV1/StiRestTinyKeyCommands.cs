/*
 * Resolves a tiny key to its object on the server: the header JSON fills the GetObject command
 * first, and the route key is set afterwards, so it takes precedence.
 */
namespace Stimulsoft.Client.Web.RestV1
{
    using Newtonsoft.Json;
    using Stimulsoft.Server;
    using Stimulsoft.Server.Objects;
    using static Stimulsoft.Server.Objects.StiTinyKeyCommands;

    internal static class StiRestTinyKeyCommands
    {
        #region GET

        internal static StiCommand GetObject(string key, string headerData)
        {
            var command = new GetObject();
            if (!string.IsNullOrEmpty(headerData)) JsonConvert.PopulateObject(headerData, command);
            command.TinyKey = key;

            return StiCommandToServer.RunCommand(command);
        }
        #endregion
    }
}
