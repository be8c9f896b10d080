#region Using directives
using System;
using System.Text;
using Newtonsoft.Json;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Writes the encoding of an export's settings as its code page and reads it back through
    /// Encoding.GetEncoding; the scheduler keeps the settings of its jobs as JSON.
    /// </summary>
    public class StiEncodingJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return typeof(Encoding).IsAssignableFrom(objectType);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
                writer.WriteNull();
            else
                writer.WriteValue(((Encoding)value).CodePage);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null) return null;

            return Encoding.GetEncoding(Convert.ToInt32(reader.Value));
        }
    }
}
