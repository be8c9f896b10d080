using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Server.Schedulers.Objects
{
    /// <summary>
    /// The converter allows converting instances of the StiSchedulerAction classes from/to JSON format.
    /// </summary>
    public class StiSchedulerActionJsonConverter : CustomCreationConverter<StiSchedulerAction>
    {
        /// <summary>
        /// Reads an object of the type StiSchedulerAction from a JSON representation.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType,
            object existingValue, JsonSerializer serializer)
        {
            // A JSON null becomes a null action instead of an empty object.
            if (reader.TokenType == JsonToken.Null)
                return null;

            var jObject = JToken.ReadFrom(reader);
            // The key match is case-sensitive: "ident" is not recognised. If there is no Ident
            // property, FirstOrDefault returns a default pair, and its null Value makes the
            // ToString call throw.
            var identJProperty = jObject.Cast<KeyValuePair<string, JToken>>().FirstOrDefault(a => a.Key == "Ident");

            // The type is chosen from Ident before populating, because the base class is abstract
            // and cannot be created directly.
            var schedulerAction = StiSchedulerActionCreator.New(identJProperty.Value.ToString());
            if (schedulerAction == null)
                return null;

            // Populating the concrete instance fills its properties from the same buffered token.
            serializer.Populate(jObject.CreateReader(), schedulerAction);
            return schedulerAction;
        }

        /// <summary>
        /// Creates an instance of the type StiSchedulerAction.
        /// </summary>
        public override StiSchedulerAction Create(Type objectType)
        {
            // Passing true allows non-public parameterless constructors to be used.
            return Activator.CreateInstance(objectType, true) as StiSchedulerAction;
        }
    }
}
