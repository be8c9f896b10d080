/*
 * Base log entry. Its converter attribute makes JSON reading choose the subclass by Ident.
 */
using Newtonsoft.Json;

namespace Stimulsoft.TaskScheduler.Logs
{
    [JsonConverter(typeof(StiLogItemJsonConverter))]
    public abstract class StiLogItem
    {
        #region Properties
        public abstract StiLogItemIdent Ident { get; }
        #endregion
    }
}
