/*
 * Newtonsoft converter that writes an StiReportParameter as a JSON object tagged by Ident: Single
 * for one value, Range for a Range with from and to ends, and List for an IStiList. Types are
 * written as strings by StiTypeValueConverter.ConvertTypeToString and values by
 * ConvertValueToString, so every value travels as a string and the reader rebuilds it from its
 * stored type. Read parses one whole token, dispatches on Ident and fills the given parameter. The
 * static Write and Read can also be called directly, without a JsonSerializer.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Report;
using System;
using System.Linq;

namespace Stimulsoft.Server.Objects
{
    public class StiReportParameterJsonConverter : JsonConverter
    {
        #region Methods

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            Write(writer, value as StiReportParameter);
        }

        /// <summary>
        /// Fills the existing value when it is already a StiReportParameter, otherwise a new one,
        /// and returns that instance.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object value, JsonSerializer serializer)
        {
            StiReportParameter parameter = value is StiReportParameter ? value as StiReportParameter : new StiReportParameter();

            Read(reader, parameter);

            return parameter;
        }

        /// <summary>
        /// This is an exact type match, so subclasses of StiReportParameter are not picked up by
        /// this converter.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(StiReportParameter);
        }

        #region Write

        public static void Write(JsonWriter writer, StiReportParameter parameter)
        {
            if (parameter == null)
                writer.WriteNull();
            else
            {
                // IStiList is tested before Range, so a value that is both is written as a List; a
                // null Value falls through to the single form with a null Type.
                if (parameter.Value is IStiList)
                    WriteList(writer, parameter);
                else if (parameter.Value is Range)
                    WriteRange(writer, parameter);
                else
                    WriteSingleValue(writer, parameter);
            }
        }

        /// <summary>
        /// Output shape is
        /// {"Ident":"List","Name":...,"ListType":...,"Values":[{"Ident":"Single","Type":...,"Value":...},...]};
        /// Name is left out here when null, while the other forms write it as null, and items carry
        /// no Name.
        /// </summary>
        private static void WriteList(JsonWriter writer, StiReportParameter parameter)
        {
            writer.WriteStartObject();
            writer.WritePropertyName("Ident");
            writer.WriteValue("List");
            
            if (parameter.Name != null) WriteElement(writer, "Name", parameter.Name);

            // ListType is the runtime type of the list object, which ReadList creates again
            // through StiActivator.
            WriteType(writer, "ListType", parameter.Value != null ? parameter.Value.GetType() : (Type)null);

            writer.WritePropertyName("Values");
            writer.WriteStartArray();

            var list = parameter.Value as IStiList;

            foreach (object item in list)
            {
                writer.WriteStartObject();
                writer.WritePropertyName("Ident");
                writer.WriteValue("Single");
                WriteType(writer, "Type", item != null ? item.GetType() : (Type)null);
                WriteValue(writer, "Value", item);
                writer.WriteEndObject();
            }

            writer.WriteEndArray();
            writer.WriteEndObject();
        }

        /// <summary>
        /// The from and to ends keep their own types, so each end can be rebuilt with a different
        /// type, and a null end is written with a null type and value.
        /// </summary>
        private static void WriteRange(JsonWriter writer, StiReportParameter parameter)
        {
            Range range = parameter.Value as Range;
            object fromValue = range != null ? range.FromObject : null;
            object toValue = range != null ? range.ToObject : null;

            var rangeType = range != null ? range.GetType() : (Type)null;
            var fromType = fromValue != null ? fromValue.GetType() : (Type)null;
            var toType = toValue != null ? toValue.GetType() : (Type)null;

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
            WriteType(writer, "Type", parameter.Value != null ? parameter.Value.GetType() : (Type)null);

            WriteValue(writer, "Value", parameter.Value);
            
            writer.WriteEndObject();
        }

        /// <summary>
        /// This and the two helpers below always write the property name and fall back to a JSON
        /// null, so the key is present even when there is no value.
        /// </summary>
        private static void WriteElement(JsonWriter writer, string name, string value)
        {
            writer.WritePropertyName(name);

            if (value != null)
                writer.WriteValue(value);
            else
                writer.WriteNull();
        }

        private static void WriteType(JsonWriter writer, string name, Type type)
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
        #endregion

        #region Read

        public static void Read(JsonReader reader, StiReportParameter parameter)
        {
            // Reads one complete token from the reader and treats it as a sequence of name and
            // value pairs; keys are then matched case-sensitively.
            var jsonObject = JToken.ReadFrom(reader).Cast<System.Collections.Generic.KeyValuePair<string, JToken>>();

            JToken identToken = jsonObject.FirstOrDefault(x => x.Key == "Ident").Value;
            // With no Ident key the parameter is left unchanged, and an Ident other than Single,
            // Range or List falls through the switch with the same result.
            if (identToken == null)
                return;

            string ident = identToken.ToString();

            switch (ident)
            {
                case "Single":
                    ReadSingleValue(jsonObject, parameter);
                    break;

                case "Range":
                    ReadRange(jsonObject, parameter);
                    break;

                case "List":
                    ReadList(jsonObject, parameter);
                    break;
            }
        }

        /// <summary>
        /// Builds a Range only when RangeType resolves to a type assignable to Range, created
        /// through StiActivator; each end is converted with its own stored type, and an unresolved
        /// type gives a null end.
        /// </summary>
        private static void ReadRange(System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, JToken>> jsonObject, StiReportParameter parameter)
        {
            parameter.Name = ReadValue(jsonObject, "Name") as string;

            string rangeType = ReadValue(jsonObject, "RangeType") as string;

            string fromType = ReadValue(jsonObject, "FromType") as string;
            string toType = ReadValue(jsonObject, "ToType") as string;

            string fromValueStr = ReadValue(jsonObject, "FromValue") as string;
            string toValueStr = ReadValue(jsonObject, "ToValue") as string;

            Type rType = StiTypeValueConverter.ConvertStringToType(rangeType);
            
            Type fType = StiTypeValueConverter.ConvertStringToType(fromType);
            Type tType = StiTypeValueConverter.ConvertStringToType(toType);

            Range range = rType != null && typeof(Range).IsAssignableFrom(rType) ? StiActivator.CreateObject(rType) as Range : null;
            range.FromObject = fType == null ? null : StiTypeValueConverter.ConvertStringToValue(fType, fromValueStr);
            range.ToObject = tType == null ? null : StiTypeValueConverter.ConvertStringToValue(tType, toValueStr);

            parameter.Value = range;
        }

        /// <summary>
        /// Creates the list from ListType when that type implements IStiList, then converts each
        /// item of Values with its own Type and appends it in JSON order with AddElement; an item
        /// whose type does not resolve is added as null.
        /// </summary>
        private static void ReadList(System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, JToken>> jsonObject, StiReportParameter parameter)
        {
            parameter.Name = ReadValue(jsonObject, "Name") as string;

            string listType = ReadValue(jsonObject, "ListType") as string;
            Type lType = StiTypeValueConverter.ConvertStringToType(listType);
            IStiList list = lType != null && typeof(IStiList).IsAssignableFrom(lType) ? StiActivator.CreateObject(lType) as IStiList : null;
            JToken values = jsonObject.FirstOrDefault(x => x.Key == "Values").Value;

            foreach (JToken element in values)
            {
                string elementType = element.Cast<System.Collections.Generic.KeyValuePair<string, JToken>>().FirstOrDefault(x => x.Key == "Type").Value.ToString();
                string elementValue = element.Cast<System.Collections.Generic.KeyValuePair<string, JToken>>().FirstOrDefault(x => x.Key == "Value").Value.ToString();

                Type eType = StiTypeValueConverter.ConvertStringToType(elementType);

                object eValue = eType == null ? null : StiTypeValueConverter.ConvertStringToValue(eType, elementValue);

                list.AddElement(eValue);
            }

            parameter.Value = list;
        }

        /// <summary>
        /// Value is null when the stored Type string does not resolve to a type.
        /// </summary>
        private static void ReadSingleValue(System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, JToken>> jsonObject, StiReportParameter parameter)
        {
            parameter.Name = ReadValue(jsonObject, "Name") as string;

            string type = ReadValue(jsonObject, "Type") as string;
            string value = ReadValue(jsonObject, "Value") as string;

            Type valueType = StiTypeValueConverter.ConvertStringToType(type);

            parameter.Value = valueType == null ? null : StiTypeValueConverter.ConvertStringToValue(valueType, value);
        }

        /// <summary>
        /// Returns null only when the key is missing, because FirstOrDefault on a key and value
        /// pair yields a default pair with a null Value; otherwise it returns the token's string
        /// form.
        /// </summary>
        private static object ReadValue(System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, JToken>> jsonObject, string name)
        {
            var prop = jsonObject.FirstOrDefault(x => x.Key == name);
            if (prop.Value == null)
                return null;

            return prop.Value.ToString();
        }
        #endregion

        #endregion
    }
}
