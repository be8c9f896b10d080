/*
 * Lets Json.NET deserialize values declared as StiMeter. It reads the JSON object's "Ident"
 * property, creates the matching concrete meter through StiMeterCreator, then fills that instance
 * from the same JSON.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Dashboard.Components.Helpers
{
    internal class StiMeterJsonConverter : CustomCreationConverter<StiMeter>
    {
        public override object ReadJson(JsonReader reader, System.Type objectType, object existingValue, Newtonsoft.Json.JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            // Buffers the whole token so it can be scanned for "Ident" and then replayed for
            // population.
            var jobject = JToken.ReadFrom(reader);

            var identName = ((KeyValuePair<string, JToken>)jobject
                .Cast<KeyValuePair<string, JToken>>()
                .FirstOrDefault(a => a.Key == "Ident")).Value.ToString();

            StiMeter component = StiMeterCreator.New(identName);

            // An unrecognized identifier yields null rather than an exception.
            if (component == null)
            {
                return null;
            }

            // Populate sets the remaining properties onto the already-chosen concrete instance.
            serializer.Populate(jobject.CreateReader(), component);

            return component;
        }

        public override StiMeter Create(System.Type objectType)
        {
            // Passing true permits non-public parameterless constructors.
            return System.Activator.CreateInstance(objectType, true) as StiMeter;
        }
    }
}
