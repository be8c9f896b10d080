/*
 * Acts as a Json.NET converter that turns a JSON object into the concrete StiCommand subclass
 * named by its Ident field. ReadJson buffers the whole token, asks StiCommandCreator for a
 * matching instance, then populates that instance from the buffered token.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Server.Objects
{
    public class StiCommandJsonConverter : CustomCreationConverter<StiCommand>
    {
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null) return null;

            JToken jObj = JToken.ReadFrom(reader);

            var keyPair = jObj.Cast<KeyValuePair<string, JToken>>().FirstOrDefault(a => a.Key == "Ident");
            string ident = keyPair.Value.ToString();

            var command = StiCommandCreator.New(ident);
            // If StiCommandCreator.New returns null for this Ident, the converter returns null
            // rather than throwing.
            if (command == null) return null;

            // A new reader over the buffered token is needed because JToken.ReadFrom has already
            // consumed the original reader.
            serializer.Populate(jObj.CreateReader(), command);

            return command;
        }

        /// <summary>
        /// ReadJson is overridden and does not call Create; the true flag lets Activator use a
        /// non-public constructor.
        /// </summary>
        public override StiCommand Create(Type objectType)
        {
            return Activator.CreateInstance(objectType, true) as StiCommand;
        }
    }
}
