/*
 * Deserializes polymorphic theme JSON. It reads the whole token, takes its Ident property, gets a
 * matching theme from StiThemeCreator and populates it from the same token. JSON null, or an empty
 * or unparseable ident, yields null, while a parsed ident that is not supported throws inside the
 * creator.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Server.Objects
{
    public class StiThemeJsonConverter : CustomCreationConverter<StiTheme>
    {
        #region Methods.override
        public override object ReadJson(Newtonsoft.Json.JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;

            var obj = JToken.ReadFrom(reader);
            // A missing Ident property leaves Value null, so the ToString call throws.
            var themeIdent = obj.Cast<KeyValuePair<string, JToken>>().FirstOrDefault(a => a.Key == "Ident").Value.ToString();

            var theme = StiThemeCreator.New(themeIdent);
            
            if (theme == null)
                return null;

            serializer.Populate(obj.CreateReader(), theme);

            return theme;
        }

        public override StiTheme Create(Type objectType)
        {
            return Activator.CreateInstance(objectType, true) as StiTheme;
        }
        #endregion
    }
}
