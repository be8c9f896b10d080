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
    /// The legend of the chart: a marker and the title of each series (of each argument when the area colors each value).
    /// </summary>
    public class StiLegend : ICloneable, IStiJsonReportObject
    {
        #region ICloneable
        public virtual object Clone()
        {
            var obj = (StiLegend)MemberwiseClone();
            obj.Brush = this.Brush?.Clone() as StiBrush;
            obj.Font = StiFontUtils.CloneFont(this.Font);
            obj.TitleFont = StiFontUtils.CloneFont(this.TitleFont);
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
        public StiChart Chart { get; set; }

        [StiSerializable]
        [DefaultValue(true)]
        public bool AllowApplyStyle { get; set; } = true;

        [StiSerializable]
        [DefaultValue(true)]
        public bool Visible { get; set; } = true;

        [StiSerializable]
        public StiBrush Brush { get; set; } = new StiSolidBrush(Color.White);

        [StiSerializable]
        public Color BorderColor { get; set; } = Color.Gray;

        [StiSerializable]
        public Color LabelsColor { get; set; } = Color.FromArgb(90, 90, 90);

        [StiSerializable]
        public Color TitleColor { get; set; } = Color.FromArgb(90, 90, 90);

        [StiSerializable]
        public Font Font { get; set; } = new Font("Arial", 8);

        [StiSerializable]
        public Font TitleFont { get; set; } = new Font("Arial", 14, FontStyle.Bold);

        [StiSerializable]
        [DefaultValue("")]
        public string Title { get; set; } = string.Empty;

        [StiSerializable]
        [DefaultValue(StiLegendHorAlignment.Left)]
        public StiLegendHorAlignment HorAlignment { get; set; } = StiLegendHorAlignment.Left;

        [StiSerializable]
        [DefaultValue(StiLegendVertAlignment.Top)]
        public StiLegendVertAlignment VertAlignment { get; set; } = StiLegendVertAlignment.Top;

        [StiSerializable]
        [DefaultValue(StiLegendDirection.TopToBottom)]
        public StiLegendDirection Direction { get; set; } = StiLegendDirection.TopToBottom;

        [StiSerializable]
        [DefaultValue(true)]
        public bool ShowShadow { get; set; } = true;

        [StiSerializable]
        [DefaultValue(true)]
        public bool MarkerVisible { get; set; } = true;

        [StiSerializable]
        public SizeF MarkerSize { get; set; } = new SizeF(10, 10);

        /// <summary>Gets or sets whether series without a title are left out of the legend.</summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool HideSeriesWithEmptyTitle { get; set; }

        /// <summary>Gets or sets where a marker stands beside its title.</summary>
        [StiSerializable]
        [DefaultValue(StiMarkerAlignment.Left)]
        public StiMarkerAlignment MarkerAlignment { get; set; } = StiMarkerAlignment.Left;

        /// <summary>Gets or sets whether the markers have a border.</summary>
        [StiSerializable]
        [DefaultValue(true)]
        public bool MarkerBorder { get; set; } = true;

        [StiSerializable]
        [DefaultValue(0)]
        public int Columns { get; set; }

        [StiSerializable]
        [DefaultValue(4)]
        public int HorSpacing { get; set; } = 4;

        [StiSerializable]
        [DefaultValue(2)]
        public int VertSpacing { get; set; } = 2;

        [StiSerializable]
        [DefaultValue("")]
        public string ValueFormat { get; set; } = string.Empty;

        #endregion
        public void ApplyStyle(IStiChartStyle style)
        {
            if (style == null || !AllowApplyStyle) return;
            Brush = style.Core.LegendBrush;
            LabelsColor = style.Core.LegendLabelsColor;
            BorderColor = style.Core.LegendBorderColor;
            TitleColor = style.Core.LegendLabelsColor;
        }
    }
}
