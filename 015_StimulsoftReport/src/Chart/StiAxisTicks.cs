using System;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The ticks of the steps of an axis.
    /// </summary>
    public class StiAxisTicks : IStiAxisTicks
    {
        #region ICloneable
        public virtual object Clone()
        {
            return MemberwiseClone();
        }
        #endregion

        #region IStiJsonReportObject
        public virtual JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            return Stimulsoft.Report.Chart.StiChartJsonHelper.Save(this, mode);
        }

        public virtual void LoadFromJsonObject(JObject jObject)
        {
            Stimulsoft.Report.Chart.StiChartJsonHelper.Load(this, jObject);
        }
        #endregion

        #region Properties
        [StiSerializable]
        [DefaultValue(true)]
        public bool Visible { get; set; } = true;

        [StiSerializable]
        [DefaultValue(5f)]
        public float Length { get; set; } = 5f;

        [StiSerializable]
        [DefaultValue(false)]
        public bool MinorVisible { get; set; }

        [StiSerializable]
        [DefaultValue(2f)]
        public float MinorLength { get; set; } = 2f;

        [StiSerializable]
        [DefaultValue(4)]
        public int MinorCount { get; set; } = 4;

        [StiSerializable]
        [DefaultValue(0)]
        public int Step { get; set; }

        [StiSerializable]
        [DefaultValue(0f)]
        public float LengthUnderLabels { get; set; }

        #endregion
    }
}
