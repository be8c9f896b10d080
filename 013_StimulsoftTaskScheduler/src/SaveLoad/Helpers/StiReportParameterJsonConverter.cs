/*
 * Writes a report parameter to JSON and reads it back, in one of three shapes marked by an "Ident"
 * property. Single holds a plain value, Range holds a Range with from and to ends, and List holds
 * an IStiList whose elements are stored as nested Single objects. Types and values are stored as
 * strings produced by StiTypeValueConverter, and reading turns them back through the same
 * converter. Read dispatches on Ident and fills the given parameter in place rather than creating
 * one.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Report;
using Stimulsoft.TaskScheduler.SaveLoad.Actions;

namespace Stimulsoft.TaskScheduler.SaveLoad.Helpers
{
    public static class StiReportParameterJsonConverter
    {
        /// <summary>
        /// Checks IStiList before Range, so a value matching both is written as a List. A null
        /// parameter becomes JSON null, and everything else is written as Single.
        /// </summary>
        public static void Write(JsonWriter writer, StiReportParameter parameter)
        {
            if (parameter == null)
            {
                writer.WriteNull();
                return;
            }

            if (parameter.Value is IStiList)
            {
                WriteList(writer, parameter);
                return;
            }

            if (parameter.Value is Range)
            {
                WriteRange(writer, parameter);
                return;
            }

            WriteSingleValue(writer, parameter);
        }

        private static void WriteList(JsonWriter writer, StiReportParameter parameter)
        {
            // Output looks like
            // {"Ident":"List","Name":...,"ListType":...,"Values":[{"Ident":"Single","Type":...,"Value":...}]}.
            // Unlike the other shapes, Name is left out entirely when it is null.
            writer.WriteStartObject();
            writer.WritePropertyName("Ident");
            writer.WriteValue("List");

            if (parameter.Name != null)
                WriteElement(writer, "Name", parameter.Name);

            WriteType(writer, "ListType", parameter.Value?.GetType());

            writer.WritePropertyName("Values");
            writer.WriteStartArray();
            foreach (var value in (IEnumerable)(parameter.Value as IStiList))
            {
                writer.WriteStartObject();
                writer.WritePropertyName("Ident");
                writer.WriteValue("Single");
                // Elements carry their own type and value but no name. A null element is written
                // with a null Type and a null Value.
                WriteType(writer, "Type", value?.GetType());
                WriteValue(writer, "Value", value);
                writer.WriteEndObject();
            }
            writer.WriteEndArray();

            writer.WriteEndObject();
        }

        private static void WriteRange(JsonWriter writer, StiReportParameter parameter)
        {
            // Each end gets its own type entry, so the two ends may have different runtime types.
            // A null end is written with a null type and a null value.
            var range = parameter.Value as Range;
            var fromObject = range?.FromObject;
            var toObject = range?.ToObject;

            var rangeType = range?.GetType();
            var fromType = fromObject?.GetType();
            var toType = toObject?.GetType();

            writer.WriteStartObject();
            writer.WritePropertyName("Ident");
            writer.WriteValue("Range");

            WriteElement(writer, "Name", parameter.Name);
            WriteType(writer, "RangeType", rangeType);
            WriteType(writer, "FromType", fromType);
            WriteType(writer, "ToType", toType);
            WriteValue(writer, "FromValue", fromObject);
            WriteValue(writer, "ToValue", toObject);
            
            writer.WriteEndObject();
        }

        private static void WriteSingleValue(JsonWriter writer, StiReportParameter parameter)
        {
            writer.WriteStartObject();
            writer.WritePropertyName("Ident");
            writer.WriteValue("Single");

            WriteElement(writer, "Name", parameter.Name);
            WriteType(writer, "Type", parameter.Value?.GetType());
            WriteValue(writer, "Value", parameter.Value);

            writer.WriteEndObject();
        }

        /// <summary>
        /// The three write helpers always emit the property name, then either the string or JSON
        /// null, so the key is present even when the value is absent.
        /// </summary>
        private static void WriteElement(JsonWriter writer, string name, string value)
        {
            writer.WritePropertyName(name);
            if (value != null)
                writer.WriteValue(value);
            else
                writer.WriteNull();
        }

        private static void WriteType(JsonWriter writer, string name, System.Type type)
        {
            writer.WritePropertyName(name);
            if (type != null)
                writer.WriteValue(StiTypeValueConverter.ConvertTypeToString(type));
            else
                writer.WriteNull();
        }

        private static void WriteValue(JsonWriter writer, string name, object value)
        {
            writer.WritePropertyName(name);
            if (value != null)
                writer.WriteValue(StiTypeValueConverter.ConvertValueToString(value));
            else
                writer.WriteNull();
        }

        /// <summary>
        /// Reads one JSON token from the reader and treats it as name/value pairs. A missing Ident,
        /// or an Ident value that is none of the three, returns without touching the parameter.
        /// </summary>
        public static void Read(JsonReader reader, StiReportParameter parameter)
        {
            var jsonObject = JToken.ReadFrom(reader).Cast<KeyValuePair<string, JToken>>();
            var identToken = jsonObject.FirstOrDefault(a => a.Key == "Ident").Value;
            if (identToken == null) return;

            var ident = identToken.ToString();
            // Ident values are compared exactly, so they must match the strings Write emits:
            // Single, Range or List.
            if (ident == "Single")
            {
                ReadSingleValue(jsonObject, parameter);
            }
            else if (ident == "Range")
            {
                ReadRange(jsonObject, parameter);
            }
            else if (ident == "List")
            {
                ReadList(jsonObject, parameter);
            }
        }

        private static void ReadRange(IEnumerable<KeyValuePair<string, JToken>> jsonObject, StiReportParameter parameter)
        {
            parameter.Name = ReadValue(jsonObject, "Name") as string;

            var rangeType = ReadValue(jsonObject, "RangeType") as string;
            var fromType = ReadValue(jsonObject, "FromType") as string;
            var toType = ReadValue(jsonObject, "ToType") as string;
            var fromValue = ReadValue(jsonObject, "FromValue") as string;
            var toValue = ReadValue(jsonObject, "ToValue") as string;

            // All three stored type names are resolved first. An end whose type name does not
            // resolve is set to null rather than converted.
            var rangeType2 = StiTypeValueConverter.ConvertStringToType(rangeType);
            var fromType2 = StiTypeValueConverter.ConvertStringToType(fromType);
            var toType2 = StiTypeValueConverter.ConvertStringToType(toType);

            // The range object is created from its stored type name only when the name resolves to
            // a Range subclass; any other type is not created.
            var range = rangeType2 != null && typeof(Range).IsAssignableFrom(rangeType2) ? StiActivator.CreateObject(rangeType2) as Range : null;
            range.FromObject = (fromType2 != null) ? StiTypeValueConverter.ConvertStringToValue(fromType2, fromValue) : null;
            range.ToObject = (toType2 != null) ? StiTypeValueConverter.ConvertStringToValue(toType2, toValue) : null;
            parameter.Value = range;
        }

        private static void ReadList(IEnumerable<KeyValuePair<string, JToken>> jsonObject, StiReportParameter parameter)
        {
            parameter.Name = ReadValue(jsonObject, "Name") as string;
            var listType = ReadValue(jsonObject, "ListType") as string;
            var listType2 = StiTypeValueConverter.ConvertStringToType(listType);

            // The list object is created from its stored type name only when the name resolves to a
            // type implementing IStiList; any other type is not created.
            var list = listType2 != null && typeof(IStiList).IsAssignableFrom(listType2) ? StiActivator.CreateObject(listType2) as IStiList : null;
            var valuesToken = jsonObject.FirstOrDefault(a => a.Key == "Values").Value;

            foreach (var valueToken in valuesToken)
            {
                var typeToken = valueToken.Cast<KeyValuePair<string, JToken>>().FirstOrDefault(v => v.Key == "Type").Value;
                var type = typeToken.ToString();

                var value = valueToken.Cast<KeyValuePair<string, JToken>>().FirstOrDefault(v => v.Key == "Value").Value;
                var text = value.ToString();
                var type2 = StiTypeValueConverter.ConvertStringToType(type);

                // Values are rebuilt in stored order. An element whose Type does not resolve is
                // added as null, so positions stay aligned with the written list.
                var result = type2 != null ? StiTypeValueConverter.ConvertStringToValue(type2, text) : null;
                list.AddElement(result);
            }

            parameter.Value = list;
        }

        /// <summary>
        /// Name, Type and Value are each read as text. When the type name does not resolve, the
        /// parameter's Value becomes null whatever the stored Value was.
        /// </summary>
        private static void ReadSingleValue(IEnumerable<KeyValuePair<string, JToken>> jsonObject, StiReportParameter parameter)
        {
            parameter.Name = ReadValue(jsonObject, "Name") as string;
            var type = ReadValue(jsonObject, "Type") as string;
            var value = ReadValue(jsonObject, "Value") as string;

            var type2 = StiTypeValueConverter.ConvertStringToType(type);
            parameter.Value = type2 != null ? StiTypeValueConverter.ConvertStringToValue(type2, value) : null;
        }

        /// <summary>
        /// Returns null only when the key is absent. A token that is present, whatever its JSON
        /// kind, is returned as its ToString text.
        /// </summary>
        private static object ReadValue(IEnumerable<KeyValuePair<string, JToken>> jsonObject, string name)
        {
            var token = jsonObject.FirstOrDefault(a => a.Key == name).Value;
            if (token == null) return null;

            return token.ToString();
        }
    }
}
