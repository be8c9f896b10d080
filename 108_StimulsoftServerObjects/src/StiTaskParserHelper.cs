/*
 * Loads and saves tasks as strings. Load rejects null or empty input, reads Ident from the parsed
 * object to get a fresh task from StiTaskCreator, and lets that task load itself from the full
 * string. Save delegates to the task.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Server.Objects
{
    public static class StiTaskParserHelper
    {
        #region Methods
        public static StiTask Load(string taskString)
        {
            if (string.IsNullOrEmpty(taskString))
                throw new StiTaskNotSpecifiedException();

            // Only a JsonException is turned into StiTaskParserException, which carries the input;
            // other exceptions, such as a null task, propagate unchanged.
            try
            {
                var obj = JObject.Parse(taskString);
                var taskIdent = obj.Cast<KeyValuePair<string, JToken>>().FirstOrDefault(a => a.Key == "Ident").Value.ToString();

                var task = StiTaskCreator.New(taskIdent);
                task.LoadFromString(taskString);

                return task;
            }
            catch (JsonException)
            {
                throw new StiTaskParserException(taskString);
            }
        }

        public static string Save(StiTask task)
        {
            return task.SaveToString();
        }
        #endregion
    }
}
