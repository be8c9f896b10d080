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
    /// The lines drawn across an area at the steps of an axis.
    /// </summary>
    public class StiGridLines : ICloneable, IStiJsonReportObject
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
        public bool AllowApplyStyle { get; set; } = true;

        [StiSerializable]
        public Color Color { get; set; } = Color.Silver;

        [StiSerializable]
        public Color MinorColor { get; set; } = Color.Gainsboro;

        [StiSerializable]
        [DefaultValue(StiPenStyle.Solid)]
        public StiPenStyle Style { get; set; } = StiPenStyle.Solid;

        [StiSerializable]
        [DefaultValue(StiPenStyle.Solid)]
        public StiPenStyle MinorStyle { get; set; } = StiPenStyle.Solid;

        /// <summary>
        /// Always written: the areas start some grid lines hidden (the vertical and the right ones), so no one
        /// default holds for all.
        /// </summary>
        [StiSerializable]
        public bool Visible { get; set; } = true;

        [StiSerializable]
        [DefaultValue(false)]
        public bool MinorVisible { get; set; }

        [StiSerializable]
        [DefaultValue(4)]
        public int MinorCount { get; set; } = 4;

        [Browsable(false)]
        public IStiArea Area { get; set; }

        #endregion
    }
}
