/*
 * Turns REST create and save requests for developer file resources into server commands. Each
 * method fills a new command first from the header JSON, then from the body JSON, and hands it to
 * StiCommandToServer. The command the server returns is passed back unchanged.
 */
using System.IO;
using System.Web;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Meters;
using Stimulsoft.Client.Web.NavigatorActions;
using Stimulsoft.Report;
using Stimulsoft.Server;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Client.Web.RestV1
{
    internal static class StiRestDeveloperFileResourceCommands
    {
        internal static StiCommand Create(string key, string headerData, string postData)
        {
            var command = new StiDeveloperFileResourceCommands.Create();
            if (!string.IsNullOrEmpty(headerData)) JsonConvert.PopulateObject(headerData, command);
            // The body is applied after the header, so a field present in both takes the body's
            // value.
            if (!string.IsNullOrEmpty(postData)) JsonConvert.PopulateObject(postData, command);

            return StiCommandToServer.RunCommand(command);
        }

        internal static StiCommand Save(string key, string headerData, string postData)
        {
            // Save maps onto the Put command type and fills it in the same header-then-body order
            // as Create.
            var command = new StiDeveloperFileResourceCommands.Put();
            if (!string.IsNullOrEmpty(headerData)) JsonConvert.PopulateObject(headerData, command);
            if (!string.IsNullOrEmpty(postData)) JsonConvert.PopulateObject(postData, command);

            return StiCommandToServer.RunCommand(command);
        }
    }
}
