/*
 * Base type for scheduled actions: each subclass reports its fixed kind and converts itself to and
 * from a JSON object.
 */
using Newtonsoft.Json.Linq;

namespace Stimulsoft.TaskScheduler.SaveLoad.Actions
{
    public abstract class StiActionItem
    {
        #region Properties
        public abstract StiActionItemType ActionType { get; }
        #endregion

        #region Methods
        public abstract JObject SaveToJsonObject();

        public abstract void LoadFromJsonObject(JObject jObject);
        #endregion
    }
}
