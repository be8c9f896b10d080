using Newtonsoft.Json;
using Stimulsoft.Server;
using Stimulsoft.Server.Objects;
using static Stimulsoft.Server.Objects.StiReportCommands;

namespace Stimulsoft.Client.Web.RestV1
{
    #region StiRestReportSnapshotCommands
    internal static class StiRestReportSnapshotCommands
    {
        #region Methods
        internal static StiCommand Export(HttpMethod method, string key, string headerData, string postData)
        {
            var exportCommand = new Export();

            if (method != HttpMethod.PUT)
                return exportCommand.MakeWrongResult("PUT method is required.");

            if (!string.IsNullOrEmpty(headerData))
                JsonConvert.PopulateObject(headerData, exportCommand);

            if (!string.IsNullOrEmpty(postData))
                JsonConvert.PopulateObject(postData, exportCommand);

            exportCommand.ReportSnapshotItemKey = key;
            return StiCommandToServer.RunCommand(exportCommand);
        }
        #endregion
    }
    #endregion
}
