using System;
using System.Collections.Generic;
using System.IO;
using System.Numerics;
using Newtonsoft.Json;

namespace Stimulsoft.Base.Json2
{
    /// <summary>
    /// Reads JSON text, with the Newtonsoft.Json reader, into a plain object tree: an object becomes
    /// Dictionary&lt;string, object&gt;, an array List&lt;object&gt;, a number decimal (double when it
    /// does not fit), and true, false, null and strings their .NET values (dates stay strings).
    /// </summary>
    internal static class JsonSerializer
    {
        #region Methods
        /// <summary>
        /// Reads a JSON text into an object tree; empty text gives null. Malformed text throws
        /// JsonReaderException.
        /// </summary>
        public static object Deserialize(string text)
        {
            if (text == null)
                return null;

            try
            {
                return Deserialize(text, FloatParseHandling.Decimal);
            }
            catch (JsonReaderException)
            {
                // A number beyond the decimal range: read the numbers as double instead.
                return Deserialize(text, FloatParseHandling.Double);
            }
        }

        private static object Deserialize(string text, FloatParseHandling floatParseHandling)
        {
            using (var reader = new JsonTextReader(new StringReader(text)))
            {
                reader.DateParseHandling = DateParseHandling.None;
                reader.FloatParseHandling = floatParseHandling;

                if (!reader.Read())
                    return null;

                var value = ReadValue(reader);

                // Throws on text after the value.
                while (reader.Read()) { }

                return value;
            }
        }

        private static object ReadValue(JsonReader reader)
        {
            while (reader.TokenType == JsonToken.Comment && reader.Read()) { }

            switch (reader.TokenType)
            {
                case JsonToken.StartObject:
                    var dict = new Dictionary<string, object>();
                    while (reader.Read() && reader.TokenType != JsonToken.EndObject)
                    {
                        if (reader.TokenType == JsonToken.Comment) continue;

                        var name = (string)reader.Value;
                        reader.Read();

                        // A repeated name keeps the last value.
                        dict[name] = ReadValue(reader);
                    }
                    return dict;

                case JsonToken.StartArray:
                    var list = new List<object>();
                    while (reader.Read() && reader.TokenType != JsonToken.EndArray)
                    {
                        if (reader.TokenType == JsonToken.Comment) continue;

                        list.Add(ReadValue(reader));
                    }
                    return list;

                case JsonToken.Integer:
                    return ToNumber(reader.Value);

                case JsonToken.Float:
                    return reader.Value is double number && Math.Abs(number) < (double)decimal.MaxValue ? (decimal)number : reader.Value;

                case JsonToken.Null:
                case JsonToken.Undefined:
                    return null;

                default:
                    return reader.Value;
            }
        }

        private static object ToNumber(object value)
        {
            if (value is BigInteger big)
                return big >= (BigInteger)decimal.MinValue && big <= (BigInteger)decimal.MaxValue ? (decimal)big : (double)big;

            return Convert.ToDecimal(value);
        }
        #endregion
    }
}
