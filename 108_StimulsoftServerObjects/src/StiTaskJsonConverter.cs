/*
 * Deserializes polymorphic task JSON. It reads the whole token, takes its Ident property, asks
 * StiTaskCreator for an instance and populates that instance from the same token. JSON null, or a
 * null returned by the creator, yields null.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Server.Objects
{
    public class StiTaskJsonConverter : CustomCreationConverter<StiTask>
    {
        #region Methods.override
        public override object ReadJson(Newtonsoft.Json.JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;

            var obj = JToken.ReadFrom(reader);
            // A missing Ident property leaves Value null, so the ToString call throws.
            var taskIdent = obj.Cast<KeyValuePair<string, JToken>>().FirstOrDefault(a => a.Key == "Ident").Value.ToString();

            var task = StiTaskCreator.New(taskIdent);
            if (task == null)
                return null;

            serializer.Populate(obj.CreateReader(), task);

            return task;
        }

        /// <summary>
        /// Passing true lets Activator use non-public constructors.
        /// </summary>
        public override StiTask Create(Type objectType)
        {
            return Activator.CreateInstance(objectType, true) as StiTask;
        }
        #endregion
    }
}
