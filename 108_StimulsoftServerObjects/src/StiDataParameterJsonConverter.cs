/*
 * Writes a StiDataParameter as a JSON object with Name and Type, followed by either Value or an
 * IsNull marker. Value is converted to text by StiTypeValueConverter, and IsNull is used when the
 * value is null. Reading resolves the type first, because the value text is converted back with
 * that type. Keys are matched by exact name. ReadJson fills a supplied parameter or creates a new
 * one.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Server.Objects
{
    public class StiDataParameterJsonConverter : JsonConverter
    {
        #region Methods.Json
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }
            WriteValue(writer, value as StiDataParameter);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object value, JsonSerializer serializer)
        {
            var parameter = value is StiDataParameter ? value as StiDataParameter : new StiDataParameter();
            Read(reader, parameter);
            return parameter;
        }
        #endregion

        #region Methods.Override
        public override bool CanConvert(Type objectType) => objectType == typeof(StiDataParameter);
        #endregion

        #region Methods.Write
        private static void WriteValue(JsonWriter writer, StiDataParameter parameter)
        {
            writer.WriteStartObject();
            WriteElement(writer, "Name", parameter.Name);
            WriteType(writer, "Type", parameter.Type);
            // A null value is written as "IsNull": "true" in place of a Value key. On reading,
            // this sets Value to null without calling the value converter.
            if (parameter.Value == null)
                WriteValue(writer, "IsNull", "true");
            else
                WriteValue(writer, "Value", parameter.Value);
            writer.WriteEndObject();
        }

        private static void WriteElement(JsonWriter writer, string name, string value)
        {
            writer.WritePropertyName(name);
            if (value != null) writer.WriteValue(value); else writer.WriteNull();
        }

        private static void WriteType(JsonWriter writer, string name, Type type)
        {
            writer.WritePropertyName(name);
            if (type != null) writer.WriteValue(StiTypeValueConverter.ConvertTypeToString(type));
            else writer.WriteNull();
        }

        private static void WriteValue(JsonWriter writer, string name, object value)
        {
            writer.WritePropertyName(name);
            // When reached from the parameter writer, value is already known to be non-null.
            if (value != null) writer.WriteValue(StiTypeValueConverter.ConvertValueToString(value));
            else writer.WriteNull();
        }
        #endregion

        #region Methods.Read
        public static void Read(JsonReader reader, StiDataParameter parameter)
        {
            var jObject = JToken.ReadFrom(reader).Cast<KeyValuePair<string, JToken>>();
            ReadValue(jObject, parameter);
        }

        private static void ReadValue(IEnumerable<KeyValuePair<string, JToken>> jsonObject, StiDataParameter parameter)
        {
            parameter.Name = ReadValue(jsonObject, "Name") as string;
            var typeStr = ReadValue(jsonObject, "Type") as string;
            var valueStr = ReadValue(jsonObject, "Value") as string;
            // Only the exact text "true" counts as null. A JSON boolean true reads back through
            // ToString as "True" and so takes the conversion branch instead.
            var isNullStr = ReadValue(jsonObject, "IsNull") as string;
            // The type is resolved before the value, because ConvertStringToValue depends on it.
            parameter.Type = StiTypeValueConverter.ConvertStringToType(typeStr);
            if(isNullStr == "true")
            {
                parameter.Value = null;
            }
            else
            {
                // If Value is missing or empty, valueStr is null, and that null is passed to the
                // converter along with the type.
                parameter.Value = StiTypeValueConverter.ConvertStringToValue(parameter.Type, valueStr);
            }
            
        }

        private static object ReadValue(IEnumerable<KeyValuePair<string, JToken>> jsonObject, string name)
        {
            var jToken = jsonObject.FirstOrDefault(a => a.Key == name).Value;
            if (jToken == null) return null;

            // A numeric token comes back as its text, so 5 becomes "5" before type conversion.
            // JSON null and empty strings still come back as null.
            var csJson = jToken.ToString();
            if (!string.IsNullOrEmpty(csJson))
                return csJson;

            return null;
        }
        #endregion
    }
}
