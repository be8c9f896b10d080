/*
 * Deserializes a brush from JSON. It reads the whole object, takes the concrete brush type from
 * its "Ident" property, creates that brush through StiBrushCreator and then fills its properties
 * from the same JSON.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Base.Drawing
{
    internal class StiBrushJsonConverter : CustomCreationConverter<StiBrush>
    {
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;

            var jObject = JToken.ReadFrom(reader);

            var type = jObject
                .Cast<KeyValuePair<string, JToken>>()
                .FirstOrDefault(a => a.Key == "Ident")
                .Value
                .ToString();

            var brush = StiBrushCreator.New(type);

            // An Ident that the creator does not recognise yields null instead of an exception.
            if (brush == null)
                return null;

            // The reader has already been consumed, so Populate needs a fresh reader over the
            // loaded token.
            serializer.Populate(jObject.CreateReader(), brush);

            return brush;
        }

        public override StiBrush Create(Type objectType)
        {
            return Activator.CreateInstance(objectType, true) as StiBrush;
        }
    }
}
