/*
 * JSON response for a data connection request, carrying either an opaque data object or a table
 * given as column names, per-row string values and column type names; any of these left null is
 * omitted from the output.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Report.NetCore
{
    public class StiDataResult : StiResult
    {
        #region Properties

        /// <summary>
        /// Written as the enum member name rather than its number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("connectionType")]
        public StiConnectionType ConnectionType { get; set; }

        [JsonProperty("connectionName")]
        public string ConnectionName { get; set; }

        [JsonProperty("data", NullValueHandling = NullValueHandling.Ignore)]
        public object Data { get; set; }

        [JsonProperty("columns", NullValueHandling = NullValueHandling.Ignore)]
        public string[] Columns { get; set; }

        [JsonProperty("rows", NullValueHandling = NullValueHandling.Ignore)]
        public string[][] Rows { get; set; }

        [JsonProperty("types", NullValueHandling = NullValueHandling.Ignore)]
        public string[] Types { get; set; }

        #endregion
    }
}
