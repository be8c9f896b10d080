/*
 * Stores report parameters as a JSON object keyed "0", "1" and so on, each value being the
 * parameter's own JSON text held as a string rather than a nested object. Loading parses each
 * string back into a new parameter and appends it, in document order, without clearing existing
 * entries.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.TaskScheduler.SaveLoad.Helpers;
using System.Collections.Generic;

namespace Stimulsoft.TaskScheduler.SaveLoad.Actions
{
    public sealed class StiReportParameterCollection : List<StiReportParameter>
    {
        #region Methods
        public JObject SaveToJsonObject()
        {
            var jObject = new JObject();

            var index = 0;
            foreach (var item in this)
            {
                jObject.AddPropertyString(index.ToString(), item.SaveToString());
                index++;
            }
            return jObject;
        }

        public void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                var item = new StiReportParameter();
                item.LoadFromString(StiJsonReportObjectHelper.DeserializeString(property));
                this.Add(item);
            }
        }
        #endregion
    }
}
