/*
 * Base JSON response in which success defaults to true and the notice to empty. Derived results
 * use the same methods, which serialize the runtime object's properties as UTF-8 JSON with content
 * type application/json.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using System.Text;

namespace Stimulsoft.Report.NetCore
{
    public class StiResult
    {
        #region Methods

        public byte[] GetJsonBytes()
        {
            string json = JsonConvert.SerializeObject(this, Formatting.None);
            return Encoding.UTF8.GetBytes(json);
        }

        public FileContentResult GetFileContentResult()
        {
            return new FileContentResult(this.GetJsonBytes(), "application/json");
        }

        #endregion

        #region Properties

        [JsonProperty("success")]
        public bool Success { get; set; } = true;

        [JsonProperty("notice")]
        public string Notice { get; set; } = string.Empty;

        #endregion
    }
}
