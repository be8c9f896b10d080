/*
 * Deserializes StiItem by subclass. The JSON object is buffered, its top-level "Ident" string
 * chooses the subclass through StiItemCreator.New, and the serializer then populates that instance
 * from the buffered copy.
 */
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Server.Objects
{
    internal class StiItemJsonConverter : CustomCreationConverter<StiItem>
    {
        public override object ReadJson(Newtonsoft.Json.JsonReader reader, Type objectType, object existingValue, Newtonsoft.Json.JsonSerializer serializer)
        {
            if (reader.TokenType == Newtonsoft.Json.JsonToken.Null)
                return null;

            var jObject = JToken.ReadFrom(reader);

            var identNameJToken = jObject.Cast<KeyValuePair<string, JToken>>().FirstOrDefault(a => a.Key == "Ident").Value;
            var identName = identNameJToken.ToString();

            var info = StiItemCreator.New(identName);
            if (info == null) return null;

            // A fresh reader over the buffered token is needed because the original reader has
            // already moved past this object.
            serializer.Populate(jObject.CreateReader(), info);

            return info;
        }

        public override StiItem Create(Type objectType)
        {
            return Activator.CreateInstance(objectType, true) as StiItem;
        }
    }
}
