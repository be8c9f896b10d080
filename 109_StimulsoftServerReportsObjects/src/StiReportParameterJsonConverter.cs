/*
 * Converts StiReportParameter to and from a JSON object whose "Ident" member says how Value is
 * shaped: "Single" for one value, "Range" for a Range, or "List" for an IStiList. Types and values
 * are written as strings through StiTypeValueConverter, so reading depends on turning each type
 * string back into a type before its value string can be parsed. The Newtonsoft entry points
 * WriteJson and ReadJson call the static Write and Read, which branch on the value's runtime type
 * or on Ident. A single value looks like {"Ident":"Single","Name":...,"Type":...,"Value":...}.
 */
using System;
using System.Linq;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Report;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Reports.Objects
{
	public class StiReportParameterJsonConverter : JsonConverter
	{
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // The "as" cast turns any non-parameter value into null, so Write emits a JSON null
            // for it.
            Write(writer, value as StiReportParameter);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object value, JsonSerializer serializer)
        {
            // Fills the existing instance when one is supplied, so Name and Value from JSON
            // overwrite it. Otherwise a new parameter is created.
            var param = value is StiReportParameter ? value as StiReportParameter : new StiReportParameter();
            Read(reader, param); 
            return param;
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(StiReportParameter);
        }

        public static void Write(JsonWriter writer, StiReportParameter parameter)
        {
			if (parameter == null)
			{
				writer.WriteNull();
				return;
			}

            // IStiList is tested before Range, so a value that is both is written as a list.
            if (parameter.Value is IStiList)
            {
                WriteList(writer, parameter);
            }
            else if (parameter.Value is Range)
            {
                WriteRange(writer, parameter);
            }
            else
            {
                WriteSingleValue(writer, parameter);
            }
        }

        private static void WriteList(JsonWriter writer, StiReportParameter parameter)
        {
            writer.WriteStartObject();

            writer.WritePropertyName("Ident");
            writer.WriteValue("List");

            // In a list, Name is omitted entirely when null. The range and single forms write an
            // explicit null instead.
            if (parameter.Name != null) WriteElement(writer, "Name", parameter.Name);

            WriteType(writer, "ListType", parameter.Value != null ? parameter.Value.GetType() : null);

            writer.WritePropertyName("Values");
            writer.WriteStartArray();
            // Each element becomes a nested "Single" object with its own Type and Value but no
            // Name. Elements of mixed types therefore keep their individual types.
            foreach (var valueObject in parameter.Value as IStiList)
            {
                writer.WriteStartObject();
                writer.WritePropertyName("Ident");
                writer.WriteValue("Single");

                WriteType(writer, "Type", valueObject != null ? valueObject.GetType() : null);
                WriteValue(writer, "Value", valueObject);

                writer.WriteEndObject();
            }
            writer.WriteEndArray();

            writer.WriteEndObject();
        }

        private static void WriteRange(JsonWriter writer, StiReportParameter parameter)
        {
            var range = parameter.Value as Range;

            // Range bounds may be null, so each type is taken only from a non-null bound and
            // written as null otherwise.
            var fromValue = range != null ? range.FromObject : null;
            var toValue = range != null ? range.ToObject : null;
            var rangeType = range != null ? range.GetType() : null;
            var fromType = fromValue != null ? fromValue.GetType() : null;
            var toType = toValue != null ? toValue.GetType() : null;

            writer.WriteStartObject();
            writer.WritePropertyName("Ident");
            writer.WriteValue("Range");

            WriteElement(writer, "Name", parameter.Name);
            WriteType(writer, "RangeType", rangeType);
            WriteType(writer, "FromType", fromType);
            WriteType(writer, "ToType", toType);
            WriteValue(writer, "FromValue", fromValue);
            WriteValue(writer, "ToValue", toValue);

            writer.WriteEndObject();
        }

        private static void WriteSingleValue(JsonWriter writer, StiReportParameter parameter)
        {
            writer.WriteStartObject();
            writer.WritePropertyName("Ident");
            writer.WriteValue("Single");

            WriteElement(writer, "Name", parameter.Name);
            WriteType(writer, "Type", parameter.Value != null ? parameter.Value.GetType() : null);
            WriteValue(writer, "Value", parameter.Value);

            writer.WriteEndObject();
        }

        /// <summary>
        /// Always writes the property name, so the member is present with a null value rather than
        /// missing.
        /// </summary>
        private static void WriteElement(JsonWriter writer, string name, string value)
        {
            writer.WritePropertyName(name);
            if (value != null) writer.WriteValue(value);
            else writer.WriteNull();
        }

        /// <summary>
        /// Stores the type as its string form from StiTypeValueConverter; a null type becomes a
        /// JSON null.
        /// </summary>
        private static void WriteType(JsonWriter writer, string name, Type type)
        {
            writer.WritePropertyName(name);
            if (type != null)
            {
                writer.WriteValue(StiTypeValueConverter.ConvertTypeToString(type));
            }
            else
            {
                writer.WriteNull();
            }
        }

        /// <summary>
        /// Stores the value as its string form from StiTypeValueConverter; reading parses it back
        /// using the type written beside it.
        /// </summary>
        private static void WriteValue(JsonWriter writer, string name, object value)
        {
            writer.WritePropertyName(name);
            if (value != null)
            {
                writer.WriteValue(StiTypeValueConverter.ConvertValueToString(value));
            }
            else
            {
                writer.WriteNull();
            }
        }

        public static void Read(JsonReader reader, StiReportParameter parameter)
        {
            // JToken.ReadFrom consumes the whole current token from the reader, and enumerating it
            // as key/value pairs walks the object's members by name.
            var jsonObject = JToken.ReadFrom(reader).Cast<System.Collections.Generic.KeyValuePair<string, JToken>>();
            var ident = jsonObject.FirstOrDefault(a => a.Key == "Ident").Value;
            // When Ident is missing the parameter is left untouched; an unrecognized Ident also
            // falls through every branch without a change.
            if (ident == null) return;

            var identValue = ident.ToString();
            if (identValue == "Single") ReadSingleValue(jsonObject, parameter);
            else if (identValue == "Range") ReadRange(jsonObject, parameter);
            else if (identValue == "List") ReadList(jsonObject, parameter);
        }

        private static void ReadRange(System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, JToken>> jsonObject, StiReportParameter parameter)
        {
            parameter.Name = ReadValue(jsonObject, "Name") as string;
            // All members are read as strings first; ReadValue gives null for a member that is
            // absent.
            var rangeType = ReadValue(jsonObject, "RangeType") as string;
            var fromType = ReadValue(jsonObject, "FromType") as string;
            var toType = ReadValue(jsonObject, "ToType") as string;
            var fromValue = ReadValue(jsonObject, "FromValue") as string;
            var toValue = ReadValue(jsonObject, "ToValue") as string;

            var typeRange = StiTypeValueConverter.ConvertStringToType (rangeType);
            var typeFrom = StiTypeValueConverter.ConvertStringToType(fromType);
            var typeTo = StiTypeValueConverter.ConvertStringToType(toType);

            // A Range is created only when the type string resolves to a type assignable to Range.
            var range = typeRange != null && typeof(Range).IsAssignableFrom(typeRange) ? StiActivator.CreateObject(typeRange) as Range : null;
            // A bound whose type string does not resolve becomes null, whatever its value string
            // holds.
            range.FromObject = typeFrom == null ? null : StiTypeValueConverter.ConvertStringToValue (typeFrom, fromValue);
            range.ToObject = typeTo == null ? null : StiTypeValueConverter.ConvertStringToValue (typeTo, toValue);

            parameter.Value = range;
        }

        private static void ReadList(System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, JToken>> jsonObject, StiReportParameter parameter)
        {
            parameter.Name = ReadValue(jsonObject, "Name") as string;
            // ListType is resolved first, and a list is instantiated only when the type implements
            // IStiList.
            var typeList = StiTypeValueConverter.ConvertStringToType(ReadValue(jsonObject, "ListType") as string);
            var valueList = typeList != null && typeof(IStiList).IsAssignableFrom(typeList) ? StiActivator.CreateObject(typeList) as IStiList : null;

            var valuesArray = jsonObject.FirstOrDefault(a => a.Key == "Values").Value;
            // Walks the "Values" array written by WriteList; each element is read back as its own
            // Type and Value pair.
            foreach (JToken value in valuesArray)
            {
                var valueObject = value.Cast<System.Collections.Generic.KeyValuePair<string, JToken>>();
                var type = valueObject.FirstOrDefault(a => a.Key == "Type").Value.ToString();
                var val = valueObject.FirstOrDefault(a => a.Key == "Value").Value.ToString();

                var vType = StiTypeValueConverter.ConvertStringToType(type);
                // An element whose type does not resolve is added as null, so the list keeps its
                // element count.
                var v = vType == null ? null : StiTypeValueConverter.ConvertStringToValue(vType, val);
                valueList.AddElement(v);
            }

            parameter.Value = valueList;
        }

        private static void ReadSingleValue(System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, JToken>> jsonObject, StiReportParameter parameter)
        {
            parameter.Name = ReadValue(jsonObject, "Name") as string;
            var typeValue = ReadValue(jsonObject, "Type") as string;
            var value = ReadValue(jsonObject, "Value") as string;

            // When the type string does not resolve, Value is set to null rather than left as it
            // was.
            var vType = StiTypeValueConverter.ConvertStringToType(typeValue);
            parameter.Value = vType == null ? null : StiTypeValueConverter.ConvertStringToValue(vType, value);
        }

        /// <summary>
        /// FirstOrDefault on key/value pairs yields a default pair whose Value is null when the
        /// name is absent, which produces the null return here.
        /// </summary>
        private static object ReadValue(System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, JToken>> jsonObject, string name)
        {
            var element = jsonObject.FirstOrDefault(a => a.Key == name).Value;
            return element == null ? null : element.ToString();
        }
    }
}
