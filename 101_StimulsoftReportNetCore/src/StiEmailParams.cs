using Newtonsoft.Json;
using Stimulsoft.Report.NetCore.Export;

namespace Stimulsoft.Report.NetCore
{
    /// <summary>
    /// E-mail request data: the file name and format of the attachment and the client's e-mail settings
    /// (address, subject, message).
    /// </summary>
    public class StiEmailParams
    {
        [JsonIgnore]
        public string FileName { get; set; }

        [JsonIgnore]
        public StiExportFormat Format { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("subject")]
        public string Subject { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }
    }
}
