#region Usings

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
#if NETSTANDARD || NETCOREAPP || NET5_0
#endif
#endregion

namespace Stimulsoft.Report.Dictionary
{
    public static class StiJsonBusinessObjectHelper
    {
        public static bool IsJsonData(object value)
        {
            return value is JToken && StiOptions.Dictionary.BusinessObjects.AllowUseJsonObjects;
        }

        public static bool IsJsonType(Type type)
        {
            return type != null && typeof(JToken).IsAssignableFrom(type) && StiOptions.Dictionary.BusinessObjects.AllowUseJsonObjects;
        }

        public static StiDataColumnsCollection GetColumnsFromJson(JToken token)
        {
            token = UnwrapToken(token);

            if (token is JArray jArray)
                return GetColumnsFromJArray(jArray);

            if (token is JObject jObject)
                return GetColumnsFromJObject(jObject);

            var columns = new StiDataColumnsCollection();
            if (token is JValue value && value.Value != null)
                columns.Add(new StiDataColumn("Data", "Data", GetColumnTypeFromJToken(value)));

            return columns;
        }

        private static StiDataColumnsCollection GetColumnsFromJArray(JArray jArray)
        {
            var columnNames = new List<string>();
            var columnTypes = new Dictionary<string, Type>();

            foreach (var item in jArray)
            {
                var itemValue = UnwrapToken(item);
                if (itemValue is JObject jObject)
                {
                    foreach (var property in jObject.Properties())
                        MergeColumn(columnNames, columnTypes, property.Name, GetColumnTypeFromJToken(property.Value));
                }
                else if (itemValue is JValue value)
                    MergeColumn(columnNames, columnTypes, "Data", GetColumnTypeFromJToken(value));
            }

            return CreateColumns(columnNames, columnTypes);
        }

        private static StiDataColumnsCollection GetColumnsFromJObject(JObject jObject)
        {
            var columnNames = new List<string>();
            var columnTypes = new Dictionary<string, Type>();

            foreach (var property in jObject.Properties())
                MergeColumn(columnNames, columnTypes, property.Name, GetColumnTypeFromJToken(property.Value));

            return CreateColumns(columnNames, columnTypes);
        }

        private static StiDataColumnsCollection CreateColumns(List<string> names, Dictionary<string, Type> types)
        {
            var columns = new StiDataColumnsCollection();

            foreach (var name in names)
                columns.Add(new StiDataColumn(name, name, types[name] ?? typeof(string)));

            return columns;
        }

        private static void MergeColumn(List<string> names, Dictionary<string, Type> types, string name, Type type)
        {
            if (!types.TryGetValue(name, out var currentType))
            {
                names.Add(name);
                types[name] = type;

                return;
            }

            if (currentType == null)
            {
                types[name] = type;
                return;
            }

            if (type != null && type != currentType)
                types[name] = MergeColumnTypes(currentType, type);
        }

        private static Type MergeColumnTypes(Type first, Type second)
        {
            if (first == typeof(JArray) || second == typeof(JArray))
                return typeof(JArray);

            if (first == typeof(JObject) || second == typeof(JObject))
                return typeof(JObject);

            if (IsNumericType(first) && IsNumericType(second))
            {
                return first == typeof(decimal) || second == typeof(decimal)
                    ? typeof(decimal)
                    : typeof(double);
            }

            return typeof(string);
        }

        private static bool IsNumericType(Type type)
        {
            return type == typeof(long) ||
                type == typeof(int) ||
                type == typeof(short) ||
                type == typeof(sbyte) ||
                type == typeof(ulong) ||
                type == typeof(uint) ||
                type == typeof(ushort) ||
                type == typeof(byte) ||
                type == typeof(double) ||
                type == typeof(float) ||
                type == typeof(decimal);
        }

        private static Type GetColumnTypeFromJToken(JToken token)
        {
            if (token == null)
                return null;

            switch (token.Type)
            {
                case JTokenType.Object:
                    return typeof(JObject);

                case JTokenType.Array:
                    return typeof(JArray);

                case JTokenType.Property:
                    return GetColumnTypeFromJToken(((JProperty)token).Value);

                default:
                    var value = (token as JValue)?.Value;
                    if (value == null)
                        return null;

                    if (value is Uri)
                        return typeof(string);

                    return value.GetType();
            }
        }

        public static object GetValueFromJson(JToken token, string name)
        {
            token = UnwrapToken(token);

            if (token is JArray jArray)
                token = UnwrapToken(GetElementFromJArray(jArray));

            if (token is JObject jObject)
                return ConvertJTokenToValue(jObject[name]);

            if (token is JValue value)
                return GetValueFromJValue(value);

            return null;
        }

        public static object GetElementFromJson(JToken token, string name)
        {
            token = UnwrapToken(token);

            if (token is JArray jArray)
            {
                JToken firstValue = null;

                foreach (var item in jArray)
                {
                    var value = (UnwrapToken(item) as JObject)?[name];
                    if (value == null || value.Type == JTokenType.Null || value.Type == JTokenType.Undefined)
                        continue;

                    if (firstValue == null)
                        firstValue = value;

                    if (!(value is JArray valueArray) || valueArray.Count != 0)
                        return ConvertJTokenToValue(value);
                }

                return ConvertJTokenToValue(firstValue);
            }

            if (token is JObject jObject)
                return ConvertJTokenToValue(jObject[name]);

            if (token is JValue value2)
                return GetValueFromJValue(value2);

            return null;
        }

        private static JToken GetElementFromJArray(JArray jArray)
        {
            foreach (var item in jArray)
            {
                if (item != null && item.Type != JTokenType.Null && item.Type != JTokenType.Undefined)
                    return item;
            }

            return null;
        }

        public static object ConvertJTokenToValue(JToken token)
        {
            token = UnwrapToken(token);

            if (token is JValue value)
                return GetValueFromJValue(value);

            return token;
        }

        private static object GetValueFromJValue(JValue value)
        {
            if (value.Value is Uri uri)
                return uri.OriginalString;

            return value.Value;
        }

        public static IEnumerable<JToken> GetRowsFromJson(JToken token)
        {
            token = UnwrapToken(token);

            if (token is JArray jArray)
            {
                foreach (var item in jArray)
                {
                    if (item != null && item.Type != JTokenType.Null && item.Type != JTokenType.Undefined)
                        yield return item;
                }
            }
            else if (token != null && token.Type != JTokenType.Null && token.Type != JTokenType.Undefined)
            {
                yield return token;
            }
        }

        public static IEnumerator GetEnumeratorFromJson(JToken token)
        {
            token = UnwrapToken(token);

            if (token is JArray jArray)
                return StiBusinessObjectHelper.GetEnumeratorFromIEnumerable(jArray);

            if (token == null || token.Type == JTokenType.Null || token.Type == JTokenType.Undefined)
                return null;

            return StiBusinessObjectHelper.GetEnumeratorFromClass(token);
        }

        public static int GetCountFromJson(JToken token)
        {
            token = UnwrapToken(token);

            if (token is JArray jArray)
                return jArray.Count;

            if (token == null || token.Type == JTokenType.Null || token.Type == JTokenType.Undefined)
                return 0;

            return 1;
        }

        private static JToken UnwrapToken(JToken token)
        {
            while (token is JProperty property)
                token = property.Value;

            return token;
        }
    }
}
