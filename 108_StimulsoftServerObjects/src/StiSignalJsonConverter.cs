/*
 * Rebuilds a signal from JSON: it loads the whole object, reads its Ident text, creates the
 * matching subclass through StiSignalCreator and fills that instance from the same JSON. Empty or
 * unknown identifiers give null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Server.Objects
{
    internal class StiSignalJsonConverter : CustomCreationConverter<StiSignal>
    {
        #region Methods

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;

            JToken json = JToken.ReadFrom(reader);
            // A JSON object without Ident leaves a default pair with a null Value, so ToString
            // throws here.
            string ident = json.Cast<KeyValuePair<string, JToken>>().FirstOrDefault(a => a.Key == "Ident").Value.ToString();
            var signal = StiSignalCreator.New(ident);
            if (signal == null) return null;
            
            var jsonReader = json.CreateReader();
            // Populating the created instance avoids a nested Deserialize, which would re-enter
            // this converter through the attribute on StiSignal.
            serializer.Populate(jsonReader, signal);

            return signal;
        }

        public override StiSignal Create(Type objectType)
        {
            return Activator.CreateInstance(objectType, true) as StiSignal;
        }

        #endregion
    }
}
