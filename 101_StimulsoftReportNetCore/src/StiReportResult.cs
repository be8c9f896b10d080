/*
 * JSON response for a loaded report: type stays "null" until classified, and it sits alongside the
 * format, the report text, and a file name and variables that are left out when null.
 */
using Newtonsoft.Json;
using System;
using System.Collections;

namespace Stimulsoft.Report.NetCore
{
    public class StiReportResult : StiResult
    {
        #region Properties

        [JsonProperty("type")]
        public string Type { get; set; } = "null";

        [JsonProperty("format")]
        public string Format { get; set; }

        [JsonProperty("report")]
        public string Report { get; set; }

        [JsonProperty("fileName", NullValueHandling = NullValueHandling.Ignore)]
        public string FileName { get; set; }

        [JsonProperty("variables", NullValueHandling = NullValueHandling.Ignore)]
        public Hashtable Variables { get; set; }

        #endregion
    }
}
