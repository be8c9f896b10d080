/*
 * Maps the standard problem-details members of an error response body onto typed properties.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PRIRONOR.SDS.Client.Imp
{
    public class ProblemDetails
    {
        [JsonProperty("detail")]
        public string Detail { get; set; }

        [JsonProperty("instance")]
        public string Instance { get; set; }

        [JsonProperty("status")]
        public int? Status { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        /// <summary>
        /// Collects every JSON member not matched above, such as documentId or revision, keyed by
        /// its JSON name.
        /// </summary>
        [JsonExtensionData]
        public IDictionary<string, object> Extensions { get; } = new Dictionary<string, object>();
    }
}
