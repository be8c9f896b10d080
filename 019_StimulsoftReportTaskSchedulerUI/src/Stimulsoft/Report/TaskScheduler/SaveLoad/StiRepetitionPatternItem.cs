/*
 * Holds a repetition pattern as a duration, an interval and a stop-at-end flag, and turns it into
 * a JSON object with one property for each of the three values.
 */
using System;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Report.TaskScheduler.SaveLoad
{
    public sealed class StiRepetitionPatternItem
    {
        #region Properties
        public TimeSpan Duration { get; set; }

        public TimeSpan Interval { get; set; }

        public bool StopAtDurationEnd { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Builds a new JObject on each call, writing keys named exactly as the properties, in the
        /// order Duration, Interval, StopAtDurationEnd.
        /// </summary>
        public JObject SaveToJsonObject()
        {
            JObject jObject = new JObject();

            jObject.AddPropertyTimeSpan("Duration", this.Duration);
            jObject.AddPropertyTimeSpan("Interval", this.Interval);
            jObject.AddPropertyBool("StopAtDurationEnd", this.StopAtDurationEnd);

            return jObject;
        }
        #endregion
    }
}
