/*
 * A named report parameter that holds any value. It is read and written as JSON through
 * StiReportParameterJsonConverter, both when Json.NET meets it and via LoadFromString and
 * SaveToString. Value can be set only within the assembly. Equals treats two parameters as equal
 * when the names match and the values are both null, or share a runtime type and are equal under
 * that type's Equals.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Text;
namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StiReportParameterJsonConverter))]
    public class StiReportParameter : StiObject
    {
        #region Properties
        public string Name { get; set; }

        public object Value { get; internal set; }
        #endregion

        #region Methods.override
        public override bool Equals(object obj)
        {
            StiReportParameter a = obj as StiReportParameter;

            // string.Equals with one argument is ordinal and case-sensitive, so "Date" and "date"
            // differ.
            if (!Name.Equals(a.Name))
                return false;

            if ((Value != null) && (a.Value == null))
                return false;

            if ((Value == null) && (a.Value != null))
                return false;

            if ((Value == null) && (a.Value == null))
                return true;

            // Types must match exactly, so an int 5 and a long 5 give false even though both hold
            // 5.
            if (Value.GetType() != a.Value.GetType())
                return false;

            return Value.Equals(a.Value);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion

        #region Methods.override
        public override void LoadFromString(string str)
        {
            ResetProperties();

            var sr = new StringReader(str);
            var jsonReader = new JsonTextReader(sr);

            // The converter fills this existing instance from the reader rather than creating a
            // new one.
            StiReportParameterJsonConverter.Read(jsonReader, this);
        }

        public override string SaveToString()
        {
            var b = new StringBuilder();
            using (var sw = new StringWriter(b))
            {
                using (var jsonWriter = new JsonTextWriter(sw))
                {
                    // Indented output, an English culture and the Microsoft date form fix how the
                    // text is laid out. Dates come out as \/Date(ms)\/, and numbers and dates are
                    // formatted the same whatever the thread culture.
                    jsonWriter.Formatting = Formatting.Indented;
                    jsonWriter.Culture = StiCultureInfo.GetEN(false);
                    jsonWriter.DateFormatHandling = DateFormatHandling.MicrosoftDateFormat;

                    StiReportParameterJsonConverter.Write(jsonWriter, this);

                    return b.ToString();
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Defaults to the name "Parameter" with a null value.
        /// </summary>
        public StiReportParameter()
            : this("Parameter", null)
        {
        }

        public StiReportParameter(string name, object value)
        {
            Name = name;
            Value = value;
        }
        #endregion
    }
}
