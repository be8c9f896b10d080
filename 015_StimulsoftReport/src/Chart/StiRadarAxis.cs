using System;
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Base of the axes of a radar area: the circle of the arguments (X) and the line of the values out from the
    /// middle (Y).
    /// </summary>
    public abstract class StiRadarAxis : IStiRadarAxis
    {
        #region ICloneable
        public virtual object Clone()
        {
            var obj = (StiRadarAxis)MemberwiseClone();
            obj.Range = this.Range?.Clone() as IStiAxisRange;
            obj.Core = obj.CreateCore();
            return obj;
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
        [Browsable(false)]
        public StiRadarAxisCoreXF Core { get; set; }

        [StiSerializable]
        [DefaultValue(true)]
        public bool AllowApplyStyle { get; set; } = true;

        [Browsable(false)]
        public IStiRadarArea Area { get; set; }

        [StiSerializable]
        [DefaultValue(true)]
        public bool Visible { get; set; } = true;

        [StiSerializable(StiSerializationVisibility.Class)]
        public IStiAxisRange Range { get; set; } = new StiAxisRange();
        #endregion

        protected abstract StiRadarAxisCoreXF CreateCore();

        protected StiRadarAxis()
        {
            this.Core = CreateCore();
        }
    }
}
