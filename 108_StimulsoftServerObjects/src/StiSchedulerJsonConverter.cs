/*
 * Reads a scheduler from JSON whose concrete class depends on its Ident. The token is buffered,
 * Ident goes to StiSchedulerCreator to build the right subclass, and the serializer populates that
 * instance from the buffered token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Server.Objects
{
    internal class StiSchedulerJsonConverter : CustomCreationConverter<StiScheduler>
    {
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;

            // Load JObject from stream
            JToken jObject = JToken.ReadFrom(reader);
            
            // Only an exact, case-sensitive "Ident" property is found. The creator then parses its
            // value without regard to case.
            string ident = jObject.Cast<KeyValuePair<string, JToken>>().FirstOrDefault(a => a.Key == "Ident").Value.ToString();
            var scheduler = StiSchedulerCreator.New(ident);

            // An unrecognised or empty kind reads as null instead of throwing.
            if (scheduler == null)
                return null;

            // The buffered token is replayed through a new reader, because the original reader has
            // already consumed the object.
            serializer.Populate(jObject.CreateReader(), scheduler);
            return scheduler;
        }

        #region Methods.override
        public override StiScheduler Create(Type objectType)
        {
            return Activator.CreateInstance(objectType, true) as StiScheduler;
        }
        #endregion
    }
}
