/*
 * Reads JSON into the matching StiContactListInfo subclass. The object's "Ident" field names the
 * type, StiContactListInfoCreator.New builds an empty instance of it, and the serializer then
 * fills that instance's properties from the same buffered JSON.
 */
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Server.Objects
{
    internal class StiContactListInfoJsonConverter : CustomCreationConverter<StiContactListInfo>
    {
        public override object ReadJson(Newtonsoft.Json.JsonReader reader, Type objectType, object existingValue, Newtonsoft.Json.JsonSerializer serializer)
        {
            if (reader.TokenType == Newtonsoft.Json.JsonToken.Null)
                return null;

            var jObject = JToken.ReadFrom(reader);

            // Only the top-level "Ident" property is consulted; its text alone picks the concrete
            // type.
            var identNameJToken = jObject.Cast<KeyValuePair<string, JToken>>().FirstOrDefault(a => a.Key == "Ident").Value;
            var identName = identNameJToken.ToString();

            var info = StiContactListInfoCreator.New(identName);
            // A null from the creator makes the whole value read as null.
            if (info == null) return null;

            serializer.Populate(jObject.CreateReader(), info);

            return info;
        }

        public override StiContactListInfo Create(Type objectType)
        {
            return Activator.CreateInstance(objectType, true) as StiContactListInfo;
        }
    }
}
