/*
 * JSON response that returns interaction state to the client; each of the four collections is
 * dropped from the output when null, so only the parts the caller set appear.
 */
using System.Collections;
using Newtonsoft.Json;

namespace Stimulsoft.Report.NetCore
{
    public class StiInteractionResult : StiResult
    {
        #region Properties

        [JsonProperty("variables", NullValueHandling = NullValueHandling.Ignore)]
        public Hashtable Variables { get; set; }

        [JsonProperty("sorting", NullValueHandling = NullValueHandling.Ignore)]
        public Hashtable Sorting { get; set; }

        [JsonProperty("collapsing", NullValueHandling = NullValueHandling.Ignore)]
        public Hashtable Collapsing { get; set; }

        [JsonProperty("drillDown", NullValueHandling = NullValueHandling.Ignore)]
        public ArrayList DrillDown { get; set; }

        #endregion
    }
}
