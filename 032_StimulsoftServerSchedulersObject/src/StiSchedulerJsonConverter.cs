using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Server.Schedulers.Objects
{
    /// <summary>
    /// The converter allows converting instances of the StiScheduler classes from/to JSON format.
    /// </summary>
    internal class StiSchedulerJsonConverter : CustomCreationConverter<StiScheduler>
    {
        /// <summary>
        /// Reads an object of the type StiScheduler from a JSON representation.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType,
            object existingValue, JsonSerializer serializer)
        {
            // A JSON null gives a null scheduler.
            if (reader.TokenType == JsonToken.Null)
                return null;

            var jObject = JToken.ReadFrom(reader);
            // The Ident property must be present and spelled exactly "Ident". If it is missing,
            // its Value is null and ToString throws.
            var identJProperty = jObject.Cast<KeyValuePair<string, JToken>>().FirstOrDefault(a => a.Key == "Ident");
            // The concrete scheduler type must be chosen from Ident before populating, because
            // StiScheduler is abstract.
            var scheduler = StiSchedulerCreator.New(identJProperty.Value.ToString());
            if (scheduler == null)
                return null;

            // The constructor defaults stay in place for any property that the JSON omits.
            serializer.Populate(jObject.CreateReader(), scheduler);
            return scheduler;
        }

        /// <summary>
        /// Creates an instance of the type StiScheduler.
        /// </summary>
        public override StiScheduler Create(Type objectType)
        {
            // Passing true allows non-public constructors, such as the protected constructor of an
            // abstract-derived type.
            return Activator.CreateInstance(objectType, true) as StiScheduler;
        }
    }
}
