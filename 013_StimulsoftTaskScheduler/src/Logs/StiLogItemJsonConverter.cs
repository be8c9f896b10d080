/*
 * Reads log items of any subclass. The JSON object is loaded first and its Ident value picks an
 * empty item of the right subclass. The item's properties are then filled from the same JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.TaskScheduler.Logs
{
    public sealed class StiLogItemJsonConverter : CustomCreationConverter<StiLogItem>
    {
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;

            var item = JToken.ReadFrom(reader);
            var container = StiLogItemCreator.New(item.Cast<KeyValuePair<string, JToken>>().FirstOrDefault(a => a.Key == "Ident").Value.ToString());
            // An ident name the creator does not know makes the whole item read as null.
            if (container == null)
                return null;

            serializer.Populate(item.CreateReader(), container);
            return container;
        }

        public override StiLogItem Create(Type objectType)
        {
            return Activator.CreateInstance(objectType, true) as StiLogItem;
        }
    }
}
