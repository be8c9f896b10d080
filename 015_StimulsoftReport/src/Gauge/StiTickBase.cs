using System;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// Base of the tick marks and labels: drawn at each value of their interval (or at their own values), beside the band of the scale as Placement says, Offset further.
    /// </summary>
    public abstract class StiTickBase : StiGaugeElement
    {
        #region Properties
        [StiSerializable]
        [DefaultValue(0f)]
        public float Offset { get; set; }

        [StiSerializable]
        [DefaultValue(StiPlacement.Outside)]
        public StiPlacement Placement { get; set; } = StiPlacement.Outside;

        [StiSerializable]
        [DefaultValue(null)]
        public float? MinimumValue { get; set; }

        [StiSerializable]
        [DefaultValue(null)]
        public float? MaximumValue { get; set; }

        [StiSerializable]
        [DefaultValue(null)]
        public string SkipIndicesObj { get; set; }

        [StiSerializable]
        [DefaultValue(null)]
        public string SkipValuesObj { get; set; }

        [StiSerializable]
        [DefaultValue(0f)]
        public float OffsetAngle { get; set; }

        #endregion

        /// <summary>
        /// The values the tick is drawn at, with their texts: those of its interval (or its own), within its
        /// minimum and maximum, less the indices and values to skip (lists like "1;3").
        /// </summary>
        public virtual List<KeyValuePair<float, string>> GetValues()
        {
            var values = GetOwnValues();
            var skipIndices = Split(SkipIndicesObj);
            var skipValues = Split(SkipValuesObj);
            return values.Where((v, index) => !skipIndices.Contains(index) && !skipValues.Contains(v.Key)
                && (MinimumValue == null || v.Key >= MinimumValue) && (MaximumValue == null || v.Key <= MaximumValue)).ToList();
        }

        protected abstract List<KeyValuePair<float, string>> GetOwnValues();

        private static List<float> Split(string list)
        {
            return string.IsNullOrWhiteSpace(list) ? new List<float>()
                : list.Split(';', ',').Select(s => float.TryParse(s.Trim(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var f) ? f : float.NaN).ToList();
        }

        /// <summary>
        /// The major values of the scale (MajorInterval), or with minor the values of MinorInterval between them.
        /// </summary>
        protected List<KeyValuePair<float, string>> GetIntervalValues(bool minor, string format)
        {
            var majors = Scale.GetValues(Scale.MajorInterval);
            var values = minor ? Scale.GetValues(Scale.MinorInterval).Where(v => !majors.Any(m => Math.Abs(m - v) < 1e-4)).ToList() : majors;
            return values.Select(v => new KeyValuePair<float, string>(v, Format(v, format))).ToList();
        }

        protected static string Format(float value, string format)
        {
            return Chart.StiSeriesLabelsCoreXF.FormatValue(value, format);
        }
    }
}
