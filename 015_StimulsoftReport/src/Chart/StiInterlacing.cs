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
    /// The bands painted between every other step of an axis.
    /// </summary>
    public class StiInterlacing : IStiInterlacing
    {
        #region ICloneable
        public virtual object Clone()
        {
            var obj = (StiInterlacing)MemberwiseClone();
            obj.InterlacedBrush = this.InterlacedBrush?.Clone() as StiBrush;
            obj.Core = new StiInterlacingCoreXF(obj);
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
        public bool IsDefault => !Visible;

        #region Properties
        [Browsable(false)]
        public StiInterlacingCoreXF Core { get; set; }

        [StiSerializable]
        [DefaultValue(true)]
        public bool AllowApplyStyle { get; set; } = true;

        [StiSerializable]
        public StiBrush InterlacedBrush { get; set; } = new StiSolidBrush(Color.FromArgb(10, 155, 155, 155));

        [StiSerializable]
        [DefaultValue(false)]
        public bool Visible { get; set; }

        [Browsable(false)]
        public IStiArea Area { get; set; }

        #endregion
        public StiInterlacing()
        {
            this.Core = new StiInterlacingCoreXF(this);
        }
    }
}
