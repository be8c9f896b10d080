/*
 * Pairs a parameter name with a value of any type and round-trips it as indented JSON through
 * StiReportParameterJsonConverter, which the attribute also registers with Json.NET. Value has an
 * internal setter, so code outside this assembly can only supply it through the constructor.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Text;

namespace Stimulsoft.Server.Reports.Objects
{
    [JsonConverter(typeof(StiReportParameterJsonConverter))]
    public class StiReportParameter : StiObject
    {
        #region Properties
        public string Name { get; set; }

        public object Value { get; internal set; }
        #endregion

        #region Methods
        public override bool Equals(object obj)
        {
            var parameter = obj as StiReportParameter;
            if (parameter == null)
                return false;

            // Name is dereferenced directly, so a null Name on this side throws
            // NullReferenceException, and the string comparison is case-sensitive.
            if (!this.Name.Equals(parameter.Name))
                return false;

            if (this.Value != null && parameter.Value == null)
                return false;

            if (this.Value == null && parameter.Value != null)
                return false;

            if (this.Value == null && parameter.Value == null)
                return true;

            // Runtime types must match exactly, so an int 1 and a long 1 are reported unequal
            // before Value.Equals is ever reached.
            if (this.Value.GetType() != parameter.Value.GetType())
                return false;

            return this.Value.Equals(parameter.Value);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override void LoadFromString(string str)
        {
            this.ResetProperties();

            StiReportParameterJsonConverter.Read(new JsonTextReader(new StringReader(str)), this);
        }

        public override string SaveToString()
        {
            var sb = new StringBuilder();

            using (var sw = new StringWriter(sb))
            using (var jw = new JsonTextWriter(sw))
            {
                jw.Formatting = Formatting.Indented;
                // A fixed en-US culture with user overrides turned off keeps number formatting the
                // same on every machine. Dates are written in the Microsoft \/Date(...)\/ form
                // rather than ISO 8601.
                jw.Culture = new System.Globalization.CultureInfo("en-US", false);
                jw.DateFormatHandling = DateFormatHandling.MicrosoftDateFormat;

                StiReportParameterJsonConverter.Write(jw, this);

                return sb.ToString();
            }
        }
        #endregion

        #region Ctor
        /// <summary>
        /// The parameterless form produces a parameter named "Parameter" with a null Value.
        /// </summary>
        public StiReportParameter() : this("Parameter", null)
        { }

        public StiReportParameter(string name, object value)
        {
            this.Name = name;
            this.Value = value;
        }
        #endregion
    }
}
