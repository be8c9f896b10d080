using System;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The marker drawn at each point of a line series.
    /// </summary>
    public class StiMarker : IStiMarker
    {
        #region ICloneable
        public virtual object Clone()
        {
            var obj = (StiMarker)MemberwiseClone();
            obj.Brush = this.Brush?.Clone() as StiBrush;
            obj.Core = new StiMarkerCoreXF(obj);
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

        [Browsable(false)]
        public bool IsDefault => Visible && Size == 7f && Type == StiMarkerType.Circle;

        #region Properties
        [Browsable(false)]
        public StiMarkerCoreXF Core { get; set; }

        [StiSerializable]
        [DefaultValue(true)]
        public bool ShowInLegend { get; set; } = true;

        [StiSerializable]
        [DefaultValue(true)]
        public bool Visible { get; set; } = true;

        [StiSerializable]
        public StiBrush Brush { get; set; } = new StiSolidBrush(Color.White);

        [StiSerializable]
        public Color BorderColor { get; set; } = Color.Black;

        [StiSerializable]
        [DefaultValue(7f)]
        public float Size { get; set; } = 7f;

        [StiSerializable]
        [DefaultValue(0f)]
        public float Angle { get; set; }

        [StiSerializable]
        [DefaultValue(StiMarkerType.Circle)]
        public StiMarkerType Type { get; set; } = StiMarkerType.Circle;

        [StiSerializable]
        [DefaultValue(null)]
        public StiFontIcons? Icon { get; set; }

        #endregion
        public StiMarker()
        {
            this.Core = new StiMarkerCoreXF(this);
        }
    }
}
