/*
 * Stores a repetition setting made of two time spans and a flag, and converts them to and from a
 * JSON object. Saving writes all three values every time, while loading sets only those present,
 * leaving zero spans and false for missing keys on a new instance.
 */
using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using System;

namespace Stimulsoft.TaskScheduler.SaveLoad
{
    public sealed class StiRepetitionPatternItem
    {
        #region Properties

        public TimeSpan Duration { get; set; } = default(TimeSpan);

        public TimeSpan Interval { get; set; } = default(TimeSpan);

        public bool StopAtDurationEnd { get; set; } = false;
        #endregion

        public JObject SaveToJsonObject()
        {
            var jObject = new JObject();
            jObject.AddPropertyTimeSpan("Duration", Duration);
            jObject.AddPropertyTimeSpan("Interval", Interval);
            jObject.AddPropertyBool("StopAtDurationEnd", StopAtDurationEnd);
            return jObject;
        }

        /// <summary>
        /// Keys are matched by exact name in any order; unknown keys are ignored.
        /// </summary>
        public void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "Duration":
                        this.Duration = StiJsonReportObjectHelper.DeserializeTimeSpan(property);
                        break;

                    case "Interval":
                        this.Interval = StiJsonReportObjectHelper.DeserializeTimeSpan(property);
                        break;

                    case "StopAtDurationEnd":
                        this.StopAtDurationEnd = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;
                }
            }
        }
    }
}
