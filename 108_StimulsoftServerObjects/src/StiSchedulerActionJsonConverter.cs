/*
 * Reads a scheduler action from JSON and picks its concrete type from the Ident property. The
 * whole token is loaded first, and Ident picks the class through StiSchedulerActionCreator. The
 * serializer then fills that instance from the same token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Server.Objects
{
    public class StiSchedulerActionJsonConverter : CustomCreationConverter<StiSchedulerAction>
    {
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;

            // Load JObject from stream
            JToken jObject = JToken.ReadFrom(reader);

            // The property name must be exactly "Ident". Its value is then parsed
            // case-insensitively by the creator.
            string ident = jObject.Cast<KeyValuePair<string, JToken>>().FirstOrDefault(a => a.Key == "Ident").Value.ToString();
            var action = StiSchedulerActionCreator.New(ident);

            // An empty or unrecognised Ident yields null for this action instead of failing the
            // read.
            if (action == null)
                return null;

            // A fresh reader over the buffered token is needed, because the original reader has
            // already moved past the object.
            serializer.Populate(jObject.CreateReader(), action);
            return action;
        }

        #region Methods.override
        public override StiSchedulerAction Create(Type objectType)
        {
            return Activator.CreateInstance(objectType, true) as StiSchedulerAction;
        }
        #endregion
    }
}
