/*
 * Holds one named report parameter and turns it into, or reads it from, standalone JSON text
 * through StiReportParameterJsonConverter. The parameter collection stores each parameter as such
 * a text, so both methods must keep the same layout the converter writes and reads.
 */
using Newtonsoft.Json;
using Stimulsoft.TaskScheduler.SaveLoad.Helpers;
using System.Globalization;
using System.IO;
using System.Text;

namespace Stimulsoft.TaskScheduler.SaveLoad.Actions
{
    public class StiReportParameter
    {
        #region Constructor
        public StiReportParameter()
        {
        }

        public StiReportParameter(string name, object value)
        {
            this.Name = name;
            this.Value = value;
        }
        #endregion

        #region Properties
        public string Name { get; set; }

        public object Value { get; set; }
        #endregion

        #region Methods
        public string SaveToString()
        {
            var sb = new StringBuilder();
            using (var strWriter = new StringWriter(sb))
            {
                using (var jsonWriter = new JsonTextWriter(strWriter))
                {
                    // The fixed en-US culture and Microsoft date format keep the text independent
                    // of the machine's regional settings.
                    jsonWriter.Formatting = Formatting.Indented;
                    jsonWriter.Culture = new CultureInfo("en-US", false);
                    jsonWriter.DateFormatHandling = DateFormatHandling.MicrosoftDateFormat;

                    StiReportParameterJsonConverter.Write(jsonWriter, this);

                    return sb.ToString();
                }
            }
        }

        /// <summary>
        /// Expects text in the form SaveToString produces; the converter is handed this existing
        /// instance to fill rather than creating a new one.
        /// </summary>
        public void LoadFromString(string text)
        {
            using (var strReader = new StringReader(text))
            {
                using (var jsonReader = new JsonTextReader(strReader))
                {
                    StiReportParameterJsonConverter.Read(jsonReader, this);
                }
            }
        }
        #endregion
    }
}
