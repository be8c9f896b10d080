/*
 * Handles license activation over REST. Only POST is accepted. Header and body JSON fill the
 * Activate command, and then the type, the result flag and the format are forced to fixed values.
 * The machine name is rewritten into an encrypted CID when it carries a known prefix.
 */
using System.Text.RegularExpressions;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Server;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Client.Web.RestV1
{
    internal static class StiRestLicenseCommands
    {
        internal static StiCommand Activate(HttpMethod method, string headerData, string postData)
        {
            var command = new StiLicenseCommands.Activate();

            // POST method is required
            if (method != HttpMethod.POST)
                return command.MakeWrongResult("POST method is required.");

            if (!string.IsNullOrEmpty(headerData)) JsonConvert.PopulateObject(headerData, command);
            if (!string.IsNullOrEmpty(postData)) JsonConvert.PopulateObject(postData, command);

            // These values are assigned after the JSON merge, so request data cannot change them.
            command.Type = StiActivationType.CID;
            command.ResultSvr = false;
            command.Format = StiLicenseResultFormat.Standard;
            command.MachineName = CheckAndPrepareMachineName(command.MachineName);

            return StiCommandToServer.RunCommand(command);
        }

        /// <summary>
        /// A name that starts with OnlineAdmin or WebSite and whose remainder has two parts joined
        /// by " : " is turned into an encrypted StiCID; e.g. "WebSiteAA : BB" builds a StiCID from
        /// "BB", "AA" and "WebSite". Any other name, including null or empty, is returned
        /// unchanged.
        /// </summary>
        private static string CheckAndPrepareMachineName(string machineName)
        {
            if (string.IsNullOrEmpty(machineName)) return machineName;

            var versionJson = string.Empty;
            foreach (var json in new[] { "OnlineAdmin", "WebSite" })
            {
                if (machineName.StartsWith(json))
                {
                    versionJson = json;
                    break;
                }
            }

            if (!string.IsNullOrEmpty(versionJson))
            {
                var macAndCpu = Regex.Split(machineName.Substring(versionJson.Length), " : ");
                // Exactly two parts are required; a name with more or fewer separators is returned
                // as it came.
                if (macAndCpu.Length == 2) return new StiCID(macAndCpu[1], macAndCpu[0], versionJson).GetEncrypt();
            }

            return machineName;
        }
    }
}
