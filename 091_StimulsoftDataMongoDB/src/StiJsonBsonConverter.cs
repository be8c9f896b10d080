/*
 * Converts between Newtonsoft JSON tokens and MongoDB BSON values in both directions, and maps
 * BSON values to CLR column types. The JToken and BsonValue dispatchers switch on the value's kind
 * and call the object and array overloads, which call the dispatchers again for each child, so
 * nested data is converted depth-first. Object keys pass through Escape going to BSON and Unescape
 * coming back. Every member is static and nothing is shared between calls.
 */
using System;

using MongoDB.Bson;
using MongoDB.Bson.Serialization;

using Newtonsoft.Json.Linq;
using JTokenType = Newtonsoft.Json.Linq.JTokenType;

namespace Stimulsoft.Data.MongoDB
{
    public static class StiJsonBsonConverter
    {
        #region JObject
        /// <summary>
        /// Copies each property in order, escaping its key and converting its value through the
        /// JToken dispatcher. Keys '$a' and '__a' both escape to '__a'.
        /// </summary>
        public static BsonDocument ToBson(this JObject source)
        {
            var result = new BsonDocument();

            foreach (var property in source)
            {
                var name = Escape(property.Key);
                
                result.Add(name, property.Value.ToBson());
            }

            return result;
        }

        /// <summary>
        /// Each element name is unescaped, so a stored key such as '__id' comes back as '$id' even
        /// if the source JSON already used '__id'.
        /// </summary>
        public static JObject ToJToken(this BsonDocument source)
        {
            JObject result = new JObject();

            foreach (var element in source)
            {
                string name = Unescape(element.Name);

                result.Add(name, element.Value.ToJToken());
            }

            return result;
        }
        #endregion

        #region JArray
        public static BsonArray ToBson(this JArray source)
        {
            BsonArray result = new BsonArray();
            foreach (var element in source)
            {
                result.Add(element.ToBson());
            }

            return result;
        }

        public static JArray ToJToken(this BsonArray source)
        {
            JArray result = new JArray();
            foreach (var element in source)
            {
                result.Add(element.ToJToken());
            }

            return result;
        }
        #endregion

        /// <summary>
        /// Numbers, strings, booleans and bytes pass the boxed CLR value to BsonValue.Create, so
        /// the BSON type follows that value. TimeSpan, Date, Guid and Uri are stored as their
        /// ToString text, so a date does not return as a BSON DateTime. Token kinds with no case,
        /// such as Comment, Raw or Property, throw.
        /// </summary>
        public static BsonValue ToBson(this JToken source)
        {
            switch (source.Type)
            {
                case JTokenType.Object:
                    return ((JObject)source).ToBson();

                case JTokenType.Array:
                    return ((JArray)source).ToBson();

                case JTokenType.Float:
                    return BsonValue.Create(((JValue)source).Value);

                case JTokenType.Integer:
                    return BsonValue.Create(((JValue)source).Value);

                case JTokenType.String:
                    return BsonValue.Create(((JValue)source).Value);

                case JTokenType.Undefined:
                    return BsonUndefined.Value;

                case JTokenType.Null:
                    return BsonNull.Value;

                case JTokenType.TimeSpan:
                    return BsonValue.Create(((JValue)source).Value.ToString());

                case JTokenType.Boolean:
                    return BsonValue.Create(((JValue)source).Value);

                case JTokenType.Date:
                    // DateTime.ToString() with no format uses the current culture, so the stored
                    // text depends on the machine's locale.
                    return BsonValue.Create(((JValue)source).Value.ToString());
                
                case JTokenType.Guid:
                    return BsonValue.Create(((JValue)source).Value.ToString());

                case JTokenType.Uri:
                    return BsonValue.Create(((JValue)source).Value.ToString());

                case JTokenType.Bytes:
                    return BsonValue.Create(((JValue)source).Value);

                default:
                    throw new NotSupportedException($"Cannot convert {source.GetType()} to Bson.");
            }
        }

        /// <summary>
        /// DateTime values are converted to UTC before wrapping. Kinds with no case, such as
        /// ObjectId or Timestamp, fall to the default and become their ToString text, so an _id
        /// comes back as a plain string.
        /// </summary>
        public static JToken ToJToken(this BsonValue source)
        {
            switch (source.BsonType)
            {
                case BsonType.Document: 
                    return source.AsBsonDocument.ToJToken();

                case BsonType.Array:
                    return source.AsBsonArray.ToJToken();

                case BsonType.Double:
                    return new JValue(source.AsDouble);

                case BsonType.String:
                    return new JValue(source.AsString);

                case BsonType.Boolean:
                    return new JValue(source.AsBoolean);

                case BsonType.DateTime:
                    return new JValue(source.ToUniversalTime());

                case BsonType.Int32:
                    return new JValue(source.AsInt32);

                case BsonType.Int64:
                    return new JValue(source.AsInt64);

                case BsonType.Decimal128:
                    return new JValue(source.AsDecimal);

                case BsonType.Binary:
                    return new JValue(source.AsBsonBinaryData.Bytes);

                case BsonType.Null:
                    return JValue.CreateNull();

                case BsonType.Undefined:
                    return JValue.CreateUndefined();

                default:
                    return new JValue(source.ToString());
            }
        }

        /// <summary>
        /// Chooses a DataTable column type from a sample value. Documents, arrays, null and every
        /// unlisted kind map to string.
        /// </summary>
        public static Type ToSystemType(this BsonValue source)
        {
            switch (source.BsonType)
            {
                case BsonType.Document:
                    return typeof(string);

                case BsonType.Array:
                    return typeof(string);

                case BsonType.Double:
                    return typeof(double);

                case BsonType.String:
                    return typeof(string);

                case BsonType.Boolean:
                    return typeof(bool);

                case BsonType.DateTime:
                    return typeof(DateTime);

                case BsonType.Int32:
                    return typeof(int);

                case BsonType.Int64:
                    return typeof(long);

                case BsonType.Decimal128:
                    return typeof(decimal);

                case BsonType.Binary:
                    return typeof(byte[]);

                default:
                    return typeof(string);
            }
        }

        #region Implementation
        /// <summary>
        /// Only the first character is checked: '$name' becomes '__name', while a '$' later in the
        /// key is kept. The empty check keeps value[0] from throwing.
        /// </summary>
        private static string Escape(string value)
        {
            if (value.Length == 0)
            {
                return value;
            }

            if (value[0] == '$')
            {
                return "__" + value.Substring(1);
            }

            return value;
        }

        /// <summary>
        /// A key needs at least two characters to carry the '__' prefix; '__x' becomes '$x', and
        /// shorter keys are returned unchanged.
        /// </summary>
        private static string Unescape(string value)
        {
            if (value.Length < 2)
            {
                return value;
            }

            if (value[0] == '_' && value[1] == '_')
            {
                return "$" + value.Substring(2);
            }

            return value;
        }
        #endregion
    }
}
