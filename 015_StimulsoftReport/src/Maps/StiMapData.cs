using Newtonsoft.Json;

namespace Stimulsoft.Report.Maps
{
    /// <summary>
    /// The data of one region of a map: its key (the key of its shape, "CA"), the name shown, its value, its group
    /// and its own color.
    /// </summary>
    public class StiMapData
    {
        #region Properties
        public string Key { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Value { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Group { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Color { get; set; }
        #endregion

        public StiMapData()
        {
        }

        public StiMapData(string key)
        {
            this.Key = key;
        }
    }
}
