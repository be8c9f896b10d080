/*
 * Deserializes status results by kind: it loads the whole JSON object, lets its Ident text select
 * the class through StiStatusResultCreator, then populates that instance from the same JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Server.Objects
{
    internal class StiStatusResultJsonConverter : CustomCreationConverter<StiStatusResult>
    {
        #region Methods

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;

            JToken json = JToken.ReadFrom(reader);
            // A missing Ident leaves a null Value in the default pair, which makes ToString throw.
            string ident = json.Cast<KeyValuePair<string, JToken>>().FirstOrDefault(a => a.Key == "Ident").Value.ToString();
            var statusResult = StiStatusResultCreator.New(ident);
            // A null from the creator means an empty or unknown identifier and is passed back as a
            // null result.
            if (statusResult == null) return null;

            var jsonReader = json.CreateReader();
            serializer.Populate(jsonReader, statusResult);

            return statusResult;
        }

        public override StiStatusResult Create(Type objectType)
        {
            return Activator.CreateInstance(objectType, true) as StiStatusResult;
        }
        #endregion
    }
}
