/*
 * Exposes the scheduler's status and run commands for REST v1. Values come from the header JSON,
 * then from the body JSON, and the route key is set last, so it overrides both.
 */
namespace Stimulsoft.Client.Web.RestV1
{
    using Newtonsoft.Json;
    using Stimulsoft.Server;
    using Stimulsoft.Server.Objects;
    using static Stimulsoft.Server.Objects.StiSchedulerCommands;

    internal static class StiRestSchedulerCommands
    {
        #region PUT

        /// <summary>
        /// Requests other than PUT return a wrong-result command without contacting the server.
        /// </summary>
        internal static StiCommand SetStatus(HttpMethod method, string key, string headerData, string postData)
        {
            var command = new SetStatus();
            if (method != HttpMethod.PUT) return command.MakeWrongResult("PUT method is required.");

            if (!string.IsNullOrEmpty(headerData)) JsonConvert.PopulateObject(headerData, command);
            if (!string.IsNullOrEmpty(postData)) JsonConvert.PopulateObject(postData, command);
            command.SchedulerItemKey = key;

            return StiCommandToServer.RunCommand(command);
        }
        #endregion

        #region GET

        /// <summary>
        /// Only the header and the route key feed this read; no body is merged.
        /// </summary>
        internal static StiCommand GetStatus(string key, string headerData)
        {
            var command = new GetStatus();
            if (!string.IsNullOrEmpty(headerData)) JsonConvert.PopulateObject(headerData, command);
            command.SchedulerItemKey = key;

            return StiCommandToServer.RunCommand(command);
        }
        #endregion

        #region POST

        /// <summary>
        /// Run also requires PUT and, like SetStatus, merges the header and then the body before
        /// setting the key.
        /// </summary>
        internal static StiCommand Run(HttpMethod method, string key, string headerData, string postData)
        {
            var command = new Run();
            if (method != HttpMethod.PUT) return command.MakeWrongResult("PUT method is required.");

            if (!string.IsNullOrEmpty(headerData)) JsonConvert.PopulateObject(headerData, command);
            if (!string.IsNullOrEmpty(postData)) JsonConvert.PopulateObject(postData, command);
            command.SchedulerItemKey = key;

            return StiCommandToServer.RunCommand(command);
        }
        #endregion
    }
}
