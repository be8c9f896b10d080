using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Writes and reads the JSON of the chart, gauge and map parts (series, areas, axes, scales…) through their
    /// StiSerializable properties, as the XML serializer does: simple values as text, colors, fonts and brushes
    /// in the report's JSON form, parts as objects that name their class by "Ident", lists as numbered items. The
    /// properties of a component itself are left to its own JSON.
    /// </summary>
    internal static class StiChartJsonHelper
    {
        private static readonly StiObjectStringConverter converter = new StiObjectStringConverter();

        public static JObject Save(object obj, StiJsonSaveMode mode)
        {
            var jObject = new JObject();
            jObject.AddPropertyIdent("Ident", obj.GetType().Name);

            foreach (var prop in GetProperties(obj.GetType()))
            {
                var attr = (StiSerializableAttribute)Attribute.GetCustomAttribute(prop, typeof(StiSerializableAttribute), true);
                if (mode == StiJsonSaveMode.Report && (attr.SerializeType & StiSerializeTypes.SerializeToSaveLoad) == 0) continue;
                if (mode == StiJsonSaveMode.Document && (attr.SerializeType & StiSerializeTypes.SerializeToDocument) == 0) continue;

                var value = prop.GetValue(obj, null);
                if (value == null || IsDefault(prop, value)) continue;

                var token = SaveValue(value, mode);
                if (token != null) jObject.Add(new JProperty(prop.Name, token));
            }
            return jObject;
        }

        private static JToken SaveValue(object value, StiJsonSaveMode mode)
        {
            if (value is Color color) return new JObject().AddPropertyColor("v", color, Color.Empty)["v"];
            if (value is Font font) return new JObject().AddPropertyFont("v", font)["v"];
            if (value is StiBrush brush) return new JObject().AddPropertyBrush("v", brush)["v"];
            if (value is StiBorder border) return new JObject().AddPropertyBorder("v", border)["v"];
            if (value is IStiJsonReportObject jsonObject) return jsonObject.SaveToJsonObject(mode);
            if (IsSimple(value.GetType())) return converter.ObjectToString(value);

            if (value is IEnumerable list)
            {
                var jList = new JObject();
                var index = 0;
                foreach (var item in list)
                {
                    if (item != null) jList.Add(new JProperty(index.ToString(), SaveValue(item, mode) ?? new JObject()));
                    index++;
                }
                return jList;
            }
            return null;
        }

        public static void Load(object obj, JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                var prop = GetProperties(obj.GetType()).FirstOrDefault(p => p.Name == property.Name);
                if (prop == null) continue;

                var current = prop.GetValue(obj, null);
                var value = LoadValue(property, prop.PropertyType, current);
                if (prop.CanWrite && (value != null || !prop.PropertyType.IsValueType)) prop.SetValue(obj, value, null);
            }
        }

        private static object LoadValue(JProperty property, Type type, object current)
        {
            if (type == typeof(Color)) return property.DeserializeColor();
            if (type == typeof(Font)) return property.DeserializeFont(current as Font);
            if (type == typeof(StiBrush)) return property.DeserializeBrush();
            if (type == typeof(StiBorder)) return StiJsonReportObjectHelper.DeserializeBorder(property);

            if (property.Value is JObject jItem)
            {
                if (typeof(IList).IsAssignableFrom(type) && !type.IsArray)
                {
                    var list = current as IList ?? (IList)Activator.CreateInstance(type);
                    list.Clear();
                    var itemType = GetItemType(type);
                    foreach (var item in jItem.Properties().Select(p => p.Value).OfType<JObject>())
                        list.Add(CreateItem(item, itemType));
                    return list;
                }
                if (type.IsArray)
                {
                    var items = jItem.Properties().Select(p => LoadValue(p, type.GetElementType(), null)).ToArray();
                    var array = Array.CreateInstance(type.GetElementType(), items.Length);
                    for (var index = 0; index < items.Length; index++) array.SetValue(items[index], index);
                    return array;
                }
                return CreateItem(jItem, type, current);
            }

            return converter.StringToObject(property.Value.ToObject<string>(), type);
        }

        /// <summary>
        /// Makes the object of a JSON item (of the class its Ident names) and reads it.
        /// </summary>
        public static object CreateItem(JObject jItem, Type baseType, object current = null)
        {
            var ident = jItem["Ident"]?.ToString();
            var type = string.IsNullOrEmpty(ident) ? current?.GetType() ?? baseType : StiReport.FindJsonType(ident, baseType);
            if (type == null) return current;

            var item = current != null && current.GetType() == type ? current : Activator.CreateInstance(type);
            if (item is IStiJsonReportObject jsonObject) jsonObject.LoadFromJsonObject(jItem);
            else Load(item, jItem);
            return item;
        }

        private static Type GetItemType(Type listType)
        {
            var indexer = listType.GetProperties().FirstOrDefault(p => p.Name == "Item" && p.GetIndexParameters().Length == 1 && p.GetIndexParameters()[0].ParameterType == typeof(int));
            return indexer?.PropertyType ?? typeof(object);
        }

        private static PropertyInfo[] GetProperties(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && p.IsDefined(typeof(StiSerializableAttribute), true)
                    && !p.DeclaringType.IsAssignableFrom(typeof(Components.StiComponent))
                    && ((StiSerializableAttribute)Attribute.GetCustomAttribute(p, typeof(StiSerializableAttribute), true)).Visibility != StiSerializationVisibility.Reference)
                .OrderBy(p => p.Name).ToArray();
        }

        private static bool IsDefault(PropertyInfo prop, object value)
        {
            var defaultValue = (DefaultValueAttribute)Attribute.GetCustomAttribute(prop, typeof(DefaultValueAttribute), true);
            return defaultValue != null && Equals(defaultValue.Value, value);
        }

        private static bool IsSimple(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(PointF)) return true;
            if (typeof(IEnumerable).IsAssignableFrom(type)) return false;
            var typeConverter = TypeDescriptor.GetConverter(type);
            return typeConverter.CanConvertTo(typeof(string)) && typeConverter.CanConvertFrom(typeof(string));
        }
    }
}
