/*
 * JSON response for an export, adding the file name, omitted when null, and the export settings,
 * which are written even when null.
 */
using Newtonsoft.Json;
using Stimulsoft.Report.NetCore.Export;

namespace Stimulsoft.Report.NetCore
{
    public class StiExportResult : StiResult
    {
        #region Properties

        [JsonProperty("fileName", NullValueHandling = NullValueHandling.Ignore)]
        public string FileName { get; set; }

        [JsonProperty("exportSettings")]
        public StiExportSettings ExportSettings { get; set; }

        #endregion
    }
}
