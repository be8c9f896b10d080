using Newtonsoft.Json;

namespace Stimulsoft.Base
{
    /// <summary>
    /// The JSON settings the server's objects are stored with, and the helpers that write and read an
    /// object with them.
    /// </summary>
    public static class StiJsonHelper
    {
        /// <summary>
        /// A new settings object on each read, so a caller that changes it (a contract resolver) changes
        /// only its own.
        /// </summary>
        public static JsonSerializerSettings DefaultSerializerSettings => new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            TypeNameHandling = TypeNameHandling.Auto,
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        public static string SaveToJsonString(object obj)
        {
            return JsonConvert.SerializeObject(obj, Formatting.None, DefaultSerializerSettings);
        }

        public static void LoadFromJsonString(string json, object obj)
        {
            if (string.IsNullOrEmpty(json)) return;

            JsonConvert.PopulateObject(json, obj, DefaultSerializerSettings);
        }
    }
}
