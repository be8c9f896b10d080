using Newtonsoft.Json.Linq;

namespace Stimulsoft.Base
{
    /// <summary>
    /// An object that writes itself into, and reads itself from, the JSON form of a report.
    /// </summary>
    public interface IStiJsonReportObject
    {
        JObject SaveToJsonObject(StiJsonSaveMode mode);

        void LoadFromJsonObject(JObject jObject);
    }
}
