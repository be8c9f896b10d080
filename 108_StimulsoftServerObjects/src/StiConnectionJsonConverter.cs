/*
 * Reads a StiConnection whose concrete type comes from the JSON's Ident value. The object is
 * loaded into a token, the text of Ident is passed to StiConnectionCreator, and the serializer
 * then fills the new instance from that same token.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System.Linq;

namespace Stimulsoft.Server.Objects
{
    public class StiConnectionJsonConverter : CustomCreationConverter<StiConnection>
    {
        #region Methods.Json
        public override object ReadJson(JsonReader reader, System.Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null) return null;

            var jObject = JToken.ReadFrom(reader);
            
            // Ident must be a top-level key with that exact spelling. If it is missing or null,
            // identName is null and the creator returns null.
            var identName = jObject.Cast<System.Collections.Generic.KeyValuePair<string, JToken>>().FirstOrDefault(e => e.Key == "Ident").Value?.ToString();
            var connection = StiConnectionCreator.New(identName);
            // An unknown Ident also ends here, so the property is deserialized as null instead of
            // raising an error.
            if (connection == null) return null;

            serializer.Populate(jObject.CreateReader(), connection);
            return connection;
        }
        #endregion

        #region Methods.Override
        public override StiConnection Create(System.Type objectType)
        {
            return System.Activator.CreateInstance(objectType, true) as StiConnection;
        }
        #endregion
    }
}
