/*
 * Writes a StiDataColumn as a JSON object with Name, NameInSource and Type, and reads that shape
 * back. All three keys are always written, with null when a value is unset. Types go through
 * StiTypeValueConverter as strings in both directions. Reading loads the object into a token and
 * looks up each key by exact name. ReadJson fills an existing column when the serializer supplies
 * one and otherwise creates a new column.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Server.Objects
{
    public class StiDataColumnJsonConverter : JsonConverter
    {
        #region Methods.Json
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }
            WriteValue(writer, value as StiDataColumn);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object value, JsonSerializer serializer)
        {
            // Reusing the supplied instance lets the serializer fill an object it already holds
            // instead of replacing it.
            var column = value is StiDataColumn ? value as StiDataColumn : new StiDataColumn();
            Read(reader, column);
            return column;
        }
        #endregion

        #region Methods.Override
        public override bool CanConvert(Type objectType) => objectType == typeof(StiDataColumn);
        #endregion
        
        #region Methods.Write
        private static void WriteValue(JsonWriter writer, StiDataColumn column)
        {
            writer.WriteStartObject();
            WriteElement(writer, "Name", column.Name);
            WriteElement(writer, "NameInSource", column.NameInSource);
            WriteType(writer, "Type", column.Type);
            writer.WriteEndObject();
        }

        private static void WriteElement(JsonWriter writer, string name, string value)
        {
            writer.WritePropertyName(name);
            // Null is written explicitly, so every key is present whether or not the value is set.
            if (value != null) writer.WriteValue(value); else writer.WriteNull();
        }
     
        private static void WriteType(JsonWriter writer, string name, Type type)
        {
            writer.WritePropertyName(name);
            if (type != null) writer.WriteValue(StiTypeValueConverter.ConvertTypeToString(type)); 
            else writer.WriteNull();
        }
        #endregion
        
        #region Methods.Read
        public static void Read(JsonReader reader, StiDataColumn column)
        {
            // The token must be a JSON object, since only that enumerates as name/value pairs.
            var jObject = JToken.ReadFrom(reader).Cast<KeyValuePair<string, JToken>>();
            ReadValue(jObject, column);
        }

        private static void ReadValue(IEnumerable<KeyValuePair<string, JToken>> jsonObject, StiDataColumn column)
        {
            // A missing key, a JSON null and an empty string all read back as null. For example,
            // "Name": "" leaves Name null.
            column.NameInSource = ReadValue(jsonObject, "NameInSource") as string;
            column.Name = ReadValue(jsonObject, "Name") as string;
            var typeStr = ReadValue(jsonObject, "Type") as string;
            // A missing or empty Type gives a null typeStr, which is passed to ConvertStringToType
            // unchanged.
            column.Type = StiTypeValueConverter.ConvertStringToType(typeStr);
        }

        private static object ReadValue(IEnumerable<KeyValuePair<string, JToken>> jsonObject, string name)
        {
            var jToken = jsonObject.FirstOrDefault(a => a.Key == name).Value;
            if (jToken == null) return null;

            // For a string value, ToString gives the raw text without quotes. For a nested object
            // or array, it gives that JSON text.
            var csJson = jToken.ToString();
            if (!string.IsNullOrEmpty(csJson))
                return csJson;

            return null;
        }
        #endregion
    }
}
